/*
 * Builds one page of alarm codes for a single vehicle, each mapped to an alert flag string. Alarms
 * are filtered by vehicle, status list, operation codes, device-event identifiers, a null line
 * code and an optional date bound, then sorted newest first and paged with skip and first. When
 * the status list contains "P", alarms are joined to their alarm events, sorted first by the
 * event's Alertar value and mapped to that value. Otherwise no join is made: only rows with
 * Estornado "F" count, at most totalMaximo of the newest are loaded into a list, and every
 * returned code maps to "F". Both sources come from the shared _servicoBD field.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Linq.Expressions;

using Contexto.VeiculosGenerico.Entidades;

using InfraEstrutura.DadosBD.ADO;
using InfraEstrutura.DadosBD.EntityFramework;
using InfraEstrutura.Geral.Controlador;
using InfraEstrutura.Geral.Utilidades;

using Dominio.VeiculosGenerico.Contratos.Dados;
using Dominio.Geral.Utilidades;
using Contexto.VeiculosGenerico.Dados.BD;
using Contexto.Comum.Dados.BD;
using Contexto.Comum.Filtros;

namespace Dominio.VeiculosGenerico.Servicos.Dados
{
    public partial class VeiculosGenericoConsultaServicoDadosBD : IVeiculosGenericoConsultaServicoDados, IDisposable
    {
        #region Códigos de alarmes por eventos

        /// <summary>
        /// Returns a dictionary keyed by VeiculoAlarme.Codigo in the order of the chosen sort. The
        /// status list must not be null, because status.Contains("P") is called on it directly. If
        /// two result rows share a Codigo, ToDictionary throws ArgumentException. Paging is
        /// Skip(skip) then Take(first): skip 20 and first 10 gives the 21st to 30th rows of the
        /// sorted sequence.
        /// </summary>
        private Dictionary<int, string> CarregarCodigosAlarmesOrdenacaoDecrescente(int codigoVeiculo, List<int> codigosOperacoes, List<string> codigosAlarmesEventos, List<string> status, DateTime? dataHora, bool? maiorQue, int first, int skip)
        {
            // TryParse sets totalMaximo to 0 when the setting is missing or not an integer. A
            // setting of "abc" therefore ends as 30000 through the check below, while "500" stays
            // 500.
            int totalMaximo;
            int.TryParse(ConfigurationManager.AppSettings["TotalMaximoAlarmes"], out totalMaximo);

            // Zero stands for "not configured", so an explicit "0" also becomes 30000. totalMaximo
            // is read only by the branches without "P", where it caps how many rows are loaded.
            if (totalMaximo == 0)
                totalMaximo = 30000;
            Dictionary<int, string> codigos;
            // alarmesEventos is read only in the "P" branches, where it supplies Alertar through
            // the join on CodigoAlarmeEvento.
            var veiculosAlarmes = _servicoBD.CarregarTodos<VeiculoAlarme>().AsQueryable();
            var alarmesEventos = _servicoBD.CarregarTodos<AlarmeEvento>().AsQueryable();

            // The date bound applies only when both values are present. A dataHora given without
            // maiorQue, or a maiorQue given without dataHora, drops the date filter and falls
            // through to the unbounded branches.
            if (dataHora.HasValue && maiorQue.HasValue)
            {
                // A "P" in the status list selects the join path. That path applies neither the
                // Estornado filter nor the totalMaximo cap.
                if (status.Contains("P"))
                {	

                    // maiorQue false keeps alarms at or before dataHora, inclusive.
                    if (!maiorQue.Value)
                    {
                        // Rows are ordered by Alertar descending, so all rows with the higher
                        // Alertar string come before the others. Within each Alertar value they
                        // run newest first, and paging is applied after that combined order.
                        codigos = veiculosAlarmes
                                .Join(alarmesEventos,
                                va => va.CodigoAlarmeEvento,
                                al => al.Codigo,
                                (va, al) => new { va, al })

                                .Where(h =>
                                    h.va.CodigoVeiculo == codigoVeiculo &&
                                    status.Contains(h.va.Status) &&
                                    h.va.DataHoraAlarme <= dataHora &&
                                    codigosOperacoes.Contains(h.va.CodigoOperacao) &&
                                    codigosAlarmesEventos.Contains(h.va.IdentificadorDispositivoEvento) &&
                                    h.va.CodigoLinha == null)

                                .Select(r => new
                                {
                                    r.va.Codigo,
                                    r.va.DataHoraAlarme,
                                    r.va.CodigoOperacao,
                                    r.va.CodigoLinha,
                                    r.al.Alertar
                                })

                                .OrderByDescending(r => r.Alertar)
                                .ThenByDescending(r => r.DataHoraAlarme)

                                .Skip(skip)
                                .Take(first)

                                .Select(x => new
                                {
                                    Codigo = x.Codigo,
                                    Alertar = x.Alertar
                                })
                                .ToDictionary(x => x.Codigo, y => y.Alertar);
                    }

                    else
                    {
                        // Same as the branch above, but the bound is inclusive the other way,
                        // keeping alarms at or after dataHora.
                        codigos = veiculosAlarmes
                                .Join(alarmesEventos,
                                va => va.CodigoAlarmeEvento,
                                al => al.Codigo,
                                (va, al) => new { va, al })

                                .Where(h =>
                                    h.va.CodigoVeiculo == codigoVeiculo &&
                                    status.Contains(h.va.Status) &&
                                    h.va.DataHoraAlarme >= dataHora &&
                                    codigosOperacoes.Contains(h.va.CodigoOperacao) &&
                                    codigosAlarmesEventos.Contains(h.va.IdentificadorDispositivoEvento) &&
                                    h.va.CodigoLinha == null)
                                .Select(r => new
                                {
                                    r.va.Codigo,
                                    r.va.DataHoraAlarme,
                                    r.va.CodigoOperacao,
                                    r.va.CodigoLinha,
                                    r.al.Alertar
                                })

                                .OrderByDescending(r => r.Alertar)
                                .ThenByDescending(r => r.DataHoraAlarme)
                                .Skip(skip)
                                .Take(first)
                                .Select(x => new
                                {
                                    Codigo = x.Codigo,
                                    Alertar = x.Alertar
                                })
                                .ToDictionary(x => x.Codigo, y => y.Alertar);
                    }
                }
                else
                {
                    // Without "P" there is no join, so no Alertar is read. Each returned code maps
                    // to the literal "F", and only rows whose Estornado equals "F" count.
                    if (maiorQue.Value)
                    {
                        // Vehicle, status, date, Estornado, operation, event and line are filtered
                        // in the database. The Take keeps the newest totalMaximo matching rows.
                        var consulta = veiculosAlarmes.Where(va => va.CodigoVeiculo == codigoVeiculo && status.Contains(va.Status)
                        && va.DataHoraAlarme >= dataHora && va.Estornado.Equals("F")
                        && codigosOperacoes.Contains(va.CodigoOperacao) && codigosAlarmesEventos.Contains(va.IdentificadorDispositivoEvento) && va.CodigoLinha == null)
                            .Select(va => new
                            {
                                va.Codigo,
                                va.DataHoraAlarme,
                                va.CodigoOperacao,
                                va.CodigoLinha,
                                va.IdentificadorDispositivoEvento
                            })
                            .OrderByDescending(r => r.DataHoraAlarme)
                            .Take(totalMaximo)
                            .ToList();

                        // The operation, event and line filters are applied again in memory on at
                        // most totalMaximo newest matching rows before paging.
                        codigos = consulta.Where(al => codigosOperacoes.Contains(al.CodigoOperacao) && codigosAlarmesEventos.Contains(al.IdentificadorDispositivoEvento) && !al.CodigoLinha.HasValue)
                            .OrderByDescending(r => r.DataHoraAlarme)
                            .Skip(skip)
                            .Take(first)
                            .Select(x => new { Codigo = x.Codigo, Alertar = "F" })
                            .ToDictionary(x => x.Codigo, y => y.Alertar);
                    }
                    else
                    {
                        // Mirror of the maiorQue branch, keeping alarms at or before dataHora.
                        // Because of the cap, rows beyond the newest totalMaximo cannot be reached
                        // by paging: with totalMaximo 30000, skip 29995 and first 10, at most 5
                        // codes come back.
                        var consulta = veiculosAlarmes.Where(va => va.CodigoVeiculo == codigoVeiculo && status.Contains(va.Status)
                        && va.DataHoraAlarme <= dataHora && va.Estornado.Equals("F")
                        && codigosOperacoes.Contains(va.CodigoOperacao) && codigosAlarmesEventos.Contains(va.IdentificadorDispositivoEvento) && va.CodigoLinha == null)
                            .Select(va => new
                            {
                                va.Codigo,
                                va.DataHoraAlarme,
                                va.CodigoOperacao,
                                va.CodigoLinha,
                                va.IdentificadorDispositivoEvento
                            })
                            .OrderByDescending(r => r.DataHoraAlarme)
                            .Take(totalMaximo)
                            .ToList();

                        // Paging runs over the capped list, sorted newest first again. Every value
                        // is "F".
                        codigos = consulta.Where(al => codigosOperacoes.Contains(al.CodigoOperacao) && codigosAlarmesEventos.Contains(al.IdentificadorDispositivoEvento) && !al.CodigoLinha.HasValue)
                            .OrderByDescending(r => r.DataHoraAlarme)
                            .Skip(skip)
                            .Take(first)
                            .Select(x => new { Codigo = x.Codigo, Alertar = "F" })
                            .ToDictionary(x => x.Codigo, y => y.Alertar);
                    }
                }
            }

            else
            {
                // No usable date bound was given, so all of the vehicle's matching alarms are
                // considered.
                if (status.Contains("P"))
                {

                    // Same join and Alertar-then-date ordering as the dated "P" branches, with no
                    // date condition.
                    codigos = veiculosAlarmes
                                .Join(alarmesEventos,
                                va => va.CodigoAlarmeEvento,
                                al => al.Codigo,
                                (va, al) => new { va, al })

                                .Where(h =>
                                    h.va.CodigoVeiculo == codigoVeiculo &&
                                    status.Contains(h.va.Status) &&
                                    codigosOperacoes.Contains(h.va.CodigoOperacao) &&
                                    codigosAlarmesEventos.Contains(h.va.IdentificadorDispositivoEvento) &&
                                    h.va.CodigoLinha == null)
                                .Select(r => new
                                {
                                    r.va.Codigo,
                                    r.va.DataHoraAlarme,
                                    r.va.CodigoOperacao,
                                    r.va.CodigoLinha,
                                    r.al.Alertar
                                })

                                .OrderByDescending(r => r.Alertar)
                                .ThenByDescending(r => r.DataHoraAlarme)
                                .Skip(skip)
                                .Take(first)
                                .Select(x => new
                                {
                                    Codigo = x.Codigo,
                                    Alertar = x.Alertar
                                })
                                .ToDictionary(x => x.Codigo, y => y.Alertar);
                }
                else
                {
                    // Undated path without "P": only alarms with Estornado "F" count, and the
                    // newest totalMaximo matching rows are materialised before paging.
                    var consulta = veiculosAlarmes.Where(va => va.CodigoVeiculo == codigoVeiculo && status.Contains(va.Status)
                        && va.Estornado.Equals("F")
                        && codigosOperacoes.Contains(va.CodigoOperacao) && codigosAlarmesEventos.Contains(va.IdentificadorDispositivoEvento) && va.CodigoLinha == null)
                            .Select(va => new
                            {
                                va.Codigo,
                                va.DataHoraAlarme,
                                va.CodigoOperacao,
                                va.CodigoLinha,
                                va.IdentificadorDispositivoEvento
                            })
                            .OrderByDescending(r => r.DataHoraAlarme)
                            .Take(totalMaximo)
                            .ToList();

                    // Pages the capped list newest first and maps each code to "F". If skip is at
                    // or beyond the list's length, the result is an empty dictionary.
                    codigos = consulta.Where(al => codigosOperacoes.Contains(al.CodigoOperacao) && codigosAlarmesEventos.Contains(al.IdentificadorDispositivoEvento) && !al.CodigoLinha.HasValue)
                        .OrderByDescending(r => r.DataHoraAlarme)
                        .Skip(skip)
                        .Take(first)
                        .Select(x => new { Codigo = x.Codigo, Alertar = "F" })
                        .ToDictionary(x => x.Codigo, y => y.Alertar);
                }
            }

            // Every branch assigns codigos, so the result is never null. When nothing matches, it
            // is an empty dictionary.
            return codigos;


        }

        #endregion Códigos de alarmes por eventos
    }
}
