/*
 * Turns an AcumulaAtualizacoes batch from the line-tracking service into a ContainerEventos of
 * domain objects. ConverterContainer is the only entry point: it fills each section of the
 * container through its own private converter (alarms, line-table records with their terminal
 * links and vehicle, position histories, bus stops) and copies the flag values straight across.
 * Most converters turn a null or empty source array into an empty list. The new vehicle operations
 * and the bus stops are the exceptions: they are left unassigned when their source is missing. The
 * class holds no state, so each call stands alone.
 */
using Contexto.Operacao.Entidades;
using Dominio.Operacao.ObjetoValor;
using Dominio.Operacao.ObjetoValor.Eventos;
using Rastreamento.CyraVan.ServicoLinhas;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CyraVan.Conversor
{
    /// <summary>
    /// Stateless mapper from service update types to the event types in
    /// Dominio.Operacao.ObjetoValor.Eventos.
    /// </summary>
    class ConversorEventos
    {
        /// <summary>
        /// A null batch still returns a new container, whose members keep whatever defaults
        /// ContainerEventos gives them.
        /// </summary>
        internal ContainerEventos ConverterContainer(AcumulaAtualizacoes atualizacoes)
        {
            var cont = new ContainerEventos();
            if (atualizacoes != null)
            {
                cont.Alarmes = ConverterAlarmes(atualizacoes.ListaAlarmesBus);
                // AlterouVetorBus and RecarregarVeiculosOperacoes are copied unchanged from the
                // batch and are not converted.
                cont.AlterouVetorBus = atualizacoes.linhasTabelas_Del_Add;
                cont.FCVs = ConverterLinhas(atualizacoes.listaLinhasTabelas);
                cont.Posicoes = ConverterHistoricos(atualizacoes.ListaHistorico);
                cont.RecarregarVeiculosOperacoes = atualizacoes.VeiculosOpRealizadasRecaregar;
                // NovasOperacoesVeiculos is assigned only when there is at least one entry, so an
                // empty source leaves the property at its default and does not give an empty list.
                if (atualizacoes.ListaVeiculosOpRealizadasAtualizacao != null && atualizacoes.ListaVeiculosOpRealizadasAtualizacao.Count() > 0)
                    cont.NovasOperacoesVeiculos = atualizacoes.ListaVeiculosOpRealizadasAtualizacao.Select(v =>
                                                    new NovaOperacaoVeiculo { CodigoVeiculo = v.CodigoVeiculo, CodigoOperacao = v.CodigoOperacao }).ToList();

                // This null check is required because ConverterPontosOnibus iterates its argument
                // without checking it.
                if (atualizacoes.ListaLinhaTerminalPontoOnibusAtualizacao != null)
                    cont.PontosOnibus = ConverterPontosOnibus(atualizacoes.ListaLinhaTerminalPontoOnibusAtualizacao);
            }
            return cont;
        }

        /// <summary>
        /// Precondition: the array must be non-null. An empty array gives an empty list.
        /// </summary>
        private List<PontoOnibusTR> ConverterPontosOnibus(LinhaTerminalPontoOnibusAtualizacao[] linhaTerminalPontoOnibusAtualizacao)
        {
            var pontos = new List<PontoOnibusTR>();
            foreach (var p in linhaTerminalPontoOnibusAtualizacao)
            {
                pontos.Add(new PontoOnibusTR
                {
                    Codigo = p.Codigo,
                    CodigoLinhaEnlacePtoOnibus = p.CodigoLinhaEnlacePtoOnibus,
                    CodigoLinhaTabela = p.CodigoLinhaTabela,
                    CodigoLinhaTerminal = p.CodigoLinhaTerminal,
                    DataHoraRealizadaParada = p.DataHoraRealizadaParada ?? DateTime.MinValue,
                    DataHoraRealizadaPassagem = p.DataHoraRealizadaPassagem ?? DateTime.MinValue
                });
            }
            return pontos;
        }

        /// <summary>
        /// Builds one PosicaoAtualizacao per history entry, in the source order. The list is
        /// pre-sized to the array length.
        /// </summary>
        private List<PosicaoAtualizacao> ConverterHistoricos(LinhasHistoricoAtualizacao[] historicos)
        {
            if (historicos == null || historicos.Length == 0)
            {
                return new List<PosicaoAtualizacao>();
            }
            var posicoes = new List<PosicaoAtualizacao>(historicos.Length);
            foreach (var ativHist in historicos)
            {
                var pos = new PosicaoAtualizacao();
                // CodigoLinhaTabela becomes CodigoFCV, which links each position to the
                // FcvAtualizacao whose Codigo comes from the same line-table code.
                pos.CodigoFCV = ativHist.CodigoLinhaTabela;
                pos.CodigoPontoOnibus = ativHist.CodigoPontoOnibus;
                pos.CodigoRegistroTerminal = ativHist.CodigoRegistroTerminal;
                pos.DataHora = ativHist.DataHora;
                pos.PrevisaoChegada = ativHist.DataHoraPrevisaoChegada;
                pos.DistanciaPercentualBus = ativHist.DistanciaPercentual;
                pos.InconformidadeChegada = ativHist.InconformidadePrevisaoChegada;
                // Coordinates pass through ToLatLng here. Alarm coordinates, by contrast, are
                // copied as they are.
                pos.Latitude = ativHist.Latitude.ToLatLng();
                pos.Longitude = ativHist.Longitude.ToLatLng();
                pos.VelocidadeMedia = ativHist.Velocidade;
                posicoes.Add(pos);
            }
            return posicoes;
        }

        /// <summary>
        /// Builds one FcvAtualizacao per line-table record. Its terminals and its vehicle come from
        /// nested converters.
        /// </summary>
        private List<FcvAtualizacao> ConverterLinhas(LinhaTabelaAtualizacao[] atualizacoes)
        {
            if (atualizacoes == null || atualizacoes.Length == 0)
            {
                return new List<FcvAtualizacao>();
            }
            var linhas = new List<FcvAtualizacao>(atualizacoes.Length);
            foreach (var ativ in atualizacoes)
            {
                var linha = new FcvAtualizacao();
                linha.Ativacao = ativ.DataHoraAtivacao;
                linha.Codigo = ativ.Codigo;
                linha.CodigoLinha = ativ.CodigoLinha;
                // ConverterVeiculos always returns a single-element list that is built from this
                // record's own vehicle fields.
                linha.LinhasTabelasVeiculos = ConverterVeiculos(ativ);
                linha.DataExecucao = ativ.DataExecucao;
                linha.DataHoraFimRealizado = ativ.DataHoraFimRealizado;
                linha.DataHoraInicio = ativ.DataHoraInicio;
                linha.DataInsercao = ativ.DataHoraInsercao;
                linha.DescricaoLinha = ativ.DescricaoLinha;
                linha.IdentificadorJornada = ativ.IdentificadorJornada;
                linha.IdentificadorLinha = ativ.IdentificadorLinha;
                linha.IdentificadorTabela = ativ.IdentificadorTabela;
                // A record with null or empty terminal data gets an empty TerminaisTR list, not
                // null.
                linha.TerminaisTR = ConverterEnlaces(ativ.LinhasTerminaisAtualizacao);
                linha.Guid = ativ.LinhaTabelaGuid.ToString();
                // Viagens is explicitly cast to float, while the planned and completed trip counts
                // are copied without conversion.
                linha.Viagens = (float)ativ.Viagens;
                linha.ViagensPrevistas = ativ.ViagensPrevistaReal;
                linha.ViagensRealizadas = ativ.ViagensRealizada;
                linha.StatusIntegracao = ativ.StatusIntegracao;

                linha.CodigoEnlaceVigente = ativ.CodigoTerminalVigente;
                linha.CodigoProximoTerminal = ativ.CodigoProximoTerminal;
                // PosicaoAtual starts as an empty PosicaoOP because this record carries no
                // position. Positions arrive separately in the container's Posicoes list.
                linha.PosicaoAtual = new PosicaoOP();
                linha.LinhaAtiva = ativ.LinhaAtivaQuadroSinotico;
                linha.PainelInfoDentroTerminal = ativ.PainelInfoDentroTerminal;
                linha.DentroTerminal = ativ.DentroTerminal;
                linha.CodigoTerminalDentro = ativ.PainelInfoDentroTerminalCodigo;

                linha.CodigoOperacao = ativ.CodigoOperacao;

                linhas.Add(linha);
            }
            return linhas;
        }

        /// <summary>
        /// Maps every terminal link of a line-table record to a LinhaTerminalOP, in the source
        /// order.
        /// </summary>
        private List<LinhaTerminalOP> ConverterEnlaces(LinhasTerminaisAtualizacao[] atualizacoes)
        {
            if (atualizacoes == null || atualizacoes.Length == 0)
            {
                return new List<LinhaTerminalOP>();
            }
            var enlaces = new List<LinhaTerminalOP>(atualizacoes.Length);
            foreach (var ativ in atualizacoes)
            {
                var linhaTerminal = new LinhaTerminalOP();
                // Every early/late/cancelled/suppressed/plan-break flag, for both arrival and
                // departure, is converted with ToBString before it is stored.
                linhaTerminal.ChegadaAdiantada = ativ.chegadaAdiantada.ToBString();
                linhaTerminal.ChegadaAnulada = ativ.ChegadaAnulada.ToBString();
                linhaTerminal.ChegadaAtrasada = ativ.chegadaAtrasada.ToBString();
                linhaTerminal.ChegadaQuebraPlanejamento = ativ.ChegadaQuebraPlanejamento.ToBString();
                linhaTerminal.ChegadaSuprimida = ativ.ChegadaSuprimida.ToBString();
                linhaTerminal.Codigo = ativ.Codigo;
                linhaTerminal.CodigoGrupoEntidade = ativ.CodigoGrupoEntidade;
                linhaTerminal.CodigoLinhasTabelas = ativ.CodigoLinhasTabelas;
                linhaTerminal.DescricaoTerminal = ativ.DescricaoTerminal;
                // The planned and actual arrival and departure times are copied without
                // conversion.
                linhaTerminal.ChegadaPrevista = ativ.HoraPrevistaChegada;
                linhaTerminal.SaidaPrevista = ativ.HoraPrevistaSaida;
                linhaTerminal.ChegadaRealizada = ativ.HoraRealizadaChegada;
                linhaTerminal.SaidaRealizada = ativ.HoraRealizadaSaida;
                linhaTerminal.IdentificadorItinerario = ativ.IdentificadorItinerario;
                linhaTerminal.IdentificadorTerminal = ativ.IdentificadorTerminal;
                linhaTerminal.IdentificadorProximoTerminal = ativ.IdentificadorProximoTerminal;
                linhaTerminal.SaidaAdiantada = ativ.saidaAdiantada.ToBString();
                linhaTerminal.SaidaAnulada = ativ.SaidaAnulada.ToBString();
                linhaTerminal.SaidaAtrasada = ativ.saidaAtrasada.ToBString();
                linhaTerminal.SaidaQuebraPlanejamento = ativ.SaidaQuebraPlanejamento.ToBString();
                linhaTerminal.SaidaSuprimida = ativ.SaidaSuprimida.ToBString();

                linhaTerminal.CodigoOperacao = ativ.CodigoOperacao;

                // TerminalAvulso goes through the same ToBString conversion as the arrival and
                // departure flags.
                linhaTerminal.TerminalAvulso = ativ.TerminalAvulso.ToBString();

                linhaTerminal.IdentificadorLinha = ativ.IdentificadorLinha;
                linhaTerminal.CodigoLinha = ativ.CodigoLinha;
                linhaTerminal.CodigoLinhasTabelas = ativ.CodigoLinhasTabelas;
                linhaTerminal.DescricaoLinha = ativ.DescricaoLinha;
                enlaces.Add(linhaTerminal);
            }
            return enlaces;
        }

        /// <summary>
        /// Wraps the vehicle of a single line-table record in a list. CodigoLinhaTabela is set to
        /// the record's Codigo so the link points back to its owner.
        /// </summary>
        private List<LinhaTabelaVeiculo> ConverterVeiculos(LinhaTabelaAtualizacao linha)
        {
            var veiculos = new List<LinhaTabelaVeiculo>();
            veiculos.Add(new LinhaTabelaVeiculo
            {
                CodigoLinhaTabela = linha.Codigo,
                CodigoVeiculo = linha.CodigoVeiculo,
                IdentificadorVeiculo = linha.IdentificadorVeiculo
            });
            return veiculos;
        }

        /// <summary>
        /// Builds one AlarmeAtualizacao per bus alarm notice, including the additional information
        /// strings attached to it.
        /// </summary>
        private List<AlarmeAtualizacao> ConverterAlarmes(AvisoNovosAlarmesBus[] atualizacoes)
        {
            if (atualizacoes == null || atualizacoes.Length == 0)
            {
                return new List<AlarmeAtualizacao>();
            }
            var alarmes = new List<AlarmeAtualizacao>(atualizacoes.Length);
            foreach (var ativ in atualizacoes)
            {
                var alarme = new AlarmeAtualizacao();
                // Codigo must be set before ConverterAdicionais runs, because each additional
                // entry copies it. Running that call earlier would leave the default code in every
                // child.
                alarme.Codigo = ativ.CodigoAlarmeVeiculo;
                alarme.CodigoAlarmeEvento = ativ.CodigoAlarmeEvento;
                alarme.CodigoDispositivo = ativ.CodigoDispositivo;
                alarme.CodigoEmpresa = ativ.CodigoEmpresa;
                alarme.CodigoLinha = ativ.CodigoLinha;
                alarme.CodigoRegistroTerminal = ativ.CodigoRegistroTerminal;
                alarme.CodigoRegistroTerminalOcorrenc = ativ.CodigoRegistroTerminalOcorrencia;
                alarme.CodigoVeiculo = ativ.CodigoVeiculo;
                alarme.DataHoraAlarme = ativ.DataHora;
                alarme.Latitude = ativ.Latitude;
                alarme.Longitude = ativ.Longitude;
                alarme.RegraOrigem = ativ.RegraOrigem;
                alarme.Status = ativ.Status;
                alarme.Velocidade = ativ.Velocidade;
                // The alarm object itself is passed in so that each additional entry gets both the
                // alarm code and a back-reference to its parent.
                alarme.VeiculosAlarmesInfDin = ConverterAdicionais(alarme, ativ.Adicionais);
                alarmes.Add(alarme);
            }
            return alarmes;
        }

        /// <summary>
        /// Turns each string into one VeiculoAlarmeInfDin. For example, two strings give two
        /// entries that share the same CodigoVeiculosAlarmes and the same parent reference.
        /// </summary>
        private List<VeiculoAlarmeInfDin> ConverterAdicionais(AlarmeAtualizacao alarme, string[] adicionais)
        {
            if (adicionais == null || adicionais.Length == 0)
            {
                return new List<VeiculoAlarmeInfDin>();
            }
            var infDin = new List<VeiculoAlarmeInfDin>(adicionais.Length);
            foreach (var adicional in adicionais)
            {
                // Entries keep the order of the source array. Duplicate strings are not merged.
                infDin.Add(new VeiculoAlarmeInfDin
                {
                    CodigoVeiculosAlarmes = alarme.Codigo,
                    Informacao = adicional,
                    VeiculosAlarmes = alarme
                });
            }
            return infDin;
        }
    }
}
