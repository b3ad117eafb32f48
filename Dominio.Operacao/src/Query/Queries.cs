/*
 * Builds SQL text for one FCV record in LINHAS_TABELAS, its LINHAS_TERMINAIS rows, and the LINHAS,
 * OPERACOES and terminal rows they point to. It also builds a statement block that resets that
 * record for reprocessing. Each method returns a plain string with the integer codes written
 * straight into the SQL, and running it is left to the caller. Column aliases such as CodigoLinha
 * or DataInsercao let results be mapped onto properties by name. ConsultaFCV returns LT.CODIGO,
 * L.CODIGO and O.CODIGO, which are the same kinds of keys the list-based methods filter on.
 */
using System.Collections.Generic;

namespace Dominio.Operacao.Query
{
    /// <summary>
    /// Holds only static builders and one readonly template, so no state carries between calls and
    /// the methods can be called in any order.
    /// </summary>
    public static class Queries
    {
        #region | FCV |

        /// <summary>
        /// The inner join to LINHAS_TERMINAIS gives one row per terminal of the record, and no rows
        /// if it has none. Lines and operations are left outer joins, so a terminal without them
        /// still appears, with null codes. The last four columns have no alias and are all named
        /// CODIGO, so only their position tells them apart. For codigoFcv 42 the filter becomes
        /// WHERE LTB.CODIGO = 42.
        /// </summary>
        internal static string ConsultaFCV(int codigoFcv)
        {
            return string.Format(@"
            SELECT LTB.CODIGO, LTB.CODIGO_LINHA CodigoLinha, LTB.IDENTIFICADOR_LINHA IdentificadorLinha, LTB.IDENTIFICADOR_TABELA IdentificadorTabela, 
                LTB.IDENTIFICADOR_JORNADA IdentificadorJornada, LTB.DESCRICAO_LINHA DescricaoLinha, LTB.VIAGENS_PREVISTAS_REAL ViagensPrevistas, LTB.VIAGENS_REALIZADAS ViagensRealizadas, 
                LTB.DATA_EXECUCAO DataExecucao, LTB.DATA_HORA_INSERCAO DataInsercao, LTB.DATA_HORA_ATIVACAO Ativacao, LTB.DATA_HORA_FIM_REALIZADO DataHoraFimRealizado, LTB.VIAGENS, 
                LTB.TIPO_VEICULO TipoVeiculo, LTB.DATA_HORA_INICIO DataHoraInicio, LTB.CARREGADO, LTB.STATUS_REMOCAO StatusRemocao, LTB.ATUALIZADO, LTB.VALIDO, LTB.CANCELADO, 
                LTB.CODIGO_OPERACAO CodigoOperacao, LTB.STATUS_INTEGRACAO StatusIntegracao, LTB.DATA_HORA_FIM_PREVISTO DataHoraFimPrevisto, LTB.TIPO_FIM_REALIZADO TipoFimRealizado,
                LTB.APROVADO, LT.CODIGO, L.CODIGO, O.CODIGO
            FROM LINHAS_TABELAS AS LTB
            JOIN LINHAS_TERMINAIS AS LT ON LT.CODIGO_LINHAS_TABELAS = LTB.CODIGO
            LEFT OUTER JOIN LINHAS AS L ON LT.CODIGO_LINHA = L.CODIGO
            LEFT OUTER JOIN OPERACOES AS O ON LT.CODIGO_OPERACAO = O.CODIGO
            WHERE LTB.CODIGO = {0}", codigoFcv);
        }

        /// <summary>
        /// Joins the codes with commas into an IN list, so [3, 7, 12] gives WHERE L.CODIGO IN
        /// (3,7,12). Duplicates pass through unchanged, and an empty list gives IN () with nothing
        /// between the parentheses. Aliases rename columns such as BUS_CRIAR_ITINERARIO to
        /// CriarItinerarioAutomatico and MAXIMO_ADIANTADO_INICIA_FCV to MaximoAdiantadoIniciaFcv.
        /// </summary>
        internal static string ConsultaLinhas(List<int> codigosLinhas)
        {
            return @"
            SELECT L.CODIGO, L.CODIGOEMPRESA, L.DESCRICAO, L.IDENTIFICADOR, L.APAGADO, L.COR, L.TIPOCOMBOIO, L.MAXIMO_ADIANTADO_INICIA_FCV MaximoAdiantadoIniciaFcv, 
                L.CODIGO_LINHA_ORIGEM CodigoLinhaOrigem, L.VIGENCIA_DE VigenciaDe, L.VIGENCIA_ATE VigenciaAte, L.ATIVO, L.ATUALIZADO, 
                L.TEMPO_INICIA_FCV_SEGUNDO_RT TempoIniciaFcvSegundoRt, L.BUS_CRIAR_ITINERARIO CriarItinerarioAutomatico, L.BUS_CRIAR_PONTO_ONIBUS CriarPontoOnibusAutomatico, 
                L.BUS_PTO_ONIBUS_HOMOLOG HomologarPontoOnibusAutomatico, L.SCREENSHOT, L.DATA_ULTIMA_ALTERACAO DataUltimaAlteracao
            FROM LINHAS L 
            WHERE L.CODIGO IN (" + string.Join(",", codigosLinhas) + @")";
        }

        /// <summary>
        /// Uses the same comma-joined IN list as ConsultaLinhas, here over OPERACOES. It returns
        /// the official and daylight-saving time-zone columns and the server daylight-saving start
        /// and end, aliased as HoraInicioVerao and HoraFimVerao.
        /// </summary>
        internal static string ConsultaOperacoes(List<int> codigosOperacoes)
        {
            return @"
            SELECT O.CODIGO, O.DESCRICAO, O.CODIGOEMPRESA, O.APAGADO, O.BUS_ABERTURA_PORTA_RFID BusAberturaPortaRfid, O.FUSOHORARIO_VERAO FusoHorarioVerao, 
                O.FUSOHORARIO_OFICIAL FusoHorarioOficial, O.HORARIOVERAO_SERVIDOR_INICIO HoraInicioVerao, O.HORARIOVERAO_SERVIDOR_FIM HoraFimVerao, O.COR
            FROM OPERACOES O 
            WHERE O.CODIGO IN (" + string.Join(",", codigosOperacoes) + @")";
        }

        /// <summary>
        /// Selects terminals by their own codes. Unlike ConsultaTerminaisLinhaTabelaOrigem, it
        /// returns HODOMETRO_SAIDA and HODOMETRO_SOBRA_SAIDA without aliases, so name-based mapping
        /// sees the raw column names. The garage column also keeps its raw name.
        /// </summary>
        internal static string ConsultaLinhasTerminais(List<int> codigosTerminais)
        {
            return @"
            SELECT LT.CODIGO, LT.HORA_PREVISTA_CHEGADA ChegadaPrevista, LT.HORA_REALIZADA_CHEGADA ChegadaRealizada, LT.HORA_PREVISTA_SAIDA SaidaPrevista, LT.HORA_REALIZADA_SAIDA SaidaRealizada, 
                LT.EXCLUIDO_OPERADOR ExcluidoOperador, LT.DESCRICAO_TERMINAL DescricaoTerminal, LT.TERMINAL_VIGENTE TerminalVigente, LT.IDENTIFICADOR_TERMINAL IdentificadorTerminal, 
                LT.IDENTIFICADOR_PROXIMO_TERMINAL IdentificadorProximoTerminal, LT.CODIGO_GRUPO_ENTIDADE CodigoGrupoEntidade, LT.IDENTIFICADOR_ITINERARIO IdentificadorItinerario, 
                LT.CHEGADA_ATRASADA ChegadaAtrasada, LT.CHEGADA_ADIANTADA ChegadaAdiantada, LT.SAIDA_ATRASADA SaidaAtrasada, LT.SAIDA_ADIANTADA SaidaAdiantada, LT.CHEGADA_ANULADA ChegadaAnulada, 
                LT.SAIDA_ANULADA SaidaAnulada, LT.LINHA_TABELA_ORIGEM CodigoLinhaTabelaOrigem, LT.CHEGADA_VEICULO ChegadaVeiculo, LT.SAIDA_VEICULO SaidaVeiculo, LT.CHEGADA_REPROCESSO ChegadaReprocesso, 
                LT.SAIDA_REPROCESSO SaidaReprocesso, LT.CHEGADA_SUPRIMIDA ChegadaSuprimida, LT.SAIDA_SUPRIMIDA SaidaSuprimida, LT.CHEGADA_QUEBRA_PLANEJAMENTO ChegadaQuebraPlanejamento, 
                LT.SAIDA_QUEBRA_PLANEJAMENTO SaidaQuebraPlanejamento, LT.CHEGADA_ATRASO_OPERACAO ChegadaAtrasoOperacao, LT.SAIDA_ATRASO_OPERACAO SaidaAtrasoOperacao, 
                LT.CODIGO_LINHAS_TABELAS CodigoLinhasTabelas, LT.CODIGO_OPERACAO CodigoOperacao, LT.CODIGO_LINHA CodigoLinha, LT.TERMINAL_AVULSO TerminalAvulso, LT.RELATORIO_KMPLANEJADA RelatorioKmPlanejada, 
                LT.IDENTIFICADOR_LINHA IdentificadorLinha, LT.DESCRICAO_LINHA DescricaoLinha, LT.VELOCIDADE_MEDIA VelocidadeMedia, LT.DISTANCIA_ENLACE Distancia, LT.HODOMETRO Hodometro1, 
                LT.HODOMETRO_SOBRA Hodometro2,LT.HODOMETRO_SAIDA,LT.HODOMETRO_SOBRA_SAIDA,LT.HORIMETRO Horimetro, LT.CODIGO_VEICULO_CHEGADA CodigoVeiculoChegada, LT.CODIGO_VEICULO_SAIDA CodigoVeiculoSaida, LT.Garagem
            FROM LINHAS_TERMINAIS LT 
            WHERE LT.CODIGO IN (" + string.Join(",", codigosTerminais) + @")";
        }

        /// <summary>
        /// Returns the same terminal columns as ConsultaLinhasTerminais, but filters on
        /// LINHA_TABELA_ORIGEM instead of the row's own code. It also aliases the exit odometer
        /// columns as HodometroSaida and HodometroSobraSaida. For codigoFcv 42 the filter reads
        /// WHERE LT.LINHA_TABELA_ORIGEM = 42.
        /// </summary>
        internal static string ConsultaTerminaisLinhaTabelaOrigem(int codigoFcv)
        {
            return string.Format(@"
            SELECT LT.CODIGO, LT.HORA_PREVISTA_CHEGADA ChegadaPrevista, LT.HORA_REALIZADA_CHEGADA ChegadaRealizada, LT.HORA_PREVISTA_SAIDA SaidaPrevista, LT.HORA_REALIZADA_SAIDA SaidaRealizada, 
                LT.EXCLUIDO_OPERADOR ExcluidoOperador, LT.DESCRICAO_TERMINAL DescricaoTerminal, LT.TERMINAL_VIGENTE TerminalVigente, LT.IDENTIFICADOR_TERMINAL IdentificadorTerminal, 
                LT.IDENTIFICADOR_PROXIMO_TERMINAL IdentificadorProximoTerminal, LT.CODIGO_GRUPO_ENTIDADE CodigoGrupoEntidade, LT.IDENTIFICADOR_ITINERARIO IdentificadorItinerario, 
                LT.CHEGADA_ATRASADA ChegadaAtrasada, LT.CHEGADA_ADIANTADA ChegadaAdiantada, LT.SAIDA_ATRASADA SaidaAtrasada, LT.SAIDA_ADIANTADA SaidaAdiantada, LT.CHEGADA_ANULADA ChegadaAnulada, 
                LT.SAIDA_ANULADA SaidaAnulada, LT.LINHA_TABELA_ORIGEM CodigoLinhaTabelaOrigem, LT.CHEGADA_VEICULO ChegadaVeiculo, LT.SAIDA_VEICULO SaidaVeiculo, LT.CHEGADA_REPROCESSO ChegadaReprocesso, 
                LT.SAIDA_REPROCESSO SaidaReprocesso, LT.CHEGADA_SUPRIMIDA ChegadaSuprimida, LT.SAIDA_SUPRIMIDA SaidaSuprimida, LT.CHEGADA_QUEBRA_PLANEJAMENTO ChegadaQuebraPlanejamento, 
                LT.SAIDA_QUEBRA_PLANEJAMENTO SaidaQuebraPlanejamento, LT.CHEGADA_ATRASO_OPERACAO ChegadaAtrasoOperacao, LT.SAIDA_ATRASO_OPERACAO SaidaAtrasoOperacao, 
                LT.CODIGO_LINHAS_TABELAS CodigoLinhasTabelas, LT.CODIGO_OPERACAO CodigoOperacao, LT.CODIGO_LINHA CodigoLinha, LT.TERMINAL_AVULSO TerminalAvulso, LT.RELATORIO_KMPLANEJADA RelatorioKmPlanejada, 
                LT.IDENTIFICADOR_LINHA IdentificadorLinha, LT.DESCRICAO_LINHA DescricaoLinha, LT.VELOCIDADE_MEDIA VelocidadeMedia, LT.DISTANCIA_ENLACE Distancia, LT.HODOMETRO Hodometro1, 
                LT.HODOMETRO_SOBRA Hodometro2, LT.HORIMETRO Horimetro, LT.CODIGO_VEICULO_CHEGADA CodigoVeiculoChegada, LT.CODIGO_VEICULO_SAIDA CodigoVeiculoSaida, LT.GARAGEM, 
                LT.HODOMETRO_SAIDA HodometroSaida, LT.HODOMETRO_SOBRA_SAIDA HodometroSobraSaida
            FROM LINHAS_TERMINAIS LT 
            WHERE LT.LINHA_TABELA_ORIGEM = {0}",
                        codigoFcv);
        }

        /// <summary>
        /// The only public member, a template whose single {0} placeholder must be replaced with
        /// the record code, for example through string.Format, before it runs. For each matching
        /// LINHAS_TABELAS row it clears the activation and realized end times, sets
        /// TIPO_FIM_REALIZADO to '0' and sets ATUALIZADO and REPROCESSAMENTO to 'T'. It then sets
        /// that record's VEICULOS_ALARMES rows to status 'D'. Finally it resets each of its
        /// terminals: realized times and the arrival vehicle code become null, flags become 'F',
        /// and odometer, hour-meter and consumption counters become 0.
        /// </summary>
        public static readonly string QueryReprocessamentoFCV = @"
            EXECUTE BLOCK AS DECLARE CODIGO_LINHA_TABELA INTEGER;
            BEGIN
                FOR SELECT LT.CODIGO FROM LINHAS_TABELAS LT WHERE
                   LT.CODIGO = {0}
                INTO :CODIGO_LINHA_TABELA
                DO BEGIN
                
                  UPDATE LINHAS_TABELAS LT SET LT.DATA_HORA_FIM_REALIZADO = NULL, LT.DATA_HORA_ATIVACAO = NULL,
                         LT.TIPO_FIM_REALIZADO = '0' , LT.DATAHORA_ULTIMO_HISTORICO = NULL, LT.DATAHORA_ULTIMO_HISTORICO_ENVIO = NULL, LT.ATUALIZADO = 'T', LT.REPROCESSAMENTO = 'T'
                   WHERE LT.CODIGO = :CODIGO_LINHA_TABELA;
                   
                  UPDATE VEICULOS_ALARMES SET VEICULOS_ALARMES.STATUS = 'D' WHERE VEICULOS_ALARMES.CODIGOLINHA = :CODIGO_LINHA_TABELA;
                  
                  UPDATE LINHAS_TERMINAIS LTM
                     SET LTM.HORA_REALIZADA_CHEGADA = NULL, LTM.HORA_REALIZADA_SAIDA = NULL, LTM.CHEGADA_SUPRIMIDA = 'F', LTM.SAIDA_SUPRIMIDA = 'F',
                         LTM.CHEGADA_REPROCESSO = 'F', LTM.SAIDA_REPROCESSO = 'F', LTM.CHEGADA_VEICULO = 'F', LTM.SAIDA_VEICULO = 'F', LTM.CHEGADA_ATRASADA = 'F',
                         LTM.CHEGADA_ADIANTADA = 'F', LTM.SAIDA_ATRASADA = 'F', LTM.SAIDA_ADIANTADA  = 'F', LTM.CHEGADA_QUEBRA_PLANEJAMENTO = 'F', LTM.SAIDA_QUEBRA_PLANEJAMENTO = 'F',
                         LTM.SAIDA_ATRASO_OPERACAO = 'F', LTM.CHEGADA_ATRASO_OPERACAO = 'F', LTM.VELOCIDADE_MEDIA = NULL, LTM.HODOMETRO = 0, LTM.HORIMETRO = 0,
                         LTM.CODIGO_VEICULO_CHEGADA = NULL, LTM.DESVIO = 'F', LTM.CONSUMO=0, LTM.CONSUMO_PARCIAL= 0, LTM.CONSUMO_ABSOLUTO= 0, LTM.HODOMETRO_SOBRA = 0
                   WHERE LTM.CODIGO_LINHAS_TABELAS = :CODIGO_LINHA_TABELA;
                  
                END
            END;";
        #endregion
    }
}
