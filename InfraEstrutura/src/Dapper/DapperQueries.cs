/*
 * Builds SQL text for Dapper against a Firebird database (rdb$ system tables, FIRST/SKIP paging,
 * PLAN clauses) and defines a numbered function enum with alias names. The nested static classes
 * only return strings and run nothing. Callers must supply the named @ parameters when they
 * execute the text. The Veiculos loaders build their WHERE fragment and PLAN index list from
 * whichever optional filters are present. Two of the index names come from the caller, for example
 * names found with GetIndexPK. HistoricoExecucaoFcv instead formats its numeric and date values
 * straight into the text.
 */
using InfraEstrutura.Geral;
using System.Collections.Generic;
using System.Linq;
using System;

namespace InfraEstrutura.Dapper
{
    public static class QueryDapper
    {
        public static class QuadroConvocacoes
        {
            public static string TiposAlarmesMotorista(bool isEmpresa = true)
            {
                // The fragment is appended after the last condition of the fixed WHERE, so it must
                // start with AND. The empty string leaves that WHERE unchanged.
                string filtroEmpresa = isEmpresa ? @"AND TAM.CODIGO_EMPRESA = @CODIGO_EMPRESA" : string.Empty;
                return @"SELECT TAM.CODIGO_ALARME_EVENTO AS CODIGOALARMEEVENTO
                             , TAM.DESCRICAO AS DESCRICAO
                             , A.CODIGO AS CODIGOALARME 
                             , A.DESCRICAO AS PADRAOALARME
                             , TAM.PERMITIR_CONVOCACAO AS PERMITIRCONVOCACAO
                             , O.CODIGO AS CODIGO
                             , O.DESCRICAO AS DESCRICAO
                          FROM TIPOS_ALARMES_MOTORISTAS TAM
                          INNER JOIN ALARMES_EVENTOS AE ON AE.CODIGO = TAM.CODIGO_ALARME_EVENTO
                          INNER JOIN DISPOSITIVOS_EVENTOS DE ON DE.CODIGO = AE.CODIGOEVENTO
                          INNER JOIN ALARMES A ON A.CODIGO = AE.CODIGOALARME
                          INNER JOIN OPERACOES O ON O.CODIGO = TAM.CODIGO_OPERACAO
                          WHERE DE.APAGADO = 'F'
                            AND DE.INATIVO = 'F'
                            AND A.APAGADO = 'F'
                            AND O.APAGADO = 'F'
                            AND AE.ALARME <> 0   
                            " + filtroEmpresa;
            }
        }

        public static class Veiculos
        {
            #region Get

            /// <summary>
            /// Finds the index backing the PRIMARY KEY constraint of a table in Firebird's system
            /// tables. The result can serve as the indexPK arguments that the PLAN clauses below
            /// take. The name is embedded as a literal: null becomes empty and each single quote is
            /// doubled, so O'X is sent as 'O''X'. The comparison against RDB$RELATION_NAME is an
            /// exact string match.
            /// </summary>
            public static string GetIndexPK(string tableName)
            {
                return
                    @"select
                          ix.rdb$index_name
                      from
                          rdb$indices ix
                          left join rdb$index_segments sg on ix.rdb$index_name = sg.rdb$index_name
                          left join rdb$relation_constraints rc on rc.rdb$index_name = ix.rdb$index_name
                      where
                          ix.RDB$RELATION_NAME = '" + (tableName ?? string.Empty).Replace("'", "''") + @"' and
                          rc.rdb$constraint_type = 'PRIMARY KEY'";
            }

            #endregion Get

            #region Insert

            public static string InsertVeiculosAlarmesIntegracao() {
                return @"INSERT INTO 
                         VEICULOS_ALARMES_INTEGRACAO(CODIGOVEICULO, DATAHORA, URL)
                         VALUES(@CODIGOVEICULO, @DATAHORA, @URL)";
            } 

            #endregion Insert

            #region Carregamentos

            public static string CarregarCodigosAlarmesPorData(List<int> codigosOperacoes, List<string> status, bool maiorQue, DateTime dataHora, string timezoneSelecionado,  bool usarGMT, bool ordeByAsc, string indexPKTiposUsuarios, string indexPKAlarmesEventos, List<string> codigosAlarmesEventos = null)
            {
                string filtroSituacao = string.Empty;
                string indexPkOperacoesVeiculosAlarmes = string.Empty;

                // The filter and the extra PLAN index are set together, so
                // FK_OPERACOES_VEICULOS_ALARMES is named in the plan only when CODIGO_OPERACAO is
                // filtered.
                if (codigosOperacoes != null && codigosOperacoes.Any())
                {
                    filtroSituacao += " AND  (VA.CODIGO_OPERACAO IN @listCodigoOperacoes) ";
                    indexPkOperacoesVeiculosAlarmes = ",FK_OPERACOES_VEICULOS_ALARMES";
                }

                if (status != null && status.Any())
                    filtroSituacao += " AND  (VA.STATUS IN @listStatus) ";

                if (usarGMT)
                {
                    double timezone;
                    double.TryParse(timezoneSelecionado.ToString(), out timezone);
                    dataHora = dataHora.AddHours(timezone);
                }

                // maiorQue picks >= or <=, and usarGMT picks DATAHORA_GMT or DATAHORA_ALARME,
                // giving four possible bounds, all inclusive. Ordering below always uses
                // DATAHORA_ALARME, whichever column is bounded.
                if (maiorQue)
                {
                    if (usarGMT)
                    {
                        filtroSituacao += " AND VA.DATAHORA_GMT >= @dataHora ";
                    }
                    else
                    {
                        filtroSituacao += " AND VA.DATAHORA_ALARME >= @dataHora ";
                    }
                }else
                {
                    if (usarGMT)
                    {
                        filtroSituacao += " AND VA.DATAHORA_GMT <= @dataHora ";
                    }
                    else
                    {
                        filtroSituacao += " AND VA.DATAHORA_ALARME <= @dataHora ";
                    }
                }

                string ordenacao;
                string index;


                // The ORDER index named in the PLAN must match the sort direction. Ascending pairs
                // with VEICULOS_ALARMES_DATAHORA and descending with
                // VEICULOS_ALARMES_DATAHORADESC, so both lines change together.
                if (ordeByAsc)
                {
                    ordenacao = @"ORDER BY VA.DATAHORA_ALARME ASC";
                    index = @"VEICULOS_ALARMES_DATAHORA";
                }
                else
                {
                    ordenacao = @"ORDER BY VA.DATAHORA_ALARME DESC";
                    index = @"VEICULOS_ALARMES_DATAHORADESC";
                }

                // Here the IDENTIFICADOR_DE filter adds no index to the plan, unlike in
                // CarregarCodigosAlarmes.
                if (codigosAlarmesEventos != null && codigosAlarmesEventos.Any())
                    filtroSituacao += " AND VA.IDENTIFICADOR_DE IN @listAlarmesEventos ";

                // These joins reach TIPOS_USUARIOS so the access-level condition below can be
                // checked. Each join also appears in the PLAN, which names an index for AE and for
                // TU.
                string join = @"INNER JOIN ALARMES_EVENTOS AE ON AE.CODIGO = VA.CODIGOALARMEEVENTO
                          INNER JOIN TIPOS_USUARIOS TU ON TU.CODIGO = AE.CODIGOTIPOUSUARIO";

                // Keeps only alarms whose event's user type has NIVEL_ACESSO at least
                // @nivelAcesso. With @nivelAcesso = 2, rows at level 2 or 3 pass and level 1 is
                // dropped.
                filtroSituacao += " AND @nivelAcesso <= TU.NIVEL_ACESSO";

                // FIRST (@take) SKIP (@skip) is Firebird paging. With @take = 50 and @skip = 100,
                // rows 101 to 150 in the chosen order are returned. With codigosOperacoes given
                // and ordeByAsc false, the plan reads VA ORDER VEICULOS_ALARMES_DATAHORADESC
                // INDEX(VA_VEICULOS_LINHAS,FK_OPERACOES_VEICULOS_ALARMES).
                return @"SELECT FIRST (@take) SKIP (@skip)
                          VA.CODIGO
                          FROM VEICULOS_ALARMES VA
                          " + join + @"
                          WHERE VA.CODIGOVEICULO = @codigoVeiculo
                          AND (VA.CODIGOLINHA IS NULL)   
                          AND VA.ESTORNADO = 'F' 
                          " + filtroSituacao + @"
                          PLAN JOIN (VA ORDER " + index + " INDEX(VA_VEICULOS_LINHAS" + indexPkOperacoesVeiculosAlarmes + "), AE INDEX (" + indexPKAlarmesEventos + "), TU INDEX (" + indexPKTiposUsuarios + @"))
                          " + ordenacao + @"";
            }

            /// <summary>
            /// Same paging, joins, access-level check and optional list filters as
            /// CarregarCodigosAlarmesPorData, but with no date bound. The ESTORNADO condition is
            /// optional here.
            /// </summary>
            public static string CarregarCodigosAlarmes(List<int> codigosOperacoes, List<string> status, bool isEstornado, bool ordeByAsc, string indexPKTiposUsuarios, string indexPKAlarmesEventos, List<string> codigosAlarmesEventos = null)
            {
                string index = "";
                string indexPkOperacoesVeiculosAlarmes = "";
                string indexCodigosAlarmesEventos = "";

                string where = "";

                if (codigosOperacoes != null && codigosOperacoes.Any())
                {
                    where += " AND  (VA.CODIGO_OPERACAO IN @listCodigoOperacoes) ";
                    indexPkOperacoesVeiculosAlarmes = ",FK_OPERACOES_VEICULOS_ALARMES";
                }

                if (status != null && status.Any())
                    where += " AND  (VA.STATUS IN @listStatus) ";

                // When isEstornado is true, only rows with ESTORNADO = 'F' are kept. When false,
                // rows are returned whatever their ESTORNADO value.
                if (isEstornado)
                    where += " AND VA.ESTORNADO = 'F' ";

                string ordenacao;

                if (ordeByAsc)
                {
                    ordenacao = @"ORDER BY VA.DATAHORA_ALARME ASC";
                    index = @"VEICULOS_ALARMES_DATAHORA";
                }
                else
                {
                    ordenacao = @"ORDER BY VA.DATAHORA_ALARME DESC";
                    index = @"VEICULOS_ALARMES_DATAHORADESC";
                }
                
                // This filter also adds VEICULOS_ALARMES_IDENTIFICADOR to the VA index list. With
                // codigosOperacoes and codigosAlarmesEventos both given, the list becomes
                // INDEX(VA_VEICULOS_LINHAS,FK_OPERACOES_VEICULOS_ALARMES,VEICULOS_ALARMES_IDENTIFICADOR).
                if (codigosAlarmesEventos != null && codigosAlarmesEventos.Any())
                {
                    where += " AND VA.IDENTIFICADOR_DE IN @listAlarmesEventos ";
                    indexCodigosAlarmesEventos = ",VEICULOS_ALARMES_IDENTIFICADOR";
                }

                string join = @"INNER JOIN alarmes_eventos AE ON AE.codigo = VA.codigoalarmeevento
                          INNER JOIN tipos_usuarios TU ON TU.codigo = AE.codigotipousuario";

                where += " AND @nivelAcesso <= TU.nivel_acesso";

                // The index list is built in a fixed order: base index, then operation FK, then
                // identifier index. The comma prefixes stored in the fragments keep the list well
                // formed when either one is empty.
                return @"SELECT FIRST (@take) SKIP (@skip)
                          VA.CODIGO
                          FROM VEICULOS_ALARMES VA
                          " + join + @"
                          WHERE VA.CODIGOVEICULO = @codigoVeiculo
                          AND (VA.CODIGOLINHA IS NULL)   
                          " + where + @"
                          PLAN JOIN (VA ORDER " + index + " INDEX(VA_VEICULOS_LINHAS" + indexPkOperacoesVeiculosAlarmes + indexCodigosAlarmesEventos + "), AE INDEX (" + indexPKAlarmesEventos + "), TU INDEX (" + indexPKTiposUsuarios + @"))
                          " + ordenacao + @"";
            }

            public static string CarregarVeiculosOperacoesAlarmesPendentes(bool isCodigoVeiculo = false)
            {
                string where = isCodigoVeiculo ? @"WHERE (VAR.CODIGO_VEICULO IN @listCodigoVeiculo)" : "";

                return @"select 
                        VAR.CODIGO_OPERACAO as CodigoOperacao, 
                        VAR.CODIGO_VEICULO as CodigoVeiculo, 
                        TU.NIVEL_ACESSO as NivelAcesso, 
                        count(*) as TotalAlarmesPendentes 
                      from OP_VEICULOS_ALARMES_RESUMO VAR
                      INNER JOIN alarmes_eventos AE ON AE.codigo = VAR.codigo_alarme_evento
                      INNER JOIN tipos_usuarios TU ON TU.codigo = AE.codigotipousuario
                      " + where + @"
                      GROUP BY VAR.CODIGO_OPERACAO, VAR.CODIGO_VEICULO, TU.NIVEL_ACESSO";
            }

            #endregion Carregamentos

        }

        /// <summary>
        /// Unlike the classes above, these builders take no Dapper parameters: values are formatted
        /// into the SQL with string.Format.
        /// </summary>
        public static class HistoricoExecucaoFcv
        {
            /// <summary>
            /// Returns the LINHAS_TABELAS row whose CODIGO equals fcv, with columns aliased to the
            /// property names a mapper would fill. fcv is an int, so only digits and a sign reach
            /// the text.
            /// </summary>
            public static string CarregarLinhaTabela(int fcv)
            {
                return string.Format(@"SELECT
                             t.CODIGO AS Codigo,
                             t.CODIGO_LINHA AS CodigoLinha,
                             t.IDENTIFICADOR_LINHA AS IdentificadorLinha,
                             t.IDENTIFICADOR_TABELA AS IdentificadorTabela,
                             t.IDENTIFICADOR_JORNADA AS IdentificadorJornada,
                             t.DESCRICAO_LINHA AS DescricaoLinha
                         FROM LINHAS_TABELAS t
                         WHERE t.CODIGO = {0}", fcv);
            }

            /// <summary>
            /// Returns the terminals of the table row fcv, ordered by predicted arrival, joined to
            /// the shapes of each terminal's entity group. A terminal whose group has several
            /// shapes appears once per shape.
            /// </summary>
            public static string CarregarLinhaTerminal(int fcv)
            {
                return string.Format(@"SELECT
                             lt.CODIGO_VEICULO_SAIDA AS CodigoVeiculo,
                             lt.CODIGO_LINHA AS CodigoLinha,
                             lt.HORA_REALIZADA_CHEGADA AS Chegada,
                             lt.HORA_REALIZADA_SAIDA AS Saida,
                             lt.HORA_PREVISTA_CHEGADA AS ChegadaPrevista,
                             tvf.CODIGO_FORMA AS CodigoForma,
                             f.CENTRO_LATITUDE AS LatitudeCentro,
                             f.CENTRO_LONGITUDE AS LongitudeCentro,
                             f.COR AS Cor,
                             f.RAIO AS Raio,
                             f.TIPO AS TipoForma
                          FROM LINHAS_TERMINAIS lt
                          INNER JOIN TAB_VERT_REP_FORMAS tvf ON tvf.CODIGO_GRUPO = lt.CODIGO_GRUPO_ENTIDADE AND tvf.APAGADO = 'F'
                          LEFT JOIN FORMAS f ON f.CODIGO = tvf.CODIGO_FORMA 
                          WHERE lt.CODIGO_LINHAS_TABELAS = {0} AND f.APAGADO = 'F'
                          ORDER BY lt.HORA_PREVISTA_CHEGADA", fcv);
            }

            /// <summary>
            /// Returns the points of one shape in SEQUENCIA order. CODIGOFORMA is fixed by the
            /// WHERE, so sorting by it first leaves that order as it is.
            /// </summary>
            public static string CarregarFormasCoordenadas(int codigoForma)
            {
                return string.Format(@"SELECT 
                             LATITUDE, 
                             LONGITUDE, 
                             SEQUENCIA 
                          FROM FORMAS_COORDENADAS
                          WHERE CODIGOFORMA = {0}
                          ORDER BY CODIGOFORMA, SEQUENCIA", codigoForma);
            }

            /// <summary>
            /// Returns itinerary points of the active, non-deleted links of one line. Points are
            /// ordered by start group, then end group, then sequence, so each link's points stay
            /// contiguous and in order.
            /// </summary>
            public static string CarregarLinhasEnlaces(int codigoLinha)
            {
                return string.Format(@"SELECT  
	                         lei.LATITUDE,
	                         lei.LONGITUDE
                          FROM LINHAS_ENLACES le 
	                         JOIN LINHAS_ENLACES_ITINERARIOS lei ON lei.CODIGOENLACE = le.CODIGO
                          WHERE le.CODIGOLINHA = {0} AND le.APAGADO = 'F'
                           AND le.APAGADO = 'F'
                           and le.ativo = 'T'  
                         ORDER BY le.CODIGOGRUPOENTIDADEINI, le.CODIGOGRUPOENTIDADEFIM, lei.sequencia", codigoLinha);
            }

            /// <summary>
            /// Returns vehicle positions with DATAHORA_GMT between chegada and saida, both bounds
            /// inclusive, in time order. The dates are written as quoted yyyy-MM-dd HH:mm:ss
            /// literals with the invariant culture, so the text does not depend on the machine's
            /// culture. They are compared to the GMT column as given, with no conversion here.
            /// </summary>
            public static string CarregarRestreamentoHistorico(int codigoVeiculo, DateTime chegada, DateTime saida)
            {
                return string.Format(@"SELECT                                
	                         rh.LONGITUDE,
	                         rh.LATITUDE
                          FROM RASTREAMENTO_HISTORICO rh 
                          WHERE rh.CODIGOVEICULO = {0} 
                             AND rh.DATAHORA_GMT >= '{1}' 
	                         AND rh.DATAHORA_GMT <= '{2}'
                          ORDER BY rh.DATAHORA_GMT", codigoVeiculo, chegada.ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.DateTimeFormatInfo.InvariantInfo), saida.ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.DateTimeFormatInfo.InvariantInfo));
            }
        }
    }
}

namespace InfraEstrutura
{
    /// <summary>
    /// Members without an initialiser follow the previous value, so AdicionarSetor = 1 through
    /// AbrirSetores = 10. UltimoValorTrena and SetorEmAtraso are set explicitly to 11 and 12. Each
    /// primary member's Description text equals its name.
    /// </summary>
    public enum TiposFuncoesDBClient {
        // 1 - índice
        [System.ComponentModel.Description("AdicionarSetor")]
        AdicionarSetor = 1,
        // 2 - índice 
        [System.ComponentModel.Description("RemoverSetor")]
        RemoverSetor,
        // 3 - índice
        [System.ComponentModel.Description("AtualizarStatusSetor")]
        AtualizarStatusSetor,
        // 4 - índice
        [System.ComponentModel.Description("AtualizarCumprimento")]
        AtualizarCumprimento,
        // 5 - índice
        [System.ComponentModel.Description("TratamentoAlarme")]
        TratamentoAlarme,
        // 6 - índice
        [System.ComponentModel.Description("AtualizarAlarmes")]
        AtualizarAlarmes,
        // 7 - índice
        [System.ComponentModel.Description("RecarregarSetores")]
        RecarregarSetores,
        // 8 - índice
        [System.ComponentModel.Description("AtualizacaoContestacao")]
        AtualizacaoContestacao,
        // 9 - índice
        [System.ComponentModel.Description("NovaContestacao")]
        NovaContestacao,
        // 10 - índice
        [System.ComponentModel.Description("AbrirSetores")]
        AbrirSetores,
        // 11 - índice
        [System.ComponentModel.Description("UltimoValorTrena")]
        UltimoValorTrena = 11,
        /// <summary>
        /// SetorEmAtraso has no alias below.
        /// </summary>
        [System.ComponentModel.Description("SetorEmAtraso")]
        SetorEmAtraso = 12,

        // Names other parts use for the functions above (same value and same Description).
        [System.ComponentModel.Description("AdicionarSetor")]
        RecebendoSetores = AdicionarSetor,
        /// <summary>
        /// Each alias shares its target's numeric value and repeats its Description, so casts,
        /// comparisons and switches treat the two as equal. For a value with several names, the
        /// name that ToString or Enum.GetName returns is not guaranteed, so a name round trip can
        /// give either one.
        /// </summary>
        [System.ComponentModel.Description("AbrirSetores")]
        AdicionarSetorInterno = AbrirSetores,
        [System.ComponentModel.Description("AbrirSetores")]
        SetoresCustom = AbrirSetores,
        [System.ComponentModel.Description("RemoverSetor")]
        AtualizarTratativaDesvio = RemoverSetor,
        [System.ComponentModel.Description("AtualizarStatusSetor")]
        AtualizarSetor = AtualizarStatusSetor,
        [System.ComponentModel.Description("AtualizarStatusSetor")]
        AtualizarCoordenadasSetor = AtualizarStatusSetor,
        [System.ComponentModel.Description("AtualizarCumprimento")]
        Pacmans = AtualizarCumprimento,
        [System.ComponentModel.Description("RecarregarSetores")]
        SetoresCarregados = RecarregarSetores,
        [System.ComponentModel.Description("AtualizacaoContestacao")]
        AtualizarContestacao = AtualizacaoContestacao,
        [System.ComponentModel.Description("AtualizacaoContestacao")]
        SETORES_ALERTA = AtualizacaoContestacao,
        [System.ComponentModel.Description("NovaContestacao")]
        SETORES_NOVA_CONTESTACAO = NovaContestacao,
        [System.ComponentModel.Description("UltimoValorTrena")]
        UltimoValoresTrena = UltimoValorTrena,
    }

}
