/*
 * Selects one page of a vehicle's alarm codes, newest first, and maps each code to an alert flag.
 * The method reads VeiculoAlarme and AlarmeEvento through the shared _servicoBD field. It picks
 * one of five queries from two things: whether a time bound is given, and whether the status list
 * holds "P". The "P" queries join each alarm to its event to read Alertar and page over every
 * matching row. The others skip the join, keep only rows whose Estornado is "F", cap the read at a
 * configured maximum and set every value to "F".
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using Contexto.VeiculosGenerico.Entidades;
using Dominio.VeiculosGenerico.Contratos.Dados;

namespace Dominio.VeiculosGenerico.Servicos.Dados {
    public partial class VeiculosGenericoConsultaServicoDadosBD : IVeiculosGenericoConsultaServicoDados, IDisposable {
        /// <summary>
        /// first is the page size and skip the number of rows passed over after ordering. For
        /// example, skip 100 and first 50 give rows 101 to 150. status and codigosOperacoes must
        /// not be null, since Contains is called on both. Every branch keeps only rows whose
        /// operation is in codigosOperacoes and whose CodigoLinha is null.
        /// </summary>
        private Dictionary<int, string> CarregarCodigosAlarmesOrdenacaoDecrescente(int codigoVeiculo, List<int> codigosOperacoes, List<string> status, DateTime? dataHora, bool? maiorQue, int first, int skip) {

            // TryParse leaves 0 when TotalMaximoAlarmes is missing or not numeric, so a missing,
            // bad or zero setting all fall back to 30000. Only the non-"P" queries use this cap.
            int totalMaximoAlarmes = 0;
            int.TryParse(ConfigurationManager.AppSettings["TotalMaximoAlarmes"], out totalMaximoAlarmes);
            if (totalMaximoAlarmes == 0) totalMaximoAlarmes = 30000;

            Dictionary<int, string> codigosAlarmes;

            // The queries below are composed on these two sources and evaluated only when ToList
            // or ToDictionary enumerates them.
            IQueryable<VeiculoAlarme> alarmeVeiculo = _servicoBD.CarregarTodos<VeiculoAlarme>().AsQueryable();
            IQueryable<AlarmeEvento> alarmeEvento = _servicoBD.CarregarTodos<AlarmeEvento>().AsQueryable();

            // The time bound applies only when both values are set; if either is null, the branch
            // further down ignores dataHora entirely. maiorQue picks only the direction, and both
            // directions include dataHora itself.
            if (dataHora.HasValue && maiorQue.HasValue) {
                // Any "P" in the list selects the joined query, even when other statuses are
                // listed too. Those other statuses then also skip the Estornado filter and the
                // cap.
                if (status.Contains("P")) {
                    // Upper bound: alarms at or before dataHora. The inner Join drops alarms with
                    // no AlarmeEvento whose Codigo equals their CodigoAlarmeEvento. ToDictionary
                    // throws ArgumentException if the join yields the same alarm Codigo twice.
                    if (!maiorQue.Value) {
                        codigosAlarmes = alarmeVeiculo
                            .Join(alarmeEvento, va => va.CodigoAlarmeEvento, al => al.Codigo, (va, al) => new { va, al })
                            .Where(h => h.va.CodigoVeiculo == codigoVeiculo && status.Contains(h.va.Status) && h.va.DataHoraAlarme <= dataHora && codigosOperacoes.Contains(h.va.CodigoOperacao) && h.va.CodigoLinha == null)
                            .Select(r => new { r.va.Codigo, r.va.DataHoraAlarme, r.va.CodigoOperacao, r.va.CodigoLinha, r.al.Alertar })
                            .OrderByDescending(r => r.DataHoraAlarme)
                            .ThenByDescending(r => r.Codigo)
                            .Skip(skip)
                            .Take(first)
                            .Select(x => new { x.Codigo, x.Alertar }).ToDictionary(x => x.Codigo, y => y.Alertar);
                    } else {
                        // Lower bound, yet the page still starts from the newest alarm, not the
                        // one nearest dataHora. For example, with dataHora 08:00 and alarms at
                        // 08:05, 09:00 and 10:00, skip 0 and first 2 return the 10:00 and 09:00
                        // alarms.
                        codigosAlarmes = alarmeVeiculo
                            .Join(alarmeEvento, va => va.CodigoAlarmeEvento, al => al.Codigo, (va, al) => new { va, al })
                            .Where(h => h.va.CodigoVeiculo == codigoVeiculo && status.Contains(h.va.Status) && h.va.DataHoraAlarme >= dataHora && codigosOperacoes.Contains(h.va.CodigoOperacao) && h.va.CodigoLinha == null)
                            .Select(r =>
                                new {
                                    r.va.Codigo,
                                    r.va.DataHoraAlarme,
                                    r.va.CodigoOperacao,
                                    r.va.CodigoLinha,
                                    r.al.Alertar
                                })
                            .OrderByDescending(r => r.DataHoraAlarme)
                            .ThenByDescending(r => r.Codigo)
                            .Skip(skip)
                            .Take(first)
                            .Select(x => new { x.Codigo, x.Alertar })
                            .ToDictionary(x => x.Codigo, y => y.Alertar);
                    }
                } else {
                    // Alertar is fixed at "F" because no event is joined here. The in-memory sort
                    // uses only DataHoraAlarme. Enumerable.OrderByDescending is stable, so equal
                    // timestamps keep the Codigo-descending order the list already has.
                    if (maiorQue.Value) {
                        // The filters, the newest-first ordering (Codigo as tiebreaker) and
                        // Take(totalMaximoAlarmes) run in the database. The sort and paging then run
                        // in memory on that subset. So a page comes from at most the
                        // totalMaximoAlarmes newest rows. For example, with a cap of 30000 and skip 0,
                        // first 50, the 50 newest are picked from the 30000 newest rows.
                        codigosAlarmes = alarmeVeiculo
                            .Where(va => va.CodigoVeiculo == codigoVeiculo && status.Contains(va.Status) && va.DataHoraAlarme >= dataHora && va.Estornado.Equals("F") && codigosOperacoes.Contains(va.CodigoOperacao) && va.CodigoLinha == null)
                            .Select(va =>
                                new {
                                    va.Codigo,
                                    va.DataHoraAlarme,
                                    va.CodigoOperacao,
                                    va.CodigoLinha
                                })
                            .OrderByDescending(r => r.DataHoraAlarme)
                            .ThenByDescending(r => r.Codigo)
                            .Take(totalMaximoAlarmes)
                            .ToList()
                            .Where(al => codigosOperacoes.Contains(al.CodigoOperacao) && !al.CodigoLinha.HasValue)
                            .OrderByDescending(r => r.DataHoraAlarme)
                            .Skip(skip)
                            .Take(first)
                            .Select(x => new { x.Codigo, Alertar = "F" })
                            .ToDictionary(x => x.Codigo, y => y.Alertar);
                    } else {
                        // Upper-bound counterpart of the branch above. Because paging runs inside
                        // the capped list, a skip at or beyond the cap returns an empty
                        // dictionary. With the default 30000, skip 30000 yields no entries even if
                        // older alarms exist.
                        codigosAlarmes = alarmeVeiculo
                            .Where(va => va.CodigoVeiculo == codigoVeiculo && status.Contains(va.Status) && va.DataHoraAlarme <= dataHora && va.Estornado.Equals("F") && codigosOperacoes.Contains(va.CodigoOperacao) && va.CodigoLinha == null)
                            .Select(va =>
                                new {
                                    va.Codigo,
                                    va.DataHoraAlarme,
                                    va.CodigoOperacao,
                                    va.CodigoLinha
                                })
                            .OrderByDescending(r => r.DataHoraAlarme)
                            .ThenByDescending(r => r.Codigo)
                            .Take(totalMaximoAlarmes)
                            .ToList()
                            .Where(al => codigosOperacoes.Contains(al.CodigoOperacao) && !al.CodigoLinha.HasValue)
                            .OrderByDescending(r => r.DataHoraAlarme)
                            .Skip(skip)
                            .Take(first)
                            .Select(x => new { x.Codigo, Alertar = "F" })
                            .ToDictionary(x => x.Codigo, y => y.Alertar);
                    }
                }
            } else {
                // No time bound: the vehicle's whole history, filtered only by status, operation
                // and a null CodigoLinha.
                if (status.Contains("P")) {
                    // Unlike the non-"P" queries, this joined query has no cap, so deep pages stay
                    // reachable.
                    codigosAlarmes = alarmeVeiculo
                        .Join(alarmeEvento, va => va.CodigoAlarmeEvento, al => al.Codigo, (va, al) => new { va, al })
                        .Where(h => h.va.CodigoVeiculo == codigoVeiculo && status.Contains(h.va.Status) && codigosOperacoes.Contains(h.va.CodigoOperacao) && h.va.CodigoLinha == null)
                        .Select(r => new { r.va.Codigo, r.va.DataHoraAlarme, r.va.CodigoOperacao, r.va.CodigoLinha, r.al.Alertar })
                        .OrderByDescending(r => r.DataHoraAlarme)
                        .ThenByDescending(r => r.Codigo)
                        .Skip(skip)
                        .Take(first)
                        .Select(x => new { x.Codigo, x.Alertar })
                        .ToDictionary(x => x.Codigo, y => y.Alertar);
                } else {
                    // With no time filter, non-pending queries still read at most totalMaximoAlarmes
                    // rows, newest first, before sorting and paging in memory. Codigo breaks ties
                    // on DataHoraAlarme.
                    codigosAlarmes = alarmeVeiculo
                              .Where(va => va.CodigoVeiculo == codigoVeiculo && status.Contains(va.Status) && va.Estornado.Equals("F") && codigosOperacoes.Contains(va.CodigoOperacao) && va.CodigoLinha == null)
                              .Select(va =>
                                  new {
                                      va.Codigo,
                                      va.DataHoraAlarme,
                                      va.CodigoOperacao,
                                      va.CodigoLinha
                                  })
                           .OrderByDescending(r => r.DataHoraAlarme)
                           .ThenByDescending(r => r.Codigo)
                           .Take(totalMaximoAlarmes)
                           .ToList()
                           .Where(al => codigosOperacoes.Contains(al.CodigoOperacao) && !al.CodigoLinha.HasValue)
                           .OrderByDescending(r => r.DataHoraAlarme)
                           .Skip(skip)
                           .Take(first)
                           .Select(x => new { x.Codigo, Alertar = "F" })
                           .ToDictionary(x => x.Codigo, y => y.Alertar);
                }
            }

            // Every branch ends in ToDictionary, so the result is never null. It is empty when
            // nothing matches or skip passes the last row.
            return codigosAlarmes;
        }
    }
}
