/*
 * Builds one page of alarm codes for a vehicle, keyed by alarm code, with an alert flag string as
 * the value, ordered ascending by alarm time. The query shape depends on two things: whether both
 * a date and a direction are given, and whether the status list includes "P". In the "P" branches,
 * vehicle alarms are joined with alarm events to read the flag, then sorted and paged before
 * materializing. In the other branches, rows are capped at a configured maximum and materialized,
 * then filtered by operation and missing line in memory, sorted and paged, with the flag fixed to
 * "F".
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using Contexto.VeiculosGenerico.Entidades;
using Dominio.VeiculosGenerico.Contratos.Dados;

namespace Dominio.VeiculosGenerico.Servicos.Dados
{
    public partial class VeiculosGenericoConsultaServicoDadosBD : IVeiculosGenericoConsultaServicoDados, IDisposable

    {
        /// <summary>
        ///     Recupera o código do alarme e o status de alerta na operação
        /// </summary>
        private Dictionary<int, string> CarregarCodigosAlarmesOrdenacaoAscendente(int codigoVeiculo, List<int> codigosOperacoes,
            List<string> status,
            DateTime? dataHora, bool? maiorQue, int first, int skip)
        {
            // TryParse leaves the value at 0 when the setting is missing or not numeric, so those
            // cases fall through to the default below.
            int.TryParse(ConfigurationManager.AppSettings["TotalMaximoAlarmes"],
                out var totalMaximoAlarmes);

            // A zero, whether explicit or from a failed parse, becomes 30000. This cap only limits
            // the non-"P" branches, through their Take(totalMaximoAlarmes).
            if (totalMaximoAlarmes == 0) totalMaximoAlarmes = 30000; // Default

            // Every branch below assigns this, so the method never returns null. A query with no
            // matches yields an empty dictionary.
            Dictionary<int, string> dicCodigosAlarmes;
            
            // The branches compose their LINQ over these two sequences. Only the "P" branches use
            // alarmesEventos.
            var veiculoAlarmes = _servicoBD.CarregarTodos<VeiculoAlarme>().AsQueryable();
            var alarmesEventos = _servicoBD.CarregarTodos<AlarmeEvento>().AsQueryable();

            // The date filter applies only when both dataHora and maiorQue have values. If either
            // is null, control goes to the undated branches further down.
            if (dataHora.HasValue && maiorQue.HasValue)
            {
                // Example: status {"P","R"} takes the join path, while {"R"} takes the capped
                // in-memory path. The join is inner, so alarms whose CodigoAlarmeEvento matches no
                // event are left out. Estornado is not checked on this path.
                if (status.Contains("P"))
                {
                    // maiorQue false keeps alarms at or before dataHora, and true keeps those at
                    // or after. Both ends are inclusive. Rows sort by Alertar descending, then by
                    // time ascending, so skip and first page through that combined order.
                    // ToDictionary throws if an alarm code appears twice.
                    if (!maiorQue.Value) // Buscar alarmes abaixo da data
                        dicCodigosAlarmes = (from va in veiculoAlarmes
                                             join al in alarmesEventos on va.CodigoAlarmeEvento equals al.Codigo
                                             where va.CodigoVeiculo == codigoVeiculo &&
                                                 status.Contains(va.Status) && va.DataHoraAlarme <= dataHora &&
                                                 codigosOperacoes.Contains(va.CodigoOperacao) &&
                                                 va.CodigoLinha == null
                                             select new { va.Codigo, va.DataHoraAlarme, va.CodigoOperacao, va.CodigoLinha, al.Alertar }
                            ).OrderByDescending(r => r.Alertar).ThenBy(r => r.DataHoraAlarme)
                            .Skip(skip).Take(first).Select(r => new { r.Codigo, r.Alertar }).ToDictionary(x => x.Codigo, y => y.Alertar);
                    else // Buscar alarmes acima da data
                        dicCodigosAlarmes = (from va in veiculoAlarmes
                                             join al in alarmesEventos on va.CodigoAlarmeEvento equals al.Codigo
                                             where va.CodigoVeiculo == codigoVeiculo &&
                                                 status.Contains(va.Status) && va.DataHoraAlarme >= dataHora &&
                                                 codigosOperacoes.Contains(va.CodigoOperacao) &&
                                                 va.CodigoLinha == null
                                             select new { va.Codigo, va.DataHoraAlarme, va.CodigoOperacao, va.CodigoLinha, al.Alertar }
                            ).OrderByDescending(r => r.Alertar).ThenBy(r => r.DataHoraAlarme)
                            .Skip(skip).Take(first).Select(r => new { r.Codigo, r.Alertar }).ToDictionary(x => x.Codigo, y => y.Alertar);
                }
                else
                {
                    // Rows must have Estornado equal to "F". Take(totalMaximoAlarmes) runs before
                    // any ordering and before the operation and line filter, so which rows survive
                    // the cap depends on source order. Rows later dropped in memory still count
                    // toward the cap. Example: with skip 20 and first 10, the result holds
                    // positions 21 to 30 of the capped, filtered, time-sorted list.
                    if (maiorQue.Value) // Buscar alarmes acima da data
                        dicCodigosAlarmes = veiculoAlarmes
                            .Where(va => va.CodigoVeiculo == codigoVeiculo &&
                                         status.Contains(va.Status) && va.DataHoraAlarme >= dataHora && va.Estornado.Equals("F"))
                            .Select(va => new
                            {
                                va.Codigo,
                                va.DataHoraAlarme,
                                va.CodigoOperacao,
                                va.CodigoLinha
                            })
                            .Take(totalMaximoAlarmes)
                            .ToList()
                            .Where(al => codigosOperacoes.Contains(al.CodigoOperacao) && !al.CodigoLinha.HasValue)
                            .OrderBy(r => r.DataHoraAlarme)
                            .Skip(skip)
                            .Take(first)
                            .Select(x => new { x.Codigo, Alertar = "F" })
                            .ToDictionary(x => x.Codigo, y => y.Alertar);
                    else
                        dicCodigosAlarmes = veiculoAlarmes
                            .Where(va => va.CodigoVeiculo == codigoVeiculo &&
                                         status.Contains(va.Status) && va.DataHoraAlarme <= dataHora && va.Estornado.Equals("F"))
                            .Select(va => new
                            {
                                va.Codigo,
                                va.DataHoraAlarme,
                                va.CodigoOperacao,
                                va.CodigoLinha
                            })
                            .Take(totalMaximoAlarmes)
                            .ToList()
                            .Where(al => codigosOperacoes.Contains(al.CodigoOperacao) && !al.CodigoLinha.HasValue)
                            .OrderBy(r => r.DataHoraAlarme)
                            .Skip(skip)
                            .Take(first)
                            .Select(x => new { x.Codigo, Alertar = "F" })
                            .ToDictionary(x => x.Codigo, y => y.Alertar);
                }
            }
            else
            {
                // This is the same split as the dated branches with no date condition. "P" uses
                // the event join with Alertar-first ordering. Any other status list uses the
                // capped in-memory filter and time ordering, and every value is "F".
                if (status.Contains("P"))
                    dicCodigosAlarmes = (from va in veiculoAlarmes
                                         join al in alarmesEventos on va.CodigoAlarmeEvento equals al.Codigo
                                         where va.CodigoVeiculo == codigoVeiculo &&
                                             status.Contains(va.Status) && 
                                             codigosOperacoes.Contains(va.CodigoOperacao) &&
                                             va.CodigoLinha == null
                                         select new { va.Codigo, va.DataHoraAlarme, va.CodigoOperacao, va.CodigoLinha, al.Alertar }
                        ).OrderByDescending(r => r.Alertar).ThenBy(r => r.DataHoraAlarme)
                        .Skip(skip).Take(first).Select(r => new { r.Codigo, r.Alertar }).ToDictionary(x => x.Codigo, y => y.Alertar);
                else
                    dicCodigosAlarmes = 
                        veiculoAlarmes.Where(va => va.CodigoVeiculo == codigoVeiculo &&
                                         status.Contains(va.Status) && va.Estornado.Equals("F"))
                                         .Select(va => new
                            {
                                va.Codigo,
                                va.DataHoraAlarme,
                                va.CodigoOperacao,
                                va.CodigoLinha
                            })
                            .Take(totalMaximoAlarmes)
                            .ToList()
                            .Where(al => codigosOperacoes.Contains(al.CodigoOperacao) && !al.CodigoLinha.HasValue)
                            .OrderBy(r => r.DataHoraAlarme)
                            .Skip(skip)
                            .Take(first)
                            .Select(x => new { x.Codigo, Alertar = "F" })
                            .ToDictionary(x => x.Codigo, y => y.Alertar);
            }

            // Keys are alarm codes in no guaranteed order, since Dictionary does not promise to
            // keep the sorted order used for paging.
            return dicCodigosAlarmes;
	    }
    }
}
