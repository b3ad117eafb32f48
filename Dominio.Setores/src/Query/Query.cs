/*
 * Holds the SQL text for the sector views: the per-company sector cache, planned sectors per user,
 * the contest grid, driver values tied to vehicles and sessions, the latest status entries per
 * vehicle, and lookups for agendas, routes and one status row. Each field is a composite format
 * string, and its numbered holes must be filled, for example with string.Format, before it is sent
 * to the database. Queries that share a purpose also share column aliases. For example, the status
 * and position queries all return the same OPERACOES_STATUS_SETORES columns, and the driver
 * queries all return VALORSTRING, SESSAO and CODIGOVEICULO.
 */
namespace Dominio.Setores.Query
{
    /// <summary>
    /// Static holder of readonly strings with no logic, so every query is built by formatting one
    /// of these fields with its arguments in the order of the {n} indices. A placeholder written
    /// inside quotes ('{n}') takes a plain value. A bare placeholder is pasted into the SQL as it
    /// is, so it must already be a number, a comma-separated list or a syntactically complete
    /// fragment. The embedded \r\n only lays out the text and does not change how the SQL parses.
    /// </summary>
    public static class Query
    {
        /// <summary>
        /// The only public query; the rest are internal. The CTE SETORES_FILTRADOS keeps
        /// sector-operation links whose sector, macrosector, operation and visit period all have
        /// APAGADO = 'F', where the visit period also belongs to that same operation. The outer
        /// query attaches the agenda, the shift, realized and active records for date {4}, the
        /// vehicle, its latest measurement since {5}, the status and the sector group. SITUACAO
        /// checks in order: STATUS_ABERTURA (null read as 0) equal to 1 gives {0}, an active row
        /// gives {1}, a realized row gives {2}, and anything else gives {3}. For example, with no
        /// realized row for the date, SITUACAO is {3}.
        /// </summary>
        public static readonly string QueryCacheSetores = "WITH SETORES_FILTRADOS (CODIGOTIPO, CODIGOPERIODOVISITA, CODIGOSETOR, CODIGOSETOROPERACAO, CODIGOAGENDA, CODIGOOPERACAO, AGENDA, MACROSETOR, OPERACAO, SETOR, CODIGOEMPRESA,\r\n" +
                                                          "                    VERIFICAINICIOOPERACAO, HORARIOPREVISTOINICIO, TEMPOTOLERANCIAINICIO, VERIFICAFIMOPERACAO, HORARIOPREVISTOFIM, TEMPOTOLERANCIAFIM, CORTEMPOMAX, CORTEMPOMIN, TOLERANCIATEMPOMAX, TOLERANCIATEMPOMIN) AS \r\n" +
                                                          "                (SELECT S.CODIGOTIPO , PV.CODIGO, S.CODIGO, OS.CODIGO, OS.CODIGOAGENDA, O.CODIGO, PV.DESCRICAO, MS.DESCRICAO, O.DESCRICAO, S.DESCRICAO, MS.CODIGOEMPRESA, \r\n" +
                                                          "                    S.VERIFICA_INICIO_OPERACAO, S.HORARIO_PREVISTO_INICIO, S.TEMPO_TOLERANCIA_INICIO, S.VERIFICA_FIM_OPERACAO, S.HORARIO_PREVISTO_FIM, S.TEMPO_TOLERANCIA_FIM,\r\n" +
                                                          "                    S.COR_TPO_MAX, S.COR_TPO_MIN, S.TOLERANCIA_TPO_MAX, S.TOLERANCIA_TPO_MIN\r\n" +
                                                          "                 FROM OPERACOES_SETORES OS\r\n" +
                                                          "                 JOIN SETORES S ON OS.CODIGOSETOR = S.CODIGO AND S.APAGADO = 'F'\r\n" +
                                                          "                 JOIN MACROSETORES MS ON S.CODIGOMACROSETOR = MS.CODIGO AND MS.APAGADO = 'F'\r\n" +
                                                          "                 JOIN OPERACOES O ON OS.CODIGOOPERACAO = O.CODIGO AND O.APAGADO = 'F'\r\n" +
                                                          "                 JOIN PERIODOS_VISITA PV ON OS.CODIGOAGENDA = PV.CODIGO AND PV.CODIGOOPERACOES = O.CODIGO AND PV.APAGADO = 'F')\r\n" +
                                                          "\r\n" +
                                                          "            SELECT SF.CODIGOSETOROPERACAO CODIGO, SF.CODIGOAGENDA, SF.CODIGOSETOR, PVA.SEGUNDA, PVA.TERCA, PVA.QUARTA, PVA.QUINTA, PVA.SEXTA, PVA.SABADO, PVA.DOMINGO,\r\n" +
                                                          "                CASE WHEN OSS.CODIGO IS NOT NULL THEN OSS.CODIGO END CODIGOATIVIDADE,\r\n" +
                                                          "                SF.CODIGOOPERACAO, SF.AGENDA,\r\n" +
                                                          "                CASE WHEN OSS.CODIGO IS NOT NULL THEN OSS.DESCRICAO ELSE '' END ATIVIDADE,\r\n" +
                                                          "                CASE WHEN OSS.CODIGO IS NOT NULL THEN \r\n" +
                                                          "                    CASE WHEN OSS.VERIFICA_PERIODICO_FORA = 'T' THEN OSS.COR_PERIODICO_FORA\r\n" +
                                                          "                         WHEN OSS.VERIFICA_PERIODICO_DENTRO = 'T' THEN OSS.COR_PERIODICO_DENTRO\r\n" +
                                                          "                         ELSE OSS.COR\r\n" +
                                                          "                    END\r\n" +
                                                          "                ELSE {7} END ATIVIDADECOR,\r\n" +
                                                          "                CASE WHEN OSS.CODIGO IS NOT NULL THEN \r\n" +
                                                          "                    CASE WHEN OSS.NIVEL_STATUS IS NOT NULL THEN OSS.NIVEL_STATUS ELSE 0 END\r\n" +
                                                          "                    ELSE 0\r\n" +
                                                          "                END NIVELSTATUS,\r\n" +
                                                          "                SF.MACROSETOR , SF.OPERACAO , SF.SETOR,\r\n" +
                                                          "                CASE WHEN SR.STATUS_ABERTURA IS NULL THEN 0 ELSE SR.STATUS_ABERTURA END STATUSABERTURA,\r\n" +
                                                          "                CASE WHEN (1 = (CASE WHEN (SR.STATUS_ABERTURA IS NULL) THEN 0 ELSE SR.STATUS_ABERTURA END)) THEN '{0}'\r\n" +
                                                          "                     WHEN (SA.CONTROLE IS NOT NULL) THEN '{1}'\r\n" +
                                                          "                     WHEN (SR.CONTROLE IS NOT NULL) THEN '{2}'\r\n" +
                                                          "                     ELSE '{3}'\r\n" +
                                                          "                END SITUACAO,\r\n" +
                                                          "                CASE WHEN (SR.CONTROLE IS NULL) THEN SA.CONTROLE ELSE SR.CONTROLE END CONTROLE,\r\n" +
                                                          "                P.DESCRICAO TURNO, ST.DESCRICAO TIPO, ST.CODIGO CODIGOTIPO, \r\n" +
                                                          "                CAST(CASE\r\n" +
                                                          "                    WHEN(CASE WHEN(SA.DATA_EXECUCAO IS NULL) THEN SR.DATA_EXECUCAO\r\n" +
                                                          "                        ELSE SA.DATA_EXECUCAO\r\n" +
                                                          "                        END IS NULL) THEN CAST('{4}' AS TIMESTAMP)\r\n" +
                                                          "                    WHEN(SA.DATA_EXECUCAO IS NULL) THEN SR.DATA_EXECUCAO\r\n" +
                                                          "                    ELSE SA.DATA_EXECUCAO\r\n" +
                                                          "                END AS TIMESTAMP) DATAEXECUCAO,\r\n" +
                                                          "                SR.DATAHORA_INICIO DATAINICIOATIVIDADE,\r\n" +
                                                          "                CASE WHEN(V.CODIGO IS NOT NULL) THEN V.CODIGO ELSE 0 END CODIGOVEICULO,\r\n" +
                                                          "                CASE WHEN (V.CODIGO IS NOT NULL) THEN V.CODIGOTIPO ELSE 0 END CODIGOTIPOVEICULO,\r\n" +
                                                          "                V.PLACA, V.IDENTIFICADOR VEICULO, SF.CODIGOEMPRESA, VUT.VALOR VALOROCUPACAO, SGS.CODIGOGRUPO CODIGOGRUPOSETOR,\r\n" +
                                                          "                SF.VERIFICAINICIOOPERACAO, SF.HORARIOPREVISTOINICIO, SF.TEMPOTOLERANCIAINICIO, SF.VERIFICAFIMOPERACAO, SF.HORARIOPREVISTOFIM,\r\n" +
                                                          "                SF.TEMPOTOLERANCIAFIM, SF.CORTEMPOMAX, SF.CORTEMPOMIN, SF.TOLERANCIATEMPOMAX, SF.TOLERANCIATEMPOMIN\r\n" +
                                                          "                FROM SETORES_FILTRADOS SF\r\n" +
                                                          "                INNER JOIN SETORES_TIPO ST ON ST.CODIGO = SF.CODIGOTIPO\r\n" +
                                                          "                LEFT OUTER JOIN PERIODOS_VISITA_AGENDA PVA ON PVA.APAGADO = 'F' {8} AND PVA.CODIGOPERIODOVISITA = SF.CODIGOPERIODOVISITA\r\n" +
                                                          "                LEFT OUTER JOIN PERIODOS P ON P.APAGADO = 'F' AND P.CODIGO = PVA.CODIGOPERIODO\r\n" +
                                                          "                LEFT OUTER JOIN SETORES_REALIZADOS SR ON SR.DATA_EXECUCAO = '{4}' AND SR.CODIGOSETOR = SF.CODIGOSETOR AND SR.PROCESSADO <> '{6}'\r\n" +
                                                          "                LEFT OUTER JOIN SETORES_ATIVOS SA ON SA.DATA_EXECUCAO = '{4}' AND SA.CODIGOSETOR_REALIZADO = SR.CODIGO AND SA.CODIGOSETOR = SF.CODIGOSETOR\r\n" +
                                                          "                LEFT OUTER JOIN VEICULOS V ON V.CODIGO = SR.CODIGOVEICULO\r\n" +
                                                          "                LEFT OUTER JOIN VEICULOS_ULTIMA_TRENA VUT ON VUT.DATAHORA_GMT >= '{5}' AND VUT.CODIGOVEICULO = V.CODIGO\r\n" +
                                                          "                LEFT OUTER JOIN OPERACOES_STATUS_SETORES OSS ON SA.CODIGOSTATUS = OSS.CODIGO\r\n" +
                                                          "                LEFT OUTER JOIN SETORES_GRUPOS_SETORES SGS ON SF.CODIGOSETOROPERACAO = SGS.CODIGOSETOROPERACAO\r\n" +
                                                          "                WHERE PVA.CODIGO IS NOT NULL\r\n" +
                                                          "                  OR SR.CODIGO IS NOT NULL";

        /// <summary>
        /// Returns the driver values recorded in one vehicle's repository tables for one session.
        /// {0} is the vehicle code and goes in unquoted, and {1} is the session text and goes
        /// inside quotes. Each field value is kept only if its macro tree node has a status that is
        /// linked through FLAGS_STATUS and FLAGS_TECNOLOGIA to a flag type whose IDENTIFICADOR is
        /// 'MOT'. VALOR_INTEIRO, VALOR_STRING and VALOR_FLOAT are all returned, so the reader picks
        /// whichever column the field fills. DISTINCT drops repeats that arise when a status links
        /// to several flags of that type.
        /// </summary>
        internal static readonly string QueryMotoristasSetor = "SELECT DISTINCT V.CODIGOEMPRESA, TRC.VALOR_INTEIRO VALORINTEIRO, TRC.VALOR_STRING VALORSTRING, TRC.VALOR_FLOAT VALORFLOAT, OSS.CODIGOOPERACAO\r\n" +
                                                                "                FROM TABELAS_REPOSITORIO TR\r\n" +
                                                                "                INNER JOIN VEICULOS V ON TR.CODIGOVEICULO = V.CODIGO\r\n" +
                                                                "                INNER JOIN TABELAS_REPOSITORIO_CAMPOS TRC ON TR.CODIGO = TRC.CODIGO_TABELAS_REPOSITORIO\r\n" +
                                                                "                INNER JOIN MACROS_ARVORE MA ON TRC.CODIGO_MACROS_ARVORE = MA.CODIGO\r\n" +
                                                                "                INNER JOIN OPERACOES_STATUS_SETORES OSS ON MA.STATUS = OSS.CODIGO\r\n" +
                                                                "                INNER JOIN FLAGS_STATUS FS ON OSS.CODIGO = FS.CODIGO_STATUS\r\n" +
                                                                "                INNER JOIN FLAGS_TECNOLOGIA FT ON FS.CODIGO_FLAG = FT.CODIGO\r\n" +
                                                                "                INNER JOIN FLAGS_TIPOS FTP ON FT.TIPO = FTP.CODIGO\r\n" +
                                                                "                WHERE ((TR.CODIGOVEICULO = {0})\r\n" +
                                                                "                  AND (TR.SESSAO = '{1}'))\r\n" +
                                                                "                  AND (FTP.IDENTIFICADOR = 'MOT')";

        /// <summary>
        /// Batch form of the per-vehicle driver query. {0} and {1} are pasted unquoted into IN
        /// lists, so {0} must be comma-separated numbers and {1} comma-separated quoted session
        /// strings. Each list needs at least one item, because IN () is not valid SQL. {2} and {3}
        /// bound TR.DATAHORA inclusively on both ends, as BETWEEN does. SESSAO and CODIGOVEICULO
        /// are returned so that each value can be matched back to its vehicle and session. Unlike
        /// the single-vehicle form, the 'MOT' test sits in the FLAGS_TIPOS join, which gives the
        /// same rows under inner joins.
        /// </summary>
        internal static readonly string QueryMotoristasSetores = "SELECT DISTINCT TRC.VALOR_INTEIRO VALORINTEIRO, TRC.VALOR_STRING VALORSTRING, TRC.VALOR_FLOAT VALORFLOAT, TR.SESSAO, TR.CODIGOVEICULO\r\n" +
                                                                 "               FROM TABELAS_REPOSITORIO TR\r\n" +
                                                                 "               INNER JOIN TABELAS_REPOSITORIO_CAMPOS TRC ON TR.CODIGO = TRC.CODIGO_TABELAS_REPOSITORIO\r\n" +
                                                                 "               INNER JOIN MACROS_ARVORE MA ON TRC.CODIGO_MACROS_ARVORE = MA.CODIGO\r\n" +
                                                                 "               INNER JOIN OPERACOES_STATUS_SETORES OSS ON MA.STATUS = OSS.CODIGO\r\n" +
                                                                 "               INNER JOIN FLAGS_STATUS FS ON OSS.CODIGO = FS.CODIGO_STATUS\r\n" +
                                                                 "               INNER JOIN FLAGS_TECNOLOGIA FT ON FS.CODIGO_FLAG = FT.CODIGO\r\n" +
                                                                 "               INNER JOIN FLAGS_TIPOS FTP ON FT.TIPO = FTP.CODIGO AND FTP.IDENTIFICADOR = 'MOT'\r\n" +
                                                                 "               WHERE TR.CODIGOVEICULO IN ({0}) AND TR.SESSAO IN ({1}) AND TR.DATAHORA BETWEEN '{2}' AND '{3}'";

        /// <summary>
        /// Same placeholders and the same 'MOT' flag chain as the batch driver query above, but it
        /// reads manually entered records. The aliases SMA.VALOR AS VALORSTRING, SM.CONTROLE AS
        /// SESSAO and SM.CODIGO_VEICULO AS CODIGOVEICULO reuse that query's column names, so both
        /// result sets can be read by the same code. Only VALORSTRING is returned here. {1} is
        /// matched against SM.CONTROLE, and the {2} to {3} window applies to
        /// SMA.DATAHORA_APONTAMENTO rather than a repository timestamp.
        /// </summary>
        internal static readonly string QueryMotoristasSetoresManuais = "SELECT DISTINCT SMA.VALOR VALORSTRING, SM.CONTROLE SESSAO, SM.CODIGO_VEICULO CODIGOVEICULO\r\n" +
                                                                        "               FROM SETORES_MANUAIS_APONTAMENTOS SMA\r\n" +
                                                                        "               JOIN SETORES_MANUAIS SM ON SMA.CODIGO_SETOR_MANUAL = SM.CODIGO\r\n" +
                                                                        "               JOIN MACROS_ARVORE MA ON SMA.CODIGO_MACRO_ARVORE = MA.CODIGO\r\n" +
                                                                        "               INNER JOIN OPERACOES_STATUS_SETORES OSS ON MA.STATUS = OSS.CODIGO\r\n" +
                                                                        "               INNER JOIN FLAGS_STATUS FS ON OSS.CODIGO = FS.CODIGO_STATUS\r\n" +
                                                                        "               INNER JOIN FLAGS_TECNOLOGIA FT ON FS.CODIGO_FLAG = FT.CODIGO\r\n" +
                                                                        "               INNER JOIN FLAGS_TIPOS FTP ON FT.TIPO = FTP.CODIGO AND FTP.IDENTIFICADOR = 'MOT'\r\n" +
                                                                        "               WHERE SM.CODIGO_VEICULO IN ({0}) AND SM.CONTROLE IN ({1}) AND SMA.DATAHORA_APONTAMENTO BETWEEN '{2}' AND '{3}'";

        /// <summary>
        /// Latest status and position for one vehicle in one session. The status comes from the
        /// SETORES_ATIVOS row's CODIGOSTATUS, and the position and time come from the repository
        /// table that VEICULOS_APOIO points to. {0} fills the vehicle code in both SR and TR. {1}
        /// is matched with LIKE against both SR.CONTROLE and TR.SESSAO, so a value with no % or _
        /// behaves as an exact match. ORDER BY TR.DATAHORA DESC followed by FIRST 1 keeps only the
        /// newest row. If no active row matches, the result is empty. LATITUDE and LONGITUDE are
        /// cast to DOUBLE PRECISION so they are read back as floating values.
        /// </summary>
        internal static readonly string QueryUltimoApontamento = "SELECT FIRST 1 SR.CODIGOVEICULO, OSS.CODIGO, OSS.CODIGOOPERACAO, OSS.DESCRICAO, OSS.FINALIZA_SETOR FINALIZASETOR, \r\n" +
                                                                 "                    OSS.INICIA_COLETA INICIACOLETA, OSS.INOPERANTE, OSS.SOCORRO, OSS.COR, OSS.MOSTRA_MSG MOSTRAMSG, OSS.TOCA_SOM TOCASOM, \r\n" +
                                                                 "                    OSS.SOM, OSS.TEMPO_SOM TEMPOSOM, OSS.VERIFICA_PERIODICO_FORA VERIFICAPERIODICOFORA, OSS.COR_PERIODICO_FORA CORPERIODICOFORA, \r\n" +
                                                                 "                    OSS.MOSTRA_MSG_FORA MOSTRAMSGFORA, OSS.TOCA_SOM_FORA TOCASOMFORA, OSS.SOM_FORA SOMFORA, OSS.TEMPO_SOM_FORA TEMPOSOMFORA, \r\n" +
                                                                 "                    OSS.VERIFICA_PERIODICO_DENTRO VERIFICAPERIODICODENTRO, OSS.COR_PERIODICO_DENTRO CORPERIODICODENTRO, OSS.MOSTRA_MSG_DENTRO MOSTRAMSGDENTRO, \r\n" +
                                                                 "                    OSS.TOCA_SOM_DENTRO TOCASOMDENTRO, OSS.SOM_DENTRO SOMDENTRO, OSS.TEMPO_SOM_DENTRO TEMPOSOMDENTRO, OSS.INICIA_SETOR INICIASETOR, \r\n" +
                                                                 "                    OSS.NOTIFICAR_STATUS NOTIFICASTATUS, OSS.MINERADO, OSS.NIVEL_STATUS NIVELSTATUS, CAST(TR.LATITUDE AS DOUBLE PRECISION) LATITUDE,\r\n" +
                                                                 "                    CAST(TR.LONGITUDE AS DOUBLE PRECISION) LONGITUDE, TR.DATAHORA\r\n" +
                                                                 "                FROM SETORES_ATIVOS SR\r\n" +
                                                                 "                JOIN VEICULOS_APOIO V ON V.CODIGOVEICULO = SR.CODIGOVEICULO\r\n" +
                                                                 "                JOIN OPERACOES_STATUS_SETORES OSS ON SR.CODIGOSTATUS = OSS.CODIGO\r\n" +
                                                                 "                JOIN TABELAS_REPOSITORIO TR ON TR.CODIGO = V.CODIGO_TABELAS_REPOSITORIO\r\n" +
                                                                 "                WHERE SR.CODIGOVEICULO = {0}\r\n" +
                                                                 "                  AND SR.CONTROLE LIKE '{1}'\r\n" +
                                                                 "                  AND TR.SESSAO LIKE '{1}'\r\n" +
                                                                 "                  AND TR.CODIGOVEICULO = {0}\r\n" +
                                                                 "                ORDER BY TR.DATAHORA DESC";

        /// <summary>
        /// Same column list as the query above, so one reader can map both results, but the status
        /// is found through the repository field's valid-value node (TRC.CODIGO_MACROS_VALORVALIDO
        /// to MA.STATUS) instead of SETORES_ATIVOS. This gives a result for a vehicle and session
        /// that have no active sector row. The join also requires the repository row to belong to
        /// the same vehicle as VEICULOS_APOIO. Only TR.SESSAO is matched against {1}, with LIKE,
        /// and FIRST 1 after the DESC sort returns the newest entry.
        /// </summary>
        internal static readonly string QueryUltimoApontamentoInexistente = "SELECT FIRST 1 TR.CODIGOVEICULO, OSS.CODIGO, OSS.CODIGOOPERACAO, OSS.DESCRICAO, OSS.FINALIZA_SETOR FINALIZASETOR, \r\n" +
                                                                            "                    OSS.INICIA_COLETA INICIACOLETA, OSS.INOPERANTE, OSS.SOCORRO, OSS.COR, OSS.MOSTRA_MSG MOSTRAMSG, OSS.TOCA_SOM TOCASOM, \r\n" +
                                                                            "                    OSS.SOM, OSS.TEMPO_SOM TEMPOSOM, OSS.VERIFICA_PERIODICO_FORA VERIFICAPERIODICOFORA, OSS.COR_PERIODICO_FORA CORPERIODICOFORA, \r\n" +
                                                                            "                    OSS.MOSTRA_MSG_FORA MOSTRAMSGFORA, OSS.TOCA_SOM_FORA TOCASOMFORA, OSS.SOM_FORA SOMFORA, OSS.TEMPO_SOM_FORA TEMPOSOMFORA, \r\n" +
                                                                            "                    OSS.VERIFICA_PERIODICO_DENTRO VERIFICAPERIODICODENTRO, OSS.COR_PERIODICO_DENTRO CORPERIODICODENTRO, OSS.MOSTRA_MSG_DENTRO MOSTRAMSGDENTRO, \r\n" +
                                                                            "                    OSS.TOCA_SOM_DENTRO TOCASOMDENTRO, OSS.SOM_DENTRO SOMDENTRO, OSS.TEMPO_SOM_DENTRO TEMPOSOMDENTRO, OSS.INICIA_SETOR INICIASETOR, \r\n" +
                                                                            "                    OSS.NOTIFICAR_STATUS NOTIFICASTATUS, OSS.MINERADO, OSS.NIVEL_STATUS NIVELSTATUS, CAST(TR.LATITUDE AS DOUBLE PRECISION) LATITUDE,\r\n" +
                                                                            "                    CAST(TR.LONGITUDE AS DOUBLE PRECISION) LONGITUDE, TR.DATAHORA\r\n" +
                                                                            "                FROM VEICULOS_APOIO V\r\n" +
                                                                            "                JOIN TABELAS_REPOSITORIO TR ON TR.CODIGO = V.CODIGO_TABELAS_REPOSITORIO and tr.codigoveiculo = v.codigoveiculo\r\n" +
                                                                            "                JOIN TABELAS_REPOSITORIO_CAMPOS TRC ON TRC.CODIGO_TABELAS_REPOSITORIO = TR.CODIGO\r\n" +
                                                                            "                JOIN MACROS_ARVORE MA ON MA.CODIGO = TRC.CODIGO_MACROS_VALORVALIDO\r\n" +
                                                                            "                JOIN OPERACOES_STATUS_SETORES OSS ON OSS.CODIGO = MA.STATUS\r\n" +
                                                                            "                WHERE TR.SESSAO LIKE '{1}'\r\n" +
                                                                            "                  AND TR.CODIGOVEICULO = {0}\r\n" +
                                                                            "                ORDER BY TR.DATAHORA DESC";

        /// <summary>
        /// Lists the sectors a user can see through group membership. The path runs from the user's
        /// groups ({0}) through SETORES_GRUPOS_SETORES to the sector-operation links. The left join
        /// to CONTESTACAO is limited to DATA_COLETA between {1} and {2}, inclusive. When no contest
        /// row matches, CONTESTACAO defaults to 5 and CONTESTACAOPACMANS to 1. There is no
        /// DISTINCT, so a sector reached through several groups, or with several contests in the
        /// range, appears once per combination.
        /// </summary>
        internal static readonly string QuerySetoresUsuarios = "SELECT OS.CODIGOSETOR,\r\n" +
                                                               "               CASE WHEN (C.CODIGO IS NOT NULL) THEN C.STATUS_CONTESTACAO ELSE 5 END CONTESTACAO,\r\n" +
                                                               "               CASE WHEN (C.CODIGO IS NOT NULL) THEN C.PACMAN ELSE 1 END CONTESTACAOPACMANS\r\n" +
                                                               "              FROM USUARIOS_GRUPOS_SETOR UGS\r\n" +
                                                               "              JOIN SETORES_GRUPOS_SETORES SGS ON UGS.CODIGOGRUPO = SGS.CODIGOGRUPO\r\n" +
                                                               "              JOIN OPERACOES_SETORES OS ON SGS.CODIGOSETOROPERACAO = OS.CODIGO\r\n" +
                                                               "              LEFT JOIN CONTESTACAO C ON OS.CODIGOSETOR = C.CODIGO_SETOR AND C.DATA_COLETA BETWEEN '{1}' AND '{2}'\r\n" +
                                                               "              WHERE UGS.CODIGOUSUARIO = {0}";

        /// <summary>
        /// Batch version of the active-row status query. It uses vehicle codes in the {0} IN list
        /// and session strings in the {1} IN list, matched against SR.CONTROLE. The session is
        /// returned as SESSAO, taken from SR.CONTROLE. There is no FIRST clause, so every match is
        /// returned, newest TR.DATAHORA first; the first row met for a given vehicle and session is
        /// therefore its latest. Both lists must be non-empty for the IN clauses to parse.
        /// </summary>
        internal static readonly string QueryUltimosApontamentosOld = "SELECT SR.CODIGOVEICULO, SR.CONTROLE SESSAO, OSS.CODIGO, OSS.CODIGOOPERACAO, OSS.DESCRICAO, OSS.FINALIZA_SETOR FINALIZASETOR, \r\n" +
                                                              "                    OSS.INICIA_COLETA INICIACOLETA, OSS.INOPERANTE, OSS.SOCORRO, OSS.COR, OSS.MOSTRA_MSG MOSTRAMSG, OSS.TOCA_SOM TOCASOM, \r\n" +
                                                              "                    OSS.SOM, OSS.TEMPO_SOM TEMPOSOM, OSS.VERIFICA_PERIODICO_FORA VERIFICAPERIODICOFORA, OSS.COR_PERIODICO_FORA CORPERIODICOFORA, \r\n" +
                                                              "                    OSS.MOSTRA_MSG_FORA MOSTRAMSGFORA, OSS.TOCA_SOM_FORA TOCASOMFORA, OSS.SOM_FORA SOMFORA, OSS.TEMPO_SOM_FORA TEMPOSOMFORA, \r\n" +
                                                              "                    OSS.VERIFICA_PERIODICO_DENTRO VERIFICAPERIODICODENTRO, OSS.COR_PERIODICO_DENTRO CORPERIODICODENTRO, OSS.MOSTRA_MSG_DENTRO MOSTRAMSGDENTRO, \r\n" +
                                                              "                    OSS.TOCA_SOM_DENTRO TOCASOMDENTRO, OSS.SOM_DENTRO SOMDENTRO, OSS.TEMPO_SOM_DENTRO TEMPOSOMDENTRO, OSS.INICIA_SETOR INICIASETOR, \r\n" +
                                                              "                    OSS.NOTIFICAR_STATUS NOTIFICASTATUS, OSS.MINERADO, OSS.NIVEL_STATUS NIVELSTATUS, CAST(TR.LATITUDE AS DOUBLE PRECISION) LATITUDE,\r\n" +
                                                              "                    CAST(TR.LONGITUDE AS DOUBLE PRECISION) LONGITUDE, TR.DATAHORA\r\n" +
                                                              "                FROM SETORES_ATIVOS SR\r\n" +
                                                              "                JOIN VEICULOS_APOIO V ON V.CODIGOVEICULO = SR.CODIGOVEICULO\r\n" +
                                                              "                JOIN OPERACOES_STATUS_SETORES OSS ON SR.CODIGOSTATUS = OSS.CODIGO\r\n" +
                                                              "                JOIN TABELAS_REPOSITORIO TR ON TR.CODIGO = V.CODIGO_TABELAS_REPOSITORIO\r\n" +
                                                              "                WHERE SR.CODIGOVEICULO IN ({0})\r\n" +
                                                              "                  AND SR.CONTROLE IN ({1})\r\n" +
                                                              "                ORDER BY TR.DATAHORA DESC";

        /// <summary>
        /// Batch version of the valid-value status query. Like QueryUltimosApontamentosOld, {0}
        /// holds the vehicle list and {1} the session list, even though {1} appears first in the
        /// WHERE clause. SESSAO is taken from TR.SESSAO rather than from an active-sector row, so
        /// vehicles with no SETORES_ATIVOS entry still return rows. Results are sorted newest first
        /// and not limited, and a single repository row yields one result per field that resolves
        /// to a status.
        /// </summary>
        internal static readonly string QueryUltimosApontamentos = "SELECT TR.CODIGOVEICULO, OSS.CODIGO, OSS.CODIGOOPERACAO, OSS.DESCRICAO, OSS.FINALIZA_SETOR FINALIZASETOR, \r\n" +
                                                              "                    OSS.INICIA_COLETA INICIACOLETA, OSS.INOPERANTE, OSS.SOCORRO, OSS.COR, OSS.MOSTRA_MSG MOSTRAMSG, OSS.TOCA_SOM TOCASOM, \r\n" +
                                                              "                    OSS.SOM, OSS.TEMPO_SOM TEMPOSOM, OSS.VERIFICA_PERIODICO_FORA VERIFICAPERIODICOFORA, OSS.COR_PERIODICO_FORA CORPERIODICOFORA, \r\n" +
                                                              "                    OSS.MOSTRA_MSG_FORA MOSTRAMSGFORA, OSS.TOCA_SOM_FORA TOCASOMFORA, OSS.SOM_FORA SOMFORA, OSS.TEMPO_SOM_FORA TEMPOSOMFORA, \r\n" +
                                                              "                    OSS.VERIFICA_PERIODICO_DENTRO VERIFICAPERIODICODENTRO, OSS.COR_PERIODICO_DENTRO CORPERIODICODENTRO, OSS.MOSTRA_MSG_DENTRO MOSTRAMSGDENTRO, \r\n" +
                                                              "                    OSS.TOCA_SOM_DENTRO TOCASOMDENTRO, OSS.SOM_DENTRO SOMDENTRO, OSS.TEMPO_SOM_DENTRO TEMPOSOMDENTRO, OSS.INICIA_SETOR INICIASETOR, \r\n" +
                                                              "                    OSS.NOTIFICAR_STATUS NOTIFICASTATUS, OSS.MINERADO, OSS.NIVEL_STATUS NIVELSTATUS, CAST(TR.LATITUDE AS DOUBLE PRECISION) LATITUDE,\r\n" +
                                                              "                    CAST(TR.LONGITUDE AS DOUBLE PRECISION) LONGITUDE, TR.DATAHORA, TR.SESSAO\r\n" +
                                                              "                FROM VEICULOS_APOIO V\r\n" +
                                                              "                JOIN TABELAS_REPOSITORIO TR ON TR.CODIGO = V.CODIGO_TABELAS_REPOSITORIO and tr.codigoveiculo = v.codigoveiculo\r\n" +
                                                              "                JOIN TABELAS_REPOSITORIO_CAMPOS TRC ON TRC.CODIGO_TABELAS_REPOSITORIO = TR.CODIGO\r\n" +
                                                              "                JOIN MACROS_ARVORE MA ON MA.CODIGO = TRC.CODIGO_MACROS_VALORVALIDO\r\n" +
                                                              "                JOIN OPERACOES_STATUS_SETORES OSS ON OSS.CODIGO = MA.STATUS\r\n" +
                                                              "                WHERE TR.SESSAO IN ({1})\r\n" +
                                                              "                  AND TR.CODIGOVEICULO IN ({0})\r\n" +
                                                              "                ORDER BY TR.DATAHORA DESC";

        /// <summary>
        /// Returns the dated schedule entries for the sector codes pasted unquoted into {0}. A
        /// sector can have several DATA rows, and a sector with none is simply absent from the
        /// result. The list must hold at least one code.
        /// </summary>
        internal static readonly string QueryAgendaSetoresData = "SELECT CODIGOSETOR, DATA FROM SETORES_DATA_AGENDA WHERE CODIGOSETOR IN ({0})";

        /// <summary>
        /// Returns the weekday flags from SETORES_ROTAS_AGENDA for the route codes in {0}, one row
        /// per schedule record. CODIGOROTA is returned so that rows can be grouped back by route.
        /// The list must be non-empty.
        /// </summary>
        internal static readonly string QueryAgendaRotas = "SELECT CODIGO, CODIGOROTA, SEGUNDA, TERCA, QUARTA, QUINTA, SEXTA, SABADO, DOMINGO \r\n" +
                                                           "              FROM SETORES_ROTAS_AGENDA\r\n" +
                                                           "              WHERE CODIGOROTA IN ({0})";

        /// <summary>
        /// Loads a single status row by code, with {0} as an unquoted number. The unqualified
        /// CODIGO in the WHERE clause resolves to OSS, the only table in scope. Its columns and
        /// aliases are the same as the status part of the latest-entry queries, without vehicle,
        /// position and time, so status fields are named the same everywhere. If the code does not
        /// exist, the result is empty.
        /// </summary>
        internal static readonly string QueryOperacoesStatusSetor = "SELECT OSS.CODIGO, OSS.CODIGOOPERACAO, OSS.DESCRICAO, OSS.FINALIZA_SETOR FINALIZASETOR, \r\n" +
                                                               "                    OSS.INICIA_COLETA INICIACOLETA, OSS.INOPERANTE, OSS.SOCORRO, OSS.COR, OSS.MOSTRA_MSG MOSTRAMSG, OSS.TOCA_SOM TOCASOM,\r\n" +
                                                               "                    OSS.SOM, OSS.TEMPO_SOM TEMPOSOM, OSS.VERIFICA_PERIODICO_FORA VERIFICAPERIODICOFORA, OSS.COR_PERIODICO_FORA CORPERIODICOFORA,\r\n" +
                                                               "                    OSS.MOSTRA_MSG_FORA MOSTRAMSGFORA, OSS.TOCA_SOM_FORA TOCASOMFORA, OSS.SOM_FORA SOMFORA, OSS.TEMPO_SOM_FORA TEMPOSOMFORA,\r\n" +
                                                               "                    OSS.VERIFICA_PERIODICO_DENTRO VERIFICAPERIODICODENTRO, OSS.COR_PERIODICO_DENTRO CORPERIODICODENTRO, OSS.MOSTRA_MSG_DENTRO MOSTRAMSGDENTRO,\r\n" +
                                                               "                    OSS.TOCA_SOM_DENTRO TOCASOMDENTRO, OSS.SOM_DENTRO SOMDENTRO, OSS.TEMPO_SOM_DENTRO TEMPOSOMDENTRO, OSS.INICIA_SETOR INICIASETOR,\r\n" +
                                                               "                    OSS.NOTIFICAR_STATUS NOTIFICASTATUS, OSS.MINERADO, OSS.NIVEL_STATUS NIVELSTATUS\r\n" +
                                                               "                FROM OPERACOES_STATUS_SETORES OSS \r\n" +
                                                               "                WHERE CODIGO = {0}";

        /// <summary>
        /// Planned sectors for user {1} on date {0}. A group counts only if its
        /// SETORES_GRUPOS_SETORES_HIST row was activated on or before {0}, was removed on or after
        /// {0} or never, and has EXIBE_SETORES = 'T'. {2} is pasted unquoted into the agenda join,
        /// so it must be empty or begin with AND. {3} replaces SETOR when a realized row exists and
        /// its CODIGOSETOR is 0. {4} to {7} are the SITUACAO labels, in the same order of checks as
        /// QueryCacheSetores. {8} is the excluded PROCESSADO value. A sector is kept only if it has
        /// an agenda row or a realized row. ATIVIDADECOR here is plain OSS.COR.
        /// </summary>
        internal static readonly string QuerySetoresPlanejados = "SELECT DISTINCT OS.CODIGOAGENDA CODIGOAGENDA, OS.CODIGO CODIGOSETOROPERACAO, S.CODIGO CODIGOSETOR,\r\n" +
                                                                 "                    CASE WHEN (V.CODIGO IS NOT NULL) THEN V.CODIGO END CODIGOVEICULO,\r\n" +
                                                                 "                    CASE WHEN (V.CODIGO IS NOT NULL) THEN V.CODIGOTIPO END CODIGOTIPOVEICULO,\r\n" +
                                                                 "                    CASE WHEN (OSS.CODIGO IS NOT NULL) THEN OSS.CODIGO END CODIGOATIVIDADE,\r\n" +
                                                                 "                    O.CODIGO CODIGOOPERACAO, PV.DESCRICAO AGENDA,\r\n" +
                                                                 "                    CASE WHEN (OSS.CODIGO IS NOT NULL) THEN OSS.DESCRICAO END ATIVIDADE,\r\n" +
                                                                 "                    CASE WHEN (OSS.CODIGO IS NOT NULL) THEN OSS.COR END ATIVIDADECOR,\r\n" +
                                                                 "                    CASE WHEN (OSS.CODIGO IS NOT NULL) THEN CASE WHEN (OSS.NIVEL_STATUS IS NOT NULL) THEN OSS.NIVEL_STATUS ELSE 0 END ELSE 0 END NIVELSTATUS,\r\n" +
                                                                 "                    CASE WHEN (SA.CONTROLE IS NULL) THEN SR.CONTROLE ELSE SA.CONTROLE END CONTROLE,\r\n" +
                                                                 "                    SR.DATAHORA_INICIO DATAINICIOATIVIDADE, SR.DATA_EXECUCAO DATAEXECUCAO, MS.DESCRICAO MACROSETOR, O.DESCRICAO OPERACAO, V.PLACA PLACA,\r\n" +
                                                                 "                    CASE WHEN ((SR.CODIGO IS NOT NULL) AND (0 = SR.CODIGOSETOR)) THEN '{3}' ELSE S.DESCRICAO END SETOR,\r\n" +
                                                                 "                    V.IDENTIFICADOR VEICULO,\r\n" +
                                                                 "                    CASE WHEN (SR.STATUS_ABERTURA IS NULL) THEN 0 ELSE SR.STATUS_ABERTURA END STATUSABERTURA,\r\n" +
                                                                 "                    CASE WHEN ((CASE WHEN (SR.STATUS_ABERTURA IS NULL) THEN 0 ELSE SR.STATUS_ABERTURA END) = 1) \r\n" +
                                                                 "                        THEN '{4}'\r\n" +
                                                                 "                        WHEN (SA.CONTROLE IS NOT NULL) THEN '{5}'\r\n" +
                                                                 "                        WHEN (SR.CONTROLE IS NOT NULL) THEN '{6}'\r\n" +
                                                                 "                        ELSE '{7}'\r\n" +
                                                                 "                    END SITUACAO,\r\n" +
                                                                 "                    RP.UF || '->' || RP.CIDADE || '->' || RP.ENDERECO LOGRADOURO, P.DESCRICAO TURNO,\r\n" +
                                                                 "                    CASE WHEN (RP.CODIGO IS NOT NULL) THEN RP.DATAHORA END ULTIMOPERIODICO,\r\n" +
                                                                 "                    CASE WHEN (RP.CODIGO IS NOT NULL) THEN RP.VELOCIDADE END VELOCIDADE,\r\n" +
                                                                 "                    CASE WHEN (RP.CODIGO IS NOT NULL) THEN RP.LATITUDE ELSE 0 END LATITUDE,\r\n" +
                                                                 "                    CASE WHEN (RP.CODIGO IS NOT NULL) THEN RP.LONGITUDE ELSE 0 END LONGITUDE,\r\n" +
                                                                 "                    D.STATUS_IGNICAO IGNICAO, D.CONECTADO, U.CODIGOEMPRESA, SGS.CODIGOGRUPO CODIGOGRUPOSETOR, SR.INCONFORMIDADE_TRENA INCONFORMIDADETRENA\r\n" +
                                                                 "             FROM SETORES_GRUPOS_SETORES_HIST SGSH\r\n" +
                                                                 "             INNER JOIN SETORES_GRUPOS_SETORES SGS ON SGSH.CODIGOGRUPO = SGS.CODIGOGRUPO\r\n" +
                                                                 "             INNER JOIN USUARIOS_GRUPOS_SETOR UGS ON SGSH.CODIGOGRUPO = UGS.CODIGOGRUPO\r\n" +
                                                                 "             INNER JOIN USUARIOS U ON UGS.CODIGOUSUARIO = U.CODIGO\r\n" +
                                                                 "             INNER JOIN OPERACOES_SETORES OS ON SGSH.CODIGOSETOROPERACAO = OS.CODIGO\r\n" +
                                                                 "             INNER JOIN SETORES AS S ON OS.CODIGOSETOR = S.CODIGO AND S.APAGADO = 'F'\r\n" +
                                                                 "             INNER JOIN MACROSETORES AS MS ON S.CODIGOMACROSETOR = MS.CODIGO AND MS.CODIGOEMPRESA = U.CODIGOEMPRESA\r\n" +
                                                                 "             INNER JOIN OPERACOES AS O ON OS.CODIGOOPERACAO = O.CODIGO AND O.APAGADO = 'F'\r\n" +
                                                                 "             INNER JOIN PERIODOS_VISITA PV ON OS.CODIGOAGENDA = PV.CODIGO AND PV.APAGADO = 'F'\r\n" +
                                                                 "             LEFT JOIN PERIODOS_VISITA_AGENDA PVA ON PV.CODIGO = PVA.CODIGOPERIODOVISITA AND PVA.APAGADO = 'F' {2}\r\n" +
                                                                 "             LEFT JOIN PERIODOS P ON PVA.CODIGOPERIODO = P.CODIGO\r\n" +
                                                                 "             LEFT JOIN SETORES_REALIZADOS SR ON S.CODIGO = SR.CODIGOSETOR AND SR.PROCESSADO <> '{8}' AND SR.DATA_EXECUCAO = '{0}'\r\n" +
                                                                 "             LEFT JOIN SETORES_ATIVOS SA ON S.CODIGO = SA.CODIGOSETOR AND SR.CODIGO = SA.CODIGOSETOR_REALIZADO AND SA.DATA_EXECUCAO = '{0}'\r\n" +
                                                                 "             LEFT JOIN VEICULOS V ON SR.CODIGOVEICULO = V.CODIGO\r\n" +
                                                                 "             LEFT JOIN OPERACOES_STATUS_SETORES OSS ON SA.CODIGOSTATUS = OSS.CODIGO\r\n" +
                                                                 "             LEFT JOIN VEICULOS_DISPOSITIVOS VD ON SR.CODIGOVEICULO = VD.CODIGOVEICULO AND VD.REMOVIDO = 'F' AND VD.CODIGOAVLS = 0\r\n" +
                                                                 "             LEFT JOIN DISPOSITIVOS D ON VD.CODIGODISPOSITIVO = D.CODIGO AND D.APAGADO = 'F'\r\n" +
                                                                 "             LEFT JOIN VEICULOSDISPOSITIVOS_PERIODICO VDP ON VD.CODIGO = VDP.CODIGOVEICULODISPOSITIVO\r\n" +
                                                                 "             LEFT JOIN RASTREAMENTO_PERIODICO RP ON VDP.CODIGOULTIMOPERIODICO = RP.CODIGO\r\n" +
                                                                 "             WHERE U.CODIGO = {1} AND MS.CODIGOEMPRESA = U.CODIGOEMPRESA AND PV.CODIGOOPERACOES = O.CODIGO\r\n" +
                                                                 "                   AND PV.APAGADO = 'F' AND (PVA.CODIGO IS NOT NULL OR SR.CODIGO IS NOT NULL)\r\n" +
                                                                 "                   AND SGSH.DATAHORA_ATIVACAO <= '{0}'\r\n" +
                                                                 "                   AND (SGSH.DATAHORA_REMOCAO >= '{0}' OR SGSH.DATAHORA_REMOCAO IS NULL)\r\n" +
                                                                 "                   AND SGSH.EXIBE_SETORES = 'T'";

        /// <summary>
        /// Contest grid for user {3}, with realized and active rows for date {0} and contests whose
        /// DATA_COLETA falls between {1} and {2}. {4} is pasted straight into the WHERE clause, so
        /// it must be empty or start with AND. SITUACAO is numeric: 1 if an active row exists, 2 if
        /// only a realized row exists, and 3 otherwise. STATUS_ABERTURA is not checked. The inner
        /// join to PERIODOS_VISITA_AGENDA drops sectors with no agenda row, and realized rows with
        /// PROCESSADO 'D' are excluded by a fixed literal here. With no contest, CONTESTACAO is 5,
        /// CONTESTACAOPACMANS is 1 and RESPONSAVEL is ''.
        /// </summary>
        internal static readonly string ConsultaGridContestacao = "SELECT DISTINCT S.CODIGO CODIGOSETOR, O.CODIGO CODIGOOPERACAO, PV.DESCRICAO AGENDA, MS.DESCRICAO MACROSETOR, S.DESCRICAO SETOR, O.DESCRICAO OPERACAO,\r\n" +
                                                                  "                              CASE WHEN (V.CODIGO IS NOT NULL) THEN V.IDENTIFICADOR ELSE '' END VEICULO,\r\n" +
                                                                  "                              CASE WHEN (V.CODIGO IS NOT NULL) THEN V.CODIGO ELSE 0 END CODIGOVEICULO,\r\n" +
                                                                  "                              CASE WHEN (SR.CONTROLE IS NULL) THEN SA.CONTROLE ELSE SR.CONTROLE END CONTROLE,\r\n" +
                                                                  "                              CASE WHEN (C.CODIGO IS NOT NULL) THEN C.STATUS_CONTESTACAO ELSE 5 END CONTESTACAO,\r\n" +
                                                                  "                              CASE WHEN (UC.CODIGO IS NOT NULL) THEN UC.NOME ELSE '' END RESPONSAVEL,\r\n" +
                                                                  "                              CASE WHEN (C.CODIGO IS NOT NULL) THEN C.PACMAN ELSE 1 END CONTESTACAOPACMANS, \r\n" +
                                                                  "                              CASE WHEN (SA.CONTROLE IS NOT NULL) THEN 1 WHEN (SR.CONTROLE IS NOT NULL) THEN 2 ELSE 3 END SITUACAO,\r\n" +
                                                                  "                              SR.INCONFORMIDADE, SGS.CODIGOGRUPO CODIGOGRUPOSETOR, U.CODIGOEMPRESA\r\n" +
                                                                  "              FROM USUARIOS_GRUPOS_SETOR UGS\r\n" +
                                                                  "              JOIN USUARIOS U ON UGS.CODIGOUSUARIO = U.CODIGO\r\n" +
                                                                  "              JOIN SETORES_GRUPOS_SETORES SGS ON UGS.CODIGOGRUPO = SGS.CODIGOGRUPO\r\n" +
                                                                  "              JOIN OPERACOES_SETORES OS ON SGS.CODIGOSETOROPERACAO = OS.CODIGO\r\n" +
                                                                  "              JOIN SETORES S ON OS.CODIGOSETOR = S.CODIGO\r\n" +
                                                                  "              JOIN MACROSETORES MS ON S.CODIGOMACROSETOR = MS.CODIGO AND U.CODIGOEMPRESA = MS.CODIGOEMPRESA\r\n" +
                                                                  "              JOIN OPERACOES O ON OS.CODIGOOPERACAO = O.CODIGO\r\n" +
                                                                  "              JOIN PERIODOS_VISITA PV ON OS.CODIGOAGENDA = PV.CODIGO\r\n" +
                                                                  "              JOIN PERIODOS_VISITA_AGENDA PVA ON PV.CODIGO = PVA.CODIGOPERIODOVISITA\r\n" +
                                                                  "              LEFT JOIN SETORES_REALIZADOS SR ON SR.DATA_EXECUCAO = '{0}' AND SR.CODIGOSETOR = S.CODIGO AND SR.PROCESSADO <> 'D'\r\n" +
                                                                  "              LEFT JOIN SETORES_ATIVOS SA ON SA.DATA_EXECUCAO = '{0}' AND S.CODIGO = SA.CODIGOSETOR AND SA.CODIGOSETOR_REALIZADO = SR.CODIGO\r\n" +
                                                                  "              LEFT JOIN VEICULOS V ON SR.CODIGOVEICULO = V.CODIGO\r\n" +
                                                                  "              LEFT JOIN CONTESTACAO C ON C.CODIGO_SETOR = S.CODIGO AND C.DATA_COLETA BETWEEN '{1}' AND '{2}'\r\n" +
                                                                  "              LEFT JOIN USUARIOS UC ON C.CODIGO_USUARIO = UC.CODIGO\r\n" +
                                                                  "              WHERE S.APAGADO = 'F'\r\n" +
                                                                  "                AND O.APAGADO = 'F'\r\n" +
                                                                  "                AND PV.APAGADO = 'F'\r\n" +
                                                                  "                AND PVA.APAGADO = 'F'\r\n" +
                                                                  "                {4}\r\n" +
                                                                  "                AND U.CODIGO = {3}";
    }
}
