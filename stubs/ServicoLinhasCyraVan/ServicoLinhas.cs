// Part of the stand-in for the CyraVan line service: the IServicoLinhas operations, answered from the
// line tables it keeps in memory. Each CarregarEventos reads the database again and hands out what
// changed since the previous call: changed line tables and stops, whether tables came or went, new
// vehicle/operation pairs, and the alarms and positions recorded since.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel;
using Rastreamento.CyraVan.ServicoLinhas;

namespace ServicoLinhasCyraVan
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple, IncludeExceptionDetailInFaults = true)]
    public class ServicoLinhas : IServicoLinhas
    {
        private static readonly DataContractSerializer s_Serializador = new DataContractSerializer(typeof(LinhaTabelaCarga));

        private readonly object m_SecaoCritica = new object();
        private readonly LeitorLinhas m_Leitor;
        private Dictionary<int, LinhaTabelaCarga> m_Linhas = new Dictionary<int, LinhaTabelaCarga>();
        private Dictionary<int, string> m_Retratos = new Dictionary<int, string>();
        private int m_UltimoAlarme;
        private int m_UltimaPosicao;
        private bool m_LeituraOk;

        public ServicoLinhas(LeitorLinhas leitor)
        {
            m_Leitor = leitor;
        }

        /// <summary>
        /// First read: the line tables, and the last alarm and position already recorded, so that
        /// only later ones count as events.
        /// </summary>
        public void Iniciar()
        {
            lock (m_SecaoCritica)
            {
                Recarregar();
                m_UltimoAlarme = m_Leitor.UltimoAlarme();
                m_UltimaPosicao = m_Leitor.UltimaPosicao();
            }
        }

        #region IServicoLinhas

        public LinhaTabelaCarga CarregarLinha(int codigo)
        {
            lock (m_SecaoCritica)
            {
                LinhaTabelaCarga linha;
                if (!m_Linhas.TryGetValue(codigo, out linha))
                    throw new FaultException(string.Format("linha tabela {0} não carregada", codigo));
                return linha;
            }
        }

        public LinhaTabelaCarga[] CarregarLinhas()
        {
            lock (m_SecaoCritica)
                return m_Linhas.Values.ToArray();
        }

        public LinhaTabelaGuid[] CarregarChaves()
        {
            lock (m_SecaoCritica)
                return m_Linhas.Values.Select(l => new LinhaTabelaGuid { Codigo = l.Codigo, Guid = l.LinhaTabelaGuid.ToString() }).ToArray();
        }

        public VeiculosOpRealizadasCarga[] CarregarVeiOpRealizada()
        {
            lock (m_SecaoCritica)
                return ParesVeiculoOperacao(m_Linhas.Values)
                    .Select(p => new VeiculosOpRealizadasCarga { CodigoVeiculo = p.Key, CodigoOperacao = p.Value }).ToArray();
        }

        public AcumulaAtualizacoes CarregarEventos()
        {
            lock (m_SecaoCritica)
            {
                var anteriores = m_Linhas;
                var retratosAnteriores = m_Retratos;
                var paresAnteriores = ParesVeiculoOperacao(anteriores.Values);
                Recarregar();

                var atualizacoes = new AcumulaAtualizacoes();
                var alteradas = m_Linhas.Values.Where(l => !retratosAnteriores.ContainsKey(l.Codigo) || retratosAnteriores[l.Codigo] != m_Retratos[l.Codigo]).ToList();
                atualizacoes.listaLinhasTabelas = alteradas.Select(ConverterLinha).ToArray();
                atualizacoes.ListaLinhaTerminalPontoOnibusAtualizacao = alteradas
                    .SelectMany(l => PontosAlterados(anteriores.ContainsKey(l.Codigo) ? anteriores[l.Codigo] : null, l)).ToArray();
                atualizacoes.linhasTabelas_Del_Add = anteriores.Count != m_Linhas.Count || anteriores.Keys.Any(k => !m_Linhas.ContainsKey(k));

                var pares = ParesVeiculoOperacao(m_Linhas.Values);
                atualizacoes.ListaVeiculosOpRealizadasAtualizacao = pares.Except(paresAnteriores)
                    .Select(p => new VeiculosOpRealizadasAtualizacao { CodigoVeiculo = p.Key, CodigoOperacao = p.Value }).ToArray();
                atualizacoes.VeiculosOpRealizadasRecaregar = paresAnteriores.Except(pares).Any();

                var alarmes = m_Leitor.CarregarAlarmes(m_UltimoAlarme);
                if (alarmes.Count > 0)
                    m_UltimoAlarme = alarmes.Max(a => a.CodigoAlarmeVeiculo);
                atualizacoes.ListaAlarmesBus = alarmes.ToArray();

                var posicoes = m_Leitor.CarregarPosicoes(m_UltimaPosicao);
                if (posicoes.Count > 0)
                    m_UltimaPosicao = posicoes.Max(p => p.Codigo);
                atualizacoes.ListaHistorico = posicoes.SelectMany(ConverterPosicao).ToArray();
                return atualizacoes;
            }
        }

        /// <summary>
        /// True while the last read of the database went through.
        /// </summary>
        public bool IsAlive()
        {
            lock (m_SecaoCritica)
                return m_LeituraOk;
        }

        #endregion

        #region Estado

        /// <summary>
        /// Reads the line tables again. A table already known keeps its Guid and its last position;
        /// a new one gets a new Guid.
        /// </summary>
        private void Recarregar()
        {
            List<LinhaTabelaCarga> lidas;
            try
            {
                lidas = m_Leitor.CarregarLinhas();
                m_LeituraOk = true;
            }
            catch
            {
                m_LeituraOk = false;
                throw;
            }

            var linhas = new Dictionary<int, LinhaTabelaCarga>();
            var retratos = new Dictionary<int, string>();
            foreach (var linha in lidas)
            {
                retratos[linha.Codigo] = Retratar(linha);
                LinhaTabelaCarga anterior;
                if (m_Linhas.TryGetValue(linha.Codigo, out anterior))
                {
                    linha.LinhaTabelaGuid = anterior.LinhaTabelaGuid;
                    linha.LinhasHistorico = anterior.LinhasHistorico;
                }
                else
                    linha.LinhaTabelaGuid = Guid.NewGuid();
                linhas[linha.Codigo] = linha;
            }
            m_Linhas = linhas;
            m_Retratos = retratos;
        }

        private static string Retratar(LinhaTabelaCarga linha)
        {
            using (var texto = new StringWriter())
            using (var xml = System.Xml.XmlWriter.Create(texto))
            {
                s_Serializador.WriteObject(xml, linha);
                xml.Flush();
                return texto.ToString();
            }
        }

        /// <summary>
        /// The vehicle (key) and operation (value) pairs of the tables that have an operation.
        /// </summary>
        private static HashSet<KeyValuePair<int, int>> ParesVeiculoOperacao(IEnumerable<LinhaTabelaCarga> linhas)
        {
            return new HashSet<KeyValuePair<int, int>>(linhas
                .Where(l => l.CodigoOperacao.HasValue && l.ListaVeiculos != null)
                .SelectMany(l => l.ListaVeiculos.Select(v => new KeyValuePair<int, int>(v.CodigoVeiculo, l.CodigoOperacao.Value))));
        }

        #endregion

        #region Conversões

        private static LinhaTabelaAtualizacao ConverterLinha(LinhaTabelaCarga linha)
        {
            return new LinhaTabelaAtualizacao
            {
                Codigo = linha.Codigo,
                CodigoLinha = linha.CodigoLinha,
                CodigoOperacao = linha.CodigoOperacao,
                CodigoProximoTerminal = linha.CodigoProximoTerminal,
                CodigoTerminalVigente = linha.CodigoTerminalVigente,
                CodigoVeiculo = linha.CodigoVeiculo,
                DataExecucao = linha.DataExecucao,
                DataHoraAtivacao = linha.DataHoraAtivacao.GetValueOrDefault(),
                DataHoraFimRealizado = linha.DataHoraFimRealizado.GetValueOrDefault(),
                DataHoraInicio = linha.DataHoraInicio,
                DataHoraInsercao = linha.DataHoraInsercao,
                DentroTerminal = linha.DentroTerminal,
                DescricaoLinha = linha.DescricaoLinha,
                IdentificadorJornada = linha.IdentificadorJornada,
                IdentificadorLinha = linha.IdentificadorLinha,
                IdentificadorTabela = linha.IdentificadorTabela,
                IdentificadorVeiculo = linha.IdentificadorVeiculo,
                LinhaAtivaQuadroSinotico = linha.LinhaAtivaQuadroSinotico,
                LinhaTabelaGuid = linha.LinhaTabelaGuid,
                LinhasTerminaisAtualizacao = linha.LinhasTerminais.Select(ConverterTerminal).ToArray(),
                PainelInfoDentroTerminal = linha.PainelInfoDentroTerminal,
                PainelInfoDentroTerminalCodigo = linha.PainelInfoDentroTerminalCodigo,
                StatusIntegracao = linha.StatusIntegracao,
                Viagens = (float)linha.Viagens,
                ViagensPrevistaReal = linha.ViagensPrevistaReal,
                ViagensRealizada = linha.ViagensRealizada
            };
        }

        private static LinhasTerminaisAtualizacao ConverterTerminal(LinhasTerminais terminal)
        {
            return new LinhasTerminaisAtualizacao
            {
                ChegadaAnulada = terminal.ChegadaAnulada,
                ChegadaQuebraPlanejamento = terminal.ChegadaQuebraPlanejamento,
                ChegadaSuprimida = terminal.ChegadaSuprimida,
                Codigo = terminal.Codigo,
                CodigoGrupoEntidade = terminal.CodigoGrupoEntidade,
                CodigoLinha = terminal.CodigoLinha,
                CodigoLinhasTabelas = terminal.CodigoLinhasTabelas,
                CodigoOperacao = terminal.CodigoOperacao,
                DescricaoLinha = terminal.DescricaoLinha,
                DescricaoTerminal = terminal.DescricaoTerminal,
                DistanciaEnlace = terminal.DistanciaEnlace,
                HoraPrevistaChegada = terminal.HoraPrevistaChegada.GetValueOrDefault(),
                HoraPrevistaSaida = terminal.HoraPrevistaSaida.GetValueOrDefault(),
                HoraRealizadaChegada = terminal.HoraRealizadaChegada.GetValueOrDefault(),
                HoraRealizadaSaida = terminal.HoraRealizadaSaida.GetValueOrDefault(),
                IdentificadorItinerario = terminal.IdentificadorItinerario,
                IdentificadorLinha = terminal.IdentificadorLinha,
                IdentificadorProximoTerminal = terminal.IdentificadorProximoTerminal,
                IdentificadorTerminal = terminal.IdentificadorTerminal,
                SaidaAnulada = terminal.SaidaAnulada,
                SaidaQuebraPlanejamento = terminal.SaidaQuebraPlanejamento,
                SaidaSuprimida = terminal.SaidaSuprimida,
                TerminalAvulso = terminal.TerminalAvulso,
                VelociadeMedia = terminal.VelociadeMedia,
                chegadaAdiantada = terminal.ChegadaAdiantada,
                chegadaAtrasada = terminal.ChegadaAtrasada,
                saidaAdiantada = terminal.SaidaAdiantada,
                saidaAtrasada = terminal.SaidaAtrasada
            };
        }

        /// <summary>
        /// The stops of a table whose stop or pass time differs from the previous read (all of them
        /// for a new table). DateTime.MinValue, an unset time, goes out as null.
        /// </summary>
        private static IEnumerable<LinhaTerminalPontoOnibusAtualizacao> PontosAlterados(LinhaTabelaCarga anterior, LinhaTabelaCarga linha)
        {
            var pontosAnteriores = anterior == null ? new Dictionary<int, LinhaTerminalPontoOnibus>() :
                anterior.LinhasTerminais.SelectMany(t => t.ListaLinhaTerminalPontoOnibus).ToDictionary(p => p.Codigo);
            foreach (var ponto in linha.LinhasTerminais.SelectMany(t => t.ListaLinhaTerminalPontoOnibus))
            {
                LinhaTerminalPontoOnibus pontoAnterior;
                if (pontosAnteriores.TryGetValue(ponto.Codigo, out pontoAnterior) &&
                    pontoAnterior.DataHoraRealizadaParada == ponto.DataHoraRealizadaParada &&
                    pontoAnterior.DataHoraRealizadaPassagem == ponto.DataHoraRealizadaPassagem)
                    continue;
                yield return new LinhaTerminalPontoOnibusAtualizacao
                {
                    Codigo = ponto.Codigo,
                    CodigoLinhaEnlacePtoOnibus = ponto.CodigoLinhaEnlacePtoOnibus,
                    CodigoLinhaTabela = ponto.CodigoLinhaTabela,
                    CodigoLinhaTerminal = ponto.CodigoLinhaTerminal,
                    DataHoraRealizadaParada = ponto.DataHoraRealizadaParada > DateTime.MinValue ? ponto.DataHoraRealizadaParada : (DateTime?)null,
                    DataHoraRealizadaPassagem = ponto.DataHoraRealizadaPassagem > DateTime.MinValue ? ponto.DataHoraRealizadaPassagem : (DateTime?)null
                };
            }
        }

        /// <summary>
        /// A position goes to every active table run by its vehicle, which keeps it as its last
        /// position. The expected arrival is the planned arrival at the next terminal; arriving after
        /// it counts as a nonconformity.
        /// </summary>
        private IEnumerable<LinhasHistoricoAtualizacao> ConverterPosicao(PosicaoVeiculo posicao)
        {
            foreach (var linha in m_Linhas.Values.Where(l => l.LinhaAtivaQuadroSinotico && l.CodigoVeiculo == posicao.CodigoVeiculo))
            {
                var proximo = linha.LinhasTerminais.FirstOrDefault(t => t.Codigo == linha.CodigoProximoTerminal);
                var previsao = proximo != null ? proximo.HoraPrevistaChegada.GetValueOrDefault() : DateTime.MinValue;
                var historico = new LinhasHistoricoAtualizacao
                {
                    CodigoLinhaTabela = linha.Codigo,
                    CodigoRegistroTerminal = linha.CodigoTerminalVigente,
                    DataHora = posicao.DataHora,
                    DataHoraPrevisaoChegada = previsao,
                    InconformidadePrevisaoChegada = previsao > DateTime.MinValue && posicao.DataHora > previsao,
                    Latitude = posicao.Latitude,
                    Longitude = posicao.Longitude,
                    Velocidade = posicao.Velocidade
                };
                linha.LinhasHistorico = historico;
                yield return historico;
            }
        }

        #endregion
    }
}
