/*
 * Reads planned routes, affected sectors and alarms for sectors through two access paths: LINQ
 * queries over `_servicoBD` and raw SQL text run through `_repositoryDapper`. `CarregarAlarmes`
 * first derives a time window from the sector's executions and their repository records. It then
 * asks `CarregarCodigosAlarmes` for one page of alarm codes in that window and passes those codes
 * to `CarregarListaAlarmes` for the full details. The other methods are independent single lookups
 * that filter, sort or reshape entity graphs before returning them.
 */
using Contexto.Setores.DB;
using Contexto.Setores.Entidades;
using Contexto.Setores.Tipos;
using Dominio.Setores.Contratos.Dados;
using Dominio.Setores.Especificacao;
using Dominio.Setores.ObjetoValor;
using Dominio.Setores.Query;
using InfraEstrutura.Dapper;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.Dominio.Contexto;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Linq;

namespace Dominio.Setores.Servicos.Dados
{
    internal partial class SetoresConsultaServicoDadosBD : ISetoresConsultaServicoDados, IDisposable
    {
        public IEnumerable<AlarmeSetor> CarregarAlarmes(int codigoSetor, DateTime dataExecucao, List<int> codigoVeiculos, List<string> status, int take, int skip)
        {
            // Only the date part is compared, so an execution time of 14:30 still matches the
            // stored execution date.
            var dt = dataExecucao.Date;

            var setorPersistencia = _servicoBD.CarregarTodos<SetorRealizado>().AsQueryable();
            var tabelaRepositorio = _servicoBD.CarregarTodos<TabelaRepositorio>().AsQueryable();

            // Executions carrying this flag description are excluded here, and also in the
            // reprocessing check below.
            var processadoFlagSetorRealizado = Contexto.Setores.Tipos.ProcessadoFlagSetorRealizado.ProcessadoSetores.GetEnumDescription();

            // Obtendo as datas mínima e máxima dos registros que correspondem aos critérios
            var queryResult = (from sr in setorPersistencia
                               join tp in tabelaRepositorio on sr.Controle equals tp.Sessao
                               where sr.CodigoVeiculo == tp.CodigoVeiculo &&
                                     codigoVeiculos.Contains(sr.CodigoVeiculo.Value) &&
                                     sr.DataExecucao == dt &&
                                     sr.CodigoSetor == codigoSetor &&
                                     sr.Processado != processadoFlagSetorRealizado
                               select tp.DataHora).ToList();

            // Verificando e obtendo o mínimo e máximo de datas, garantindo que os valores são não nulos
            if (!queryResult.Any(x => x.HasValue))
                return Enumerable.Empty<AlarmeSetor>();

            // Nulls are filtered again because the guard above only proves that at least one value
            // exists. For [null, 08:00, 17:00] the window becomes 08:00 to 17:00.
            var dtMin = queryResult.Where(x => x.HasValue).Min(x => x.Value);
            var dtMax = queryResult.Where(x => x.HasValue).Max(x => x.Value);

            // Eliminar códigos de veículos duplicados
            codigoVeiculos = codigoVeiculos.Distinct().ToList();

            // Carregar os códigos de alarmes usando as dates obtidas como limite
            var codigos = CarregarCodigosAlarmes(codigoVeiculos, dtMin, dtMax, status, take, skip, codigoSetor, dataExecucao);

            // Carregar a lista completa dos alarmes detalhados
            return CarregarListaAlarmes(codigoVeiculos, codigos?.ToList(), status);
        }



        /// <summary>
        /// The SQL unions two sets. The first holds alarms whose event type is flagged for sector
        /// notification, fall inside the window and have no compliance record. The second holds
        /// alarms tied to a compliance record of this sector on the execution date. Both sets are
        /// filtered by status and vehicle. UNION drops repeated (code, time) rows, and ordering by
        /// alarm time descending makes FIRST/SKIP page from the newest. For example, take 20 and
        /// skip 40 returns the third page of 20.
        /// </summary>
        public IEnumerable<int> CarregarCodigosAlarmes(IEnumerable<int> codigoVeiculos, DateTime dtMin, DateTime dtMax, List<string> status, int take, int skip, int codigoSetor, DateTime dataExecucao)
        {
            // Each status is wrapped in single quotes with inner quotes doubled, so O'K becomes
            // 'O''K' inside the IN list.
            status = status.Distinct().Select(s => string.Format("{0}{1}{0}", "'", s?.Replace("'", "''"))).ToList();
            codigoVeiculos = codigoVeiculos.Distinct();

            var query = $@"SELECT FIRST {take} SKIP {skip} CODIGO
                            FROM (SELECT VA.CODIGO
                                       , VA.DATAHORA_ALARME
                                    FROM ALARMES_EVENTOS AE
                                    JOIN VEICULOS_ALARMES VA ON AE.CODIGO = VA.CODIGOALARMEEVENTO
                                    WHERE AE.NOTIFICAR_RAST_SETORES = 'T'
                                      AND VA.DATAHORA_ALARME >= '{dtMin.ToString("yyyy-MM-dd HH:mm:ss")}'
                                      AND VA.DATAHORA_ALARME <= '{dtMax.ToString("yyyy-MM-dd HH:mm:ss")}'
                                      AND VA.CODIGOSETORCUMPRIMENTO IS NULL
                                      AND VA.STATUS IN ({string.Join(",", status)})
                                      AND VA.CODIGOVEICULO IN ({string.Join(",", codigoVeiculos)})
                                  UNION
                                  SELECT VA.CODIGO
                                       , VA.DATAHORA_ALARME
                                    FROM ALARMES_EVENTOS AE
                                    JOIN VEICULOS_ALARMES VA ON AE.CODIGO = VA.CODIGOALARMEEVENTO
                                    JOIN SETORES_CUMPRIMENTO SC ON VA.CODIGOSETORCUMPRIMENTO = SC.CODIGO
                                    WHERE VA.STATUS IN ({string.Join(",", status)})
                                      AND VA.CODIGOVEICULO IN ({string.Join(",", codigoVeiculos)})
                                      AND SC.CODIGOSETOR = {codigoSetor}
                                      AND SC.DATA_CUMPRIMENTO = '{dataExecucao.ToString("yyyy-MM-dd")}')
                            ORDER BY DATAHORA_ALARME DESC  ";

            return _repositoryDapper.GetList<int>(query);
        }

        /// <summary>
        /// Maps every tuple in the group to one appointment. A missing appointment date becomes the
        /// current time at the moment of the call.
        /// </summary>
        private static VeiculoViagem GetViagem(IGrouping<int, Tuple<int, VeiculoApontamento>> y)
        {
            return new VeiculoViagem()
            {
                Apontamentos = y.Select(z => new VeiculoViagemApontamento()
                {
                    Codigo = z.Item2.CarregarCodigosApontamento,
                    Data = z.Item2.DataApontamento ?? DateTime.Now,
                    Tipo = z.Item2.Posicaovetor
                }).ToList()
            };
        }

        /// <summary>
        /// Finds sectors whose realized executions for the same vehicle span the start time of any
        /// reprocessed collection, ignoring executions carrying the processed flag.
        /// </summary>
        public IEnumerable<Setor> CarregarSetoresAfetadosPeloReprocessamento(ValidacaoVeiculosColetaReprocessamento validacaoVeiculosColetas)
        {
            var setoresRealizados = _servicoBD.CarregarTodos<SetorRealizado>().AsQueryable();
            var setorsRealizadosAfetados = Enumerable.Empty<SetorRealizado>();
            var processadoFlagSetorRealizado = Contexto.Setores.Tipos.ProcessadoFlagSetorRealizado.ProcessadoSetores.GetEnumDescription();

            // Each union is deferred, so the per-vehicle queries only run when the codes below are
            // materialized.
            validacaoVeiculosColetas.VeiculosColetas.ForEach(x =>
            {
                setorsRealizadosAfetados = setorsRealizadosAfetados.Union(setoresRealizados.Where(setorRealizado =>
                        setorRealizado.DataHoraInicio <= x.DataHoraInicio
                     && setorRealizado.DataHoraFim >= x.DataHoraInicio
                     && setorRealizado.Processado != processadoFlagSetorRealizado
                     && setorRealizado.CodigoVeiculo == x.CodigoVeiculo));
            });

            // Executions without a sector code are dropped before the sectors are loaded.
            var codigosSetores = setorsRealizadosAfetados.Where(x => x.CodigoSetor.HasValue).Select(x => x.CodigoSetor.Value).ToList();

            return _servicoBD.CarregarPorEspecificacoes(SetoresEspecificacao.CarregarSetores(codigosSetores)).Distinct().ToList();
        }

        public SetoresDescumpridosAlarmes CarregarSetoresDescumpridosAlarmes(int codigoSetor, DateTime data)
        {
            // Returns null when the specification matches nothing.
            return _servicoBD.CarregarPorEspecificacoes(SetoresEspecificacao.CarregarSetoresDescumpridosAlarmes(codigoSetor, data)).FirstOrDefault();
        }

        public IEnumerable<MotoristaTabelaRepositorio> CarregarMotoristaSetorRealizado(string controle, int? codigoVeiculo)
        {
            // A vehicle code with no value formats as an empty string. The control value has its
            // single quotes doubled before it is inserted into the query template.
            var query = string.Format(Query.Query.QueryMotoristasSetor, codigoVeiculo.ToString(), controle?.Replace("'", "''"));

            return _repositoryDapper.GetList<MotoristaTabelaRepositorio>(query);
        }

        public IEnumerable<SetorRota> CarregarRotasPlanejadas(int codigoSetor, DateTime data)
        {
            var spec = SetoresEspecificacao.CarregarSetorRotaPorCodigo(codigoSetor);

            // Route segments and their points are loaded along with each route, so the sorting
            // below works on data already in memory.
            var setores = _servicoBD
                .CarregarPorEspecificacoes
                (spec,
                 new System.Linq.Expressions.Expression<Func<Contexto.Setores.Entidades.SetorRota, object>>[]
                 {
                    x => x.SetorRotaTrecho.Select(y => y.SetorRotaTrechoPonto)
                 })
                .ToList();


            // If data is at midnight, this gives 23:59 of the same day, the last minute
            // considered.
            var dataFim = data.AddDays(1).AddMinutes(-1);

            // Because && binds tighter than ||, a route is kept when it is active and not deleted.
            // It is also kept when it was last activated by the end of the day and was last
            // deactivated on or after the day's start, meaning it was active at some point that
            // day.
            var setorRotas = setores.Where(x => x.Ativo.Equals("T") && x.Apagado.Equals("F")
                 || ((x.DataHoraUltAtivacao == null || x.DataHoraUltAtivacao <= dataFim)
                 && (x.DataHoraUltDesativacao != null && x.DataHoraUltDesativacao >= data))).ToList();

            setorRotas.AsParallel().ForAll(x =>
            {
                // Segments are replaced by a list sorted by sequence, and the same is done for
                // points below.
                x.SetorRotaTrecho = x.SetorRotaTrecho.OrderBy(c => c.Sequencia).ToList();

                x.SetorRotaTrecho.AsParallel().ForAll(item =>
                {
                    item.SetorRotaTrechoPonto = item.SetorRotaTrechoPonto.OrderBy(c => c.Sequencia).ToList();
                    // Clearing the back-references to parent route and parent segment leaves a
                    // one-way tree from route to segments to points.
                    item.SetorRota = null;
                    item.SetorRotaTrechoPonto.ToList().ForEach(z => z.SetorRotaTrecho = null);
                });
            });

            return setorRotas;
        }
    }
}
