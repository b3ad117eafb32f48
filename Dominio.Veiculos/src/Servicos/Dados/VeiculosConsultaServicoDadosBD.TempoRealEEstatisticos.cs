/*
 * Reads the current operating and telemetry state of vehicles from the database through the shared
 * Dapper repository. It returns active timetable rows with their latest terminal event, driver,
 * collector and operation. It also returns today's latest driver badge per vehicle, resolved to a
 * name through the common service, along with a vehicle's newest odometer value and device
 * ignition and connection status. One method deletes driver session statistics. Each method builds
 * its SQL text and runs it at once, with no state kept between calls beyond the injected
 * repository and service.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Contexto.Veiculos;
using Contexto.Veiculos.Entidades;
using Dominio.Comum;
using Dominio.Comum.Contratos.Dados;
using Dominio.Comum.ObjetoValor;
using Dominio.Geral.Contratos.Servicos;
using Dominio.Geral.ObjetoValor;
using Dominio.Operacao.ObjetoValor;
using Dominio.Veiculos.Contratos.Dados;
using Dominio.Veiculos.Helpers;
using Dominio.Veiculos.ObjetoValor;
using InfraEstrutura;
using InfraEstrutura.Dapper;
using MotoristaTabVert = Dominio.Comum.ObjetoValor.MotoristaTabVert;

namespace Dominio.Veiculos.Servicos.Dados
{
    public partial class VeiculosConsultaServicoDadosBD : IVeiculosConsultaServicoDados, IDisposable
    {
        public IEnumerable<LinhaTabelaAtualInfo> CarregarLinhasOperacoesTempoRealSinoticoVeiculos()
        {
            // For each timetable, the correlated subquery picks the terminal record that has a
            // realized arrival or departure and the latest scheduled arrival. The final filter on
            // LTT.CODIGO_LINHA drops timetables with no such record. The line comes from the
            // timetable, falling back to that terminal record's line. Drivers and collectors are
            // joined only when their scheduled shift spans that record's scheduled
            // arrival-to-departure window. Several vehicles or shifts per timetable yield several
            // rows.
            var query =
                @"SELECT LTV.IDENTIFICADOR_VEICULO AS IDENTIFICADORVEICULO
                                  , LTT.CODIGO_LINHA AS CODIGOLINHA
                                  , LT.CODIGO AS CODIGOLINHATABELA
                                  , L.IDENTIFICADOR AS IDENTIFICADORLINHA
                                  , L.DESCRICAO AS DESCRICAOLINHA
                                  , LTV.CODIGO_VEICULO AS CODIGOVEICULO
                                  , O.CODIGO AS CODIGOOPERACAO
                                  , O.DESCRICAO AS DESCRICAOOPERACAO
                                  , LM.IDENTIFICADOR_MOTORISTA AS MATRICULAMOTORISTA
                                  , LM.DESCRICAO_MOTORISTA AS MOTORISTA
                                  , LC.IDENTIFICADOR_COBRADOR AS MATRICULACOBRADOR
                                  , LC.DESCRICAO_COBRADOR AS COBRADOR
                               FROM LINHAS_TABELAS LT
                               LEFT JOIN LINHAS_TERMINAIS LTT ON LTT.CODIGO = (SELECT FIRST 1 CODIGO
                                                                                 FROM LINHAS_TERMINAIS
                                                                                 WHERE (HORA_REALIZADA_CHEGADA IS NOT NULL
                                                                                   OR HORA_REALIZADA_SAIDA IS NOT NULL)
                                                                                   AND CODIGO_LINHA IS NOT NULL
                                                                                   AND CODIGO_LINHAS_TABELAS = LT.CODIGO
                                                                                 ORDER BY HORA_PREVISTA_CHEGADA DESC)
                               LEFT JOIN LINHAS L ON L.CODIGO = COALESCE(LT.CODIGO_LINHA, LTT.CODIGO_LINHA)
                               LEFT JOIN LINHAS_TABELAS_VEICULOS LTV ON LTV.CODIGO_LINHA_TABELA = LT.CODIGO
                               LEFT JOIN LINHAS_MOTORISTA LM ON LM.CODIGO_LINHAS_TABELAS = LT.CODIGO 
                                    AND LM.ENTRADA_PREVISTA <= LTT.HORA_PREVISTA_CHEGADA 
                                    AND LM.SAIDA_PREVISTA >= LTT.HORA_PREVISTA_SAIDA
                               LEFT JOIN LINHAS_COBRADORES LC ON LC.CODIGO_LINHAS_TABELAS = LT.CODIGO 
                                    AND LC.ENTRADA_PREVISTA <= LTT.HORA_PREVISTA_CHEGADA 
                                    AND LC.SAIDA_PREVISTA >= LTT.HORA_PREVISTA_SAIDA
                               INNER JOIN EMPRESAS E ON E.CODIGO = LT.CODIGO_EMPRESA
                               LEFT JOIN OPERACOES O ON O.CODIGO = LTT.CODIGO_OPERACAO
                               WHERE LT.DATA_HORA_ATIVACAO IS NOT NULL
                                 AND LT.DATA_HORA_FIM_REALIZADO IS NULL
                                 AND LT.CANCELADO = 'F'
                                 AND LTT.CODIGO_LINHA IS NOT NULL";

            // ToList runs the query here, so callers get a materialized list rather than a pending
            // query.
            return _repositoryDapper.GetList<LinhaTabelaAtualInfo>(query).ToList();
        }

        #region Informações Estatísticas

        public void ApagarSessoesMotoristasEventos(string codigos)
        {
            // Each comma-separated entry is trimmed, blank entries are dropped, and the rest are
            // parsed as long and reprinted, so only digits reach the SQL. For example, " 5, ,12"
            // becomes "5,12". A non-numeric or out-of-range entry throws from long.Parse before
            // any delete runs.
            var codigosValidados = string.Join(",", (codigos ?? string.Empty).Split(',')
                .Select(c => c.Trim()).Where(c => c.Length > 0).Select(c => long.Parse(c).ToString()));
            // The WHERE clause is omitted only when codigos is exactly the empty string, and in
            // that case the delete removes every row of the table.
            var condCodigoEstatisticosAvlSecao = (codigos == string.Empty) ? string.Empty : "WHERE CODIGO in (" + codigosValidados + ")";
            var queryDelete = "DELETE FROM ESTATISTICOS_AVLS_SESSOES_MOTOR " + condCodigoEstatisticosAvlSecao;
            _repositoryDapper.Execute(queryDelete);
        }

        public IEnumerable<EstatisticosAvlsSessoes> CarregarMotoristasVeiculosTempoReal()
        {
            // Rows are limited to today, from midnight up to now, with a non-empty driver badge,
            // newest first.
            var query = @"SELECT EA.CODIGO AS CODIGO
                                          , EA.CODIGOVEICULO AS CODIGOVEICULO
                                          , EA.MOTORISTA AS MOTORISTA
                                          , EA.DATAHORA AS DATAHORAINSERCAO
                                          , V.CODIGOEMPRESA AS CODIGOEMPRESA
                                       FROM ESTATISTICOS_AVLS EA
                                       INNER JOIN VEICULOS V ON EA.CODIGOVEICULO = V.CODIGO
                                       WHERE EA.MOTORISTA <> ''
                                         AND EA.DATAHORA BETWEEN CURRENT_DATE AND CURRENT_TIMESTAMP
                                       ORDER BY DATAHORA DESC";

            // The in-memory sort puts the newest reading first, and DistinctBy keeps the first row
            // per vehicle. For example, readings at 08:00 and 09:30 for one vehicle leave only the
            // 09:30 row.
            var estatisticosAvls = _repositoryDapper.GetList<EstatisticosAvlsSessoes>(query).ToList()
                .OrderByDescending(x => x.DataHoraInsercao).DistinctBy(x => x.CodigoVeiculo).ToList();
            estatisticosAvls.ForEach(delegate(EstatisticosAvlsSessoes mot)
            {
                if (!string.IsNullOrEmpty(mot.Motorista))
                {
                    // This makes one service lookup per remaining vehicle, keyed by company and
                    // badge. When the lookup returns null, NomeMotorista is left unset. Otherwise
                    // it reads "registration - name".
                    MotoristaTabVert motorista = _servicoComum.CarregarMotoristaPorCracha(mot.CodigoEmpresa, mot.Motorista);
                    if (motorista != null) mot.NomeMotorista = motorista.Matricula + " - " + motorista.Nome;
                }
            });

            return estatisticosAvls;
        }

        public string BuscarHodometroVeiculo(int codigoVeiculo)
        {
            // Because codigoVeiculo is an int, it can be formatted into the SQL directly. The
            // newest history row by DATAHORA supplies the odometer.
            var query = string.Format(
                    @"SELECT FIRST 1 HODOMETRO FROM RASTREAMENTO_HISTORICO rh WHERE rh.CODIGOVEICULO = {0} ORDER BY DATAHORA desc"
                    , codigoVeiculo);

            return _repositoryDapper.GetOne<string>(query);
        }
        #endregion

        public IEnumerable<StatusAtualizacao> CarregarStatusVeiculos()
        {
            #region QUERY
            // Only devices of type 1 are listed, on vehicles that are neither removed nor deleted.
            // The aliases match the StatusAtualizacao property names so the columns map onto them.
            var query =
                @"SELECT LV.CODIGOVEICULO, LV.CODIGODISPOSITIVO CODIGOAVL, LV.NUMERO_SERIE NUMEROSERIE, LV.STATUS_IGNICAO STATUSIGNICAO, LV.CONECTADO
                        FROM LISTAGEMVEICULOS LV
                        WHERE LV.CODIGOTIPODISPOSITIVO = 1 AND LV.REMOVIDO = 'F' AND LV.VEICULO_APAGADO = 'F'";

            #endregion

            return _repositoryDapper.GetList<StatusAtualizacao>(query);
        }
    }
}
