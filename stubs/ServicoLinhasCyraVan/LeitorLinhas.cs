// Part of the stand-in for the CyraVan line service: reads from the project's Firebird database the
// line tables (LINHAS_TABELAS with their terminals, drivers, collectors, vehicles, stops and
// itineraries), and the alarms and positions recorded after a given code.
using System;
using System.Collections.Generic;
using System.Linq;
using Dapper;
using FirebirdSql.Data.FirebirdClient;
using Rastreamento.CyraVan.ServicoLinhas;

namespace ServicoLinhasCyraVan
{
    public class LeitorLinhas
    {
        #region Consultas

        private const string ConsultaLinhas = @"
            SELECT LT.CODIGO Codigo, LT.CODIGO_LINHA CodigoLinha, LT.CODIGO_OPERACAO CodigoOperacao, LT.DATA_EXECUCAO DataExecucao,
                LT.DATA_HORA_ATIVACAO DataHoraAtivacao, LT.DATA_HORA_FIM_PREVISTO DataHoraFimPrevisto, LT.DATA_HORA_FIM_REALIZADO DataHoraFimRealizado,
                LT.DATA_HORA_INICIO DataHoraInicio, LT.DATA_HORA_INSERCAO DataHoraInsercao, LT.DESCRICAO_LINHA DescricaoLinha,
                LT.IDENTIFICADOR_JORNADA IdentificadorJornada, LT.IDENTIFICADOR_LINHA IdentificadorLinha, LT.IDENTIFICADOR_TABELA IdentificadorTabela,
                LT.STATUS_INTEGRACAO StatusIntegracao, LT.VIAGENS Viagens, LT.VIAGENS_PREVISTAS_REAL ViagensPrevistaReal, LT.VIAGENS_REALIZADAS ViagensRealizada
            FROM LINHAS_TABELAS LT ORDER BY LT.CODIGO";

        private const string ConsultaTerminais = @"
            SELECT LT.CODIGO Codigo, LT.CODIGO_LINHAS_TABELAS CodigoLinhasTabelas, LT.CODIGO_GRUPO_ENTIDADE CodigoGrupoEntidade, LT.CODIGO_LINHA CodigoLinha,
                LT.CODIGO_OPERACAO CodigoOperacao, LT.DESCRICAO_LINHA DescricaoLinha, LT.DESCRICAO_TERMINAL DescricaoTerminal, LT.DISTANCIA_ENLACE DistanciaEnlace,
                LT.HORA_PREVISTA_CHEGADA HoraPrevistaChegada, LT.HORA_PREVISTA_SAIDA HoraPrevistaSaida, LT.HORA_REALIZADA_CHEGADA HoraRealizadaChegada,
                LT.HORA_REALIZADA_SAIDA HoraRealizadaSaida, LT.IDENTIFICADOR_ITINERARIO IdentificadorItinerario, LT.IDENTIFICADOR_LINHA IdentificadorLinha,
                LT.IDENTIFICADOR_PROXIMO_TERMINAL IdentificadorProximoTerminal, LT.IDENTIFICADOR_TERMINAL IdentificadorTerminal, LT.VELOCIDADE_MEDIA VelociadeMedia,
                COALESCE(LT.CHEGADA_ADIANTADA, 'F') = 'T' ChegadaAdiantada, COALESCE(LT.CHEGADA_ANULADA, 'F') = 'T' ChegadaAnulada,
                COALESCE(LT.CHEGADA_ATRASADA, 'F') = 'T' ChegadaAtrasada, COALESCE(LT.CHEGADA_QUEBRA_PLANEJAMENTO, 'F') = 'T' ChegadaQuebraPlanejamento,
                COALESCE(LT.CHEGADA_SUPRIMIDA, 'F') = 'T' ChegadaSuprimida, COALESCE(LT.SAIDA_ADIANTADA, 'F') = 'T' SaidaAdiantada,
                COALESCE(LT.SAIDA_ANULADA, 'F') = 'T' SaidaAnulada, COALESCE(LT.SAIDA_ATRASADA, 'F') = 'T' SaidaAtrasada,
                COALESCE(LT.SAIDA_QUEBRA_PLANEJAMENTO, 'F') = 'T' SaidaQuebraPlanejamento, COALESCE(LT.SAIDA_SUPRIMIDA, 'F') = 'T' SaidaSuprimida,
                COALESCE(LT.TERMINAL_AVULSO, 'F') = 'T' TerminalAvulso
            FROM LINHAS_TERMINAIS LT WHERE LT.CODIGO_LINHAS_TABELAS IS NOT NULL
            ORDER BY LT.CODIGO_LINHAS_TABELAS, LT.HORA_PREVISTA_SAIDA, LT.CODIGO";

        private const string ConsultaTerminaisVigentes = @"
            SELECT LT.CODIGO FROM LINHAS_TERMINAIS LT WHERE LT.TERMINAL_VIGENTE = 'T'";

        private const string ConsultaMotoristas = @"
            SELECT LM.CODIGO_LINHAS_TABELAS CodigoLinhaTabela, LM.DESCRICAO_MOTORISTA DescricaoMotorista, LM.ENTRADA_PREVISTA EntradaPrevista,
                LM.IDENTIFICADOR_MOTORISTA Identificador, LM.SAIDA_PREVISTA SaidaPrevista
            FROM LINHAS_MOTORISTA LM ORDER BY LM.CODIGO";

        private const string ConsultaCobradores = @"
            SELECT LC.CODIGO_LINHAS_TABELAS CodigoLinhaTabela, LC.DESCRICAO_COBRADOR DescricaoCobrador, LC.ENTRADA_PREVISTA EntradaPrevista,
                LC.IDENTIFICADOR_COBRADOR Identificador, LC.SAIDA_PREVISTA SaidaPrevista
            FROM LINHAS_COBRADORES LC ORDER BY LC.CODIGO";

        private const string ConsultaVeiculos = @"
            SELECT LV.CODIGO Codigo, LV.CODIGO_LINHA_TABELA CodigoLinhaTabela, LV.CODIGO_VEICULO CodigoVeiculo, LV.DATA_HORA_FIM DataHoraFim,
                LV.DATA_HORA_INICIO DataHoraInicio, LV.IDENTIFICADOR_VEICULO IdentificadorVeiculo
            FROM LINHAS_TABELAS_VEICULOS LV ORDER BY LV.CODIGO";

        private const string ConsultaPontosOnibus = @"
            SELECT TP.CODIGO Codigo, TP.CODIGO_LINHA_ENL_PONTO_ONIBUS CodigoLinhaEnlacePtoOnibus, LT.CODIGO_LINHAS_TABELAS CodigoLinhaTabela,
                TP.CODIGO_LINHA_TERMINAL CodigoLinhaTerminal, TP.HORA_REALIZADA_PARADA DataHoraRealizadaParada,
                TP.HORA_REALIZADA_PASSAGEM DataHoraRealizadaPassagem, EP.DISTANCIA_PERCENTUAL DistanciaPercentual
            FROM LINHAS_TERMINAIS_PONTO_ONIBUS TP
                JOIN LINHAS_TERMINAIS LT ON LT.CODIGO = TP.CODIGO_LINHA_TERMINAL
                LEFT JOIN LINHAS_ENLACES_PONTOS_ONIBUS EP ON EP.CODIGO = TP.CODIGO_LINHA_ENL_PONTO_ONIBUS
            ORDER BY TP.CODIGO_LINHA_TERMINAL, EP.SEQUENCIA, TP.CODIGO";

        private const string ConsultaEnlaces = @"
            SELECT LE.CODIGO Codigo, LE.CODIGOLINHA CodigoLinha, LE.CODIGOGRUPOENTIDADEFIM CodigoTerminalFim, LE.CODIGOGRUPOENTIDADEINI CodigoTerminalInicio,
                LE.DESCRICAO Descricao, LE.DISTANCIATOTAL DistanciaTotalMetros, LE.IDENTIFICADOR Identificador, LE.PLATAFORMA Plataforma,
                LE.TOLERANCIA_CHEG_ADIANTADA ToleranciaChegadaAdiantada, LE.TOLERANCIA_CHEG_ATRASADA ToleranciaChegadaAtrasada,
                LE.TOLERANCIA_SAIDA_ADIANTADA ToleranciaSaidaAdiantada, LE.TOLERANCIA_SAIDA_ATRASADA ToleranciaSaidaAtrasada
            FROM LINHAS_ENLACES LE
            WHERE COALESCE(LE.APAGADO, 'F') = 'F' AND LE.CODIGOLINHA IN (SELECT T.CODIGO_LINHA FROM LINHAS_TABELAS T)
            ORDER BY LE.CODIGO";

        private const string ConsultaUltimoAlarme = @"SELECT COALESCE(MAX(VA.CODIGO), 0) FROM VEICULOS_ALARMES VA";

        private const string ConsultaAlarmes = @"
            SELECT VA.CODIGO CodigoAlarmeVeiculo, VA.CODIGOALARMEEVENTO CodigoAlarmeEvento, VA.CODIGODISPOSITIVO CodigoDispositivo,
                VA.CODIGOEMPRESA CodigoEmpresa, VA.CODIGOLINHA CodigoLinha, VA.CODIGOREGISTROTERMINAL CodigoRegistroTerminal,
                VA.CODIGOVEICULO CodigoVeiculo, VA.DATAHORA_ALARME DataHora, VA.LATITUDE Latitude, VA.LONGITUDE Longitude,
                VA.REGRA_ORIGEM RegraOrigem, VA.STATUS Status, VA.VELOCIDADE Velocidade, VA.CODIGOREGISTROTERMINAL_OCORRENC Ocorrencia
            FROM VEICULOS_ALARMES VA WHERE VA.CODIGO > @ultimo ORDER BY VA.CODIGO";

        private const string ConsultaAdicionais = @"
            SELECT VI.CODIGO_VEICULOS_ALARMES Codigo, VI.INFORMACAO Informacao
            FROM VEICULOS_ALARMES_INF_DIN VI WHERE VI.CODIGO_VEICULOS_ALARMES > @ultimo ORDER BY VI.CODIGO";

        private const string ConsultaUltimaPosicao = @"SELECT COALESCE(MAX(RH.CODIGO), 0) FROM RASTREAMENTO_HISTORICO RH";

        private const string ConsultaPosicoes = @"
            SELECT RH.CODIGO Codigo, RH.CODIGOVEICULO CodigoVeiculo, RH.DATAHORA DataHora, RH.LATITUDE Latitude, RH.LONGITUDE Longitude,
                RH.VELOCIDADE Velocidade
            FROM RASTREAMENTO_HISTORICO RH WHERE RH.CODIGO > @ultimo ORDER BY RH.CODIGO";

        #endregion

        private readonly string m_Conexao;

        public LeitorLinhas(string conexao)
        {
            m_Conexao = conexao;
        }

        /// <summary>
        /// Every line table with its children. The current terminal is the one marked TERMINAL_VIGENTE
        /// and the next one follows it in planned departure order; the vehicle is the one with no end
        /// time, or else the last one.
        /// </summary>
        public List<LinhaTabelaCarga> CarregarLinhas()
        {
            using (var conexao = new FbConnection(m_Conexao))
            {
                var linhas = conexao.Query<LinhaTabelaCarga>(ConsultaLinhas).ToList();
                var terminais = conexao.Query<LinhasTerminais>(ConsultaTerminais).ToLookup(t => t.CodigoLinhasTabelas);
                var vigentes = new HashSet<int>(conexao.Query<int>(ConsultaTerminaisVigentes));
                var motoristas = conexao.Query<LinhasMotorista>(ConsultaMotoristas).ToLookup(m => m.CodigoLinhaTabela);
                var cobradores = conexao.Query<LinhasCobradores>(ConsultaCobradores).ToLookup(c => c.CodigoLinhaTabela);
                var veiculos = conexao.Query<VeiculosLinhasTabelas>(ConsultaVeiculos).ToLookup(v => v.CodigoLinhaTabela);
                var pontos = conexao.Query<LinhaTerminalPontoOnibus>(ConsultaPontosOnibus).ToLookup(p => p.CodigoLinhaTerminal);
                var enlaces = new Dictionary<string, LinhasEnlacesItinerarios>();
                foreach (var enlace in conexao.Query<LinhasEnlacesItinerarios>(ConsultaEnlaces))
                    enlaces[enlace.CodigoLinha + "|" + enlace.Identificador] = enlace;

                foreach (var linha in linhas)
                {
                    linha.LinhasTerminais = terminais[linha.Codigo].ToArray();
                    foreach (var terminal in linha.LinhasTerminais)
                    {
                        LinhasEnlacesItinerarios enlace;
                        terminal.ListaLinhaTerminalPontoOnibus = pontos[terminal.Codigo].ToArray();
                        if (enlaces.TryGetValue(terminal.CodigoLinha + "|" + terminal.IdentificadorItinerario, out enlace))
                            terminal.LinhasEnlacesItinerario = enlace;
                    }
                    linha.ListaMotoristas = motoristas[linha.Codigo].ToArray();
                    linha.ListaCobradores = cobradores[linha.Codigo].ToArray();
                    linha.ListaVeiculos = veiculos[linha.Codigo].ToArray();

                    var veiculo = linha.ListaVeiculos.LastOrDefault(v => !v.DataHoraFim.HasValue) ?? linha.ListaVeiculos.LastOrDefault();
                    if (veiculo != null)
                    {
                        linha.CodigoVeiculo = veiculo.CodigoVeiculo;
                        linha.IdentificadorVeiculo = veiculo.IdentificadorVeiculo;
                    }

                    var indiceVigente = Array.FindIndex(linha.LinhasTerminais, t => vigentes.Contains(t.Codigo));
                    if (indiceVigente >= 0)
                    {
                        var vigente = linha.LinhasTerminais[indiceVigente];
                        linha.CodigoTerminalVigente = vigente.Codigo;
                        if (indiceVigente + 1 < linha.LinhasTerminais.Length)
                            linha.CodigoProximoTerminal = linha.LinhasTerminais[indiceVigente + 1].Codigo;
                        linha.DentroTerminal = vigente.HoraRealizadaChegada.HasValue && !vigente.HoraRealizadaSaida.HasValue;
                        linha.PainelInfoDentroTerminal = linha.DentroTerminal;
                        if (linha.DentroTerminal)
                            linha.PainelInfoDentroTerminalCodigo = vigente.Codigo;
                    }
                    linha.LinhaAtivaQuadroSinotico = linha.DataHoraAtivacao.HasValue && !linha.DataHoraFimRealizado.HasValue;
                }
                return linhas;
            }
        }

        public int UltimoAlarme()
        {
            using (var conexao = new FbConnection(m_Conexao))
                return conexao.ExecuteScalar<int>(ConsultaUltimoAlarme);
        }

        /// <summary>
        /// Alarms recorded after the given code, each with its dynamic information lines.
        /// </summary>
        public List<AvisoNovosAlarmesBus> CarregarAlarmes(int ultimo)
        {
            using (var conexao = new FbConnection(m_Conexao))
            {
                // the alias CodigoRegistroTerminalOcorrencia is longer than Firebird allows: it comes apart
                var alarmes = conexao.Query<AvisoNovosAlarmesBus, int?, AvisoNovosAlarmesBus>(ConsultaAlarmes, (alarme, ocorrencia) =>
                {
                    alarme.CodigoRegistroTerminalOcorrencia = ocorrencia.GetValueOrDefault();
                    return alarme;
                }, new { ultimo }, splitOn: "Ocorrencia").ToList();
                var adicionais = conexao.Query<InformacaoAlarme>(ConsultaAdicionais, new { ultimo }).ToLookup(a => a.Codigo, a => a.Informacao);
                foreach (var alarme in alarmes)
                    alarme.Adicionais = adicionais[alarme.CodigoAlarmeVeiculo].ToArray();
                return alarmes;
            }
        }

        public int UltimaPosicao()
        {
            using (var conexao = new FbConnection(m_Conexao))
                return conexao.ExecuteScalar<int>(ConsultaUltimaPosicao);
        }

        public List<PosicaoVeiculo> CarregarPosicoes(int ultimo)
        {
            using (var conexao = new FbConnection(m_Conexao))
                return conexao.Query<PosicaoVeiculo>(ConsultaPosicoes, new { ultimo }).ToList();
        }
    }
}
