/*
 * Returns one page of alarm codes for a single vehicle, each mapped to an alert flag, ordered by
 * alarm time ascending. The method filters VeiculoAlarme rows by operation codes, event
 * identifiers and status, and applies an inclusive date limit when both the date and the direction
 * are given. When the status list contains "P", AlarmeEvento is joined in to supply the flag, and
 * flagged alarms sort first. Otherwise the rows that are not reversed are fetched up to a
 * configured cap, then filtered, ordered and paged in memory with the flag fixed at "F".
 */
using Contexto.VeiculosGenerico.Consultas;
using Contexto.VeiculosGenerico.Entidades;
using Dominio.Comum.Excecoes;
using Dominio.VeiculosGenerico.Contratos.Dados;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;

namespace Dominio.VeiculosGenerico.Servicos.Dados
{
    public partial class VeiculosGenericoConsultaServicoDadosBD : IVeiculosGenericoConsultaServicoDados, IDisposable
    {
        #region Métodos

        /// <summary>
        /// skip is the number of ordered rows to drop and first is the page size; for example
        /// skip=20 and first=10 returns the 21st to 30th rows. Keys are va.Codigo, and ToDictionary
        /// throws if the same code appears twice in a page.
        /// </summary>
        private Dictionary<int, string> CarregarCodigosAlarmesOrdenacaoAscendente(int codigoVeiculo, List<int> codigosOperacoes, List<string> codigosAlarmesEventos, List<string> status, DateTime? dataHora, bool? maiorQue, int first, int skip)
        {
            int TotalMaximoAlarmes;
            // A missing, empty or non-numeric setting leaves TotalMaximoAlarmes at 0.
            int.TryParse(ConfigurationManager.AppSettings["TotalMaximoAlarmes"], out TotalMaximoAlarmes);

            // A value of 0, from any of those cases or from the setting itself, falls back to a
            // cap of 30000 rows.
            if (TotalMaximoAlarmes == 0)
                TotalMaximoAlarmes = 30000;

            Dictionary<int, string> retorno;

            // Both sources come from _servicoBD unfiltered, and the LINQ below builds on them.
            var queryVeiculoAlarmes = _servicoBD.CarregarTodos<VeiculoAlarme>().AsQueryable();
            var queryAlarmesEventos = _servicoBD.CarregarTodos<AlarmeEvento>().AsQueryable();

            // The date limit is applied only when both dataHora and maiorQue are set; if either is
            // null, the branches without a date are used.
            if (dataHora != null && maiorQue != null)
            {
                // Only this path joins AlarmeEvento for the real flag, and it does not filter on
                // Estornado.
                if (status.Contains("P"))
                {
                    // maiorQue false means alarms at or before dataHora; true means at or after
                    // it. Both comparisons include the boundary.
                    if (!maiorQue.Value)
                    {
                        // Descending order on Alertar places alarms flagged for alerting ahead of
                        // the rest, and ties are broken by the oldest time first. Paging happens
                        // after this ordering.
                        retorno = (from va in queryVeiculoAlarmes
                                   join al in queryAlarmesEventos on va.CodigoAlarmeEvento equals al.Codigo
                                   where va.CodigoVeiculo == codigoVeiculo && status.Contains(va.Status) && va.DataHoraAlarme <= dataHora && codigosOperacoes.Contains(va.CodigoOperacao) && codigosAlarmesEventos.Contains(va.IdentificadorDispositivoEvento) && va.CodigoLinha == null
                                   select new
                                   {
                                       va.Codigo,
                                       va.DataHoraAlarme,
                                       va.CodigoOperacao,
                                       va.CodigoLinha,
                                       al.Alertar
                                   }).OrderByDescending(r => r.Alertar).ThenBy(r => r.DataHoraAlarme).Skip(skip).Take(first).Select(x => new { Codigo = x.Codigo, Alertar = x.Alertar }).ToDictionary(x => x.Codigo, y => y.Alertar);
                    }
                    else
                    {
                        // Same as the branch above, except that the date comparison is >=
                        // dataHora.
                        retorno = (from va in queryVeiculoAlarmes
                                   join al in queryAlarmesEventos on va.CodigoAlarmeEvento equals al.Codigo
                                   where va.CodigoVeiculo == codigoVeiculo && status.Contains(va.Status) && va.DataHoraAlarme >= dataHora && codigosOperacoes.Contains(va.CodigoOperacao) && codigosAlarmesEventos.Contains(va.IdentificadorDispositivoEvento) && va.CodigoLinha == null
                                   select new
                                   {
                                       va.Codigo,
                                       va.DataHoraAlarme,
                                       va.CodigoOperacao,
                                       va.CodigoLinha,
                                       al.Alertar
                                   }).OrderByDescending(r => r.Alertar).ThenBy(r => r.DataHoraAlarme).Skip(skip).Take(first).Select(x => new { Codigo = x.Codigo, Alertar = x.Alertar }).ToDictionary(x => x.Codigo, y => y.Alertar);
                    }
                }
                else
                {
                    // Without "P", the flag is not read from AlarmeEvento; every returned code
                    // gets "F".
                    if (maiorQue.Value)
                    {
                        // Only vehicle, status, date and Estornado == "F" are applied before the
                        // cap. The operation, event and line filters run afterwards on the capped
                        // list, so they see at most TotalMaximoAlarmes rows.
                        var listaAlarmesMaiorQue =
                            (from va in queryVeiculoAlarmes
                             where va.CodigoVeiculo == codigoVeiculo && status.Contains(va.Status) && va.DataHoraAlarme >= dataHora && va.Estornado.Equals("F")
                             select new
                             {
                                 va.Codigo,
                                 va.DataHoraAlarme,
                                 va.CodigoOperacao,
                                 va.CodigoLinha,
                                 va.IdentificadorDispositivoEvento
                             }).Take(TotalMaximoAlarmes).ToList();


                        // In-memory stage: rows with a CodigoLinha are dropped, the rest are
                        // sorted by alarm time, and only then are skip and first applied.
                        retorno = (from al in listaAlarmesMaiorQue
                                   where codigosOperacoes.Contains(al.CodigoOperacao) && codigosAlarmesEventos.Contains(al.IdentificadorDispositivoEvento) && al.CodigoLinha == null
                                   orderby al.DataHoraAlarme
                                   select new { Codigo = al.Codigo, Alertar = "F" }).Skip(skip).Take(first).ToDictionary(x => x.Codigo, y => y.Alertar);
                    }
                    else
                    {
                        // Mirror of the branch above, for alarms at or before dataHora.
                        var listaAlarmesMenorQue =
                            (from va in queryVeiculoAlarmes
                             where va.CodigoVeiculo == codigoVeiculo && status.Contains(va.Status) && va.DataHoraAlarme <= dataHora && va.Estornado.Equals("F")
                             select new
                             {
                                 va.Codigo,
                                 va.DataHoraAlarme,
                                 va.CodigoOperacao,
                                 va.CodigoLinha,
                                 va.IdentificadorDispositivoEvento
                             }).Take(TotalMaximoAlarmes).ToList();

                        // Same in-memory filtering and paging as the "at or after" branch.
                        retorno = (from al in listaAlarmesMenorQue
                                   where codigosOperacoes.Contains(al.CodigoOperacao) && codigosAlarmesEventos.Contains(al.IdentificadorDispositivoEvento) && al.CodigoLinha == null
                                   orderby al.DataHoraAlarme
                                   select new { Codigo = al.Codigo, Alertar = "F" }).Skip(skip).Take(first).ToDictionary(x => x.Codigo, y => y.Alertar);
                    }
                }
            }
            else
            {
                // This path has no date limit; the "P" check chooses between the join and the
                // capped list exactly as in the branches with dates.
                if (status.Contains("P"))
                {
                    // This is the dated join query with the date condition removed: ordering is by
                    // flag descending, then time ascending.
                    retorno = (from va in queryVeiculoAlarmes
                               join al in queryAlarmesEventos on va.CodigoAlarmeEvento equals al.Codigo
                               where va.CodigoVeiculo == codigoVeiculo && status.Contains(va.Status) && codigosOperacoes.Contains(va.CodigoOperacao) && codigosAlarmesEventos.Contains(va.IdentificadorDispositivoEvento) && va.CodigoLinha == null
                               select new
                               {
                                   va.Codigo,
                                   va.DataHoraAlarme,
                                   va.CodigoOperacao,
                                   va.CodigoLinha,
                                   al.Alertar
                               }).OrderByDescending(r => r.Alertar).ThenBy(r => r.DataHoraAlarme).Skip(skip).Take(first).Select(x => new { Codigo = x.Codigo, Alertar = x.Alertar }).ToDictionary(x => x.Codigo, y => y.Alertar);
                }
                else
                {
                    // The cap matters most here, since the only limits are vehicle and status. Any
                    // matches past TotalMaximoAlarmes rows are never seen by the filters below.
                    var listaAlarmesSemData =
                        (from va in queryVeiculoAlarmes
                         where va.CodigoVeiculo == codigoVeiculo && status.Contains(va.Status) && va.Estornado.Equals("F")
                         select new
                         {
                             va.Codigo,
                             va.DataHoraAlarme,
                             va.CodigoOperacao,
                             va.CodigoLinha,
                             va.IdentificadorDispositivoEvento
                         }).Take(TotalMaximoAlarmes).ToList();

                    // Each returned code is paired with "F" because no AlarmeEvento is consulted
                    // on this path.
                    retorno = (from al in listaAlarmesSemData
                               where codigosOperacoes.Contains(al.CodigoOperacao) && codigosAlarmesEventos.Contains(al.IdentificadorDispositivoEvento) && al.CodigoLinha == null
                               orderby al.DataHoraAlarme
                               select new { Codigo = al.Codigo, Alertar = "F" }).Skip(skip).Take(first).ToDictionary(x => x.Codigo, y => y.Alertar);
                }
            }

            // retorno is assigned on every path. An empty dictionary is returned when nothing
            // matches or skip passes the end of the results.
            return retorno;
        }

        #endregion
    }
}
