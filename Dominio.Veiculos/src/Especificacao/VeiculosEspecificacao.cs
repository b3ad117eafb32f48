/*
 * Builds query specifications (filter predicates) for vehicle, alarm, telemetry, tracking-history,
 * device and lookup entities. Each public method is independent and shares no state: it wraps one
 * or more lambdas in EspecificacaoDireta and, where needed, joins them with the &= and |=
 * operators or with expression-level Or composition. Several methods use the same date-window
 * rule: the end is the last second of the given day, and the start reaches back a capped number of
 * days. Vehicle, alarm-type and operation lists become chains of equality tests joined by OR, and
 * those chains are then ANDed with the date and status filters.
 */
using Dominio.Geral.Especificacoes;
using Contexto.Veiculos.Entidades;
using Dominio.Veiculos.Enumeradores;
using System;
using System.Collections.Generic;
using System.Linq;
using Contexto.Comum.Entidades;
using AlarmeEvento = Contexto.Veiculos.Entidades.AlarmeEvento;
using DispositivosEventos = Contexto.Veiculos.Entidades.DispositivosEventos;
using FiltroUsuarioVeiculo = Contexto.Veiculos.Entidades.FiltroUsuarioVeiculo;
using Operacoes = Contexto.Comum.Entidades.Operacoes;
using Referencia = Contexto.Veiculos.Entidades.Referencia;
using TabelaVerticalRepositorio = Contexto.Veiculos.Entidades.TabelaVerticalRepositorio;
using Veiculo = Contexto.Veiculos.Entidades.Veiculo;

namespace Dominio.Veiculos.Especificacao
{
    /// <summary>
    /// Holds only static factory methods, so callers get a fresh specification on every call and
    /// nothing is cached between calls.
    /// </summary>
    public static class VeiculosEspecificacao
    {
        /// <summary>
        /// Limits tracking alarms to a date window ending at the last second of dtAte's day. Its
        /// start depends on qtdDiasAnteriores.
        /// </summary>
        public static IEspecificacao<VeiculoAlarmeRastreamentoGeral> CarregarVeiculosRastreamentoGeralPorData(DateTime dtAte, int qtdDiasAnteriores)
        {
            // Drops the time of day from dtAte, so any call made during the same day produces the
            // same upper bound.
            var dtAteFiltro = new DateTime(dtAte.Year, dtAte.Month, dtAte.Day, 23, 59, 59);
            DateTime dtDeFiltro = default(DateTime);
            // A zero or negative qtdDiasAnteriores gives a single-day window from 00:00:00 to
            // 23:59:59 of dtAte's day.
            if (qtdDiasAnteriores > 0)
            {
                // Example: with dtAte on the 10th, a value of 1 gives 2 days, so the window is 9th
                // 00:00:00 to 10th 23:59:59. A value of 2 gives 3 days. Any value of 3 or more is
                // capped at 3 days, so the window never starts earlier than the 8th.
                var dias = qtdDiasAnteriores > 3 ? 3 : qtdDiasAnteriores + 1; //para pegar mais um dia a mais, caso o grupo esteja trafegando com hora GPS adiantada
                dtDeFiltro = dtAteFiltro.AddDays(-dias);
                // Subtracting whole days from 23:59:59 lands on the last second of the earlier
                // day. The extra second moves the start to midnight, so that day is not included
                // by its final second alone.
                dtDeFiltro = dtDeFiltro.AddSeconds(1);
            }
            else
                dtDeFiltro = new DateTime(dtAteFiltro.Year, dtAteFiltro.Month, dtAteFiltro.Day, 0, 0, 0);

            // Both bounds are inclusive, so alarms stamped exactly 00:00:00 or 23:59:59 are kept.
            return new EspecificacaoDireta<VeiculoAlarmeRastreamentoGeral>(e => e.DataHoraAlarme >= dtDeFiltro && e.DataHoraAlarme <= dtAteFiltro);
        }
        /// <summary>
        /// Starts from an always-true specification and ANDs two conditions onto it. It keeps alarm
        /// events with AtivarTelemetria "T" whose operation, reached through
        /// ObjetoAlarme.OperacaoTecnologia.Operacao, has Apagado "F".
        /// </summary>
        public static IEspecificacao<AlarmeEvento> CarregarAlarmesTelemetria()
        {
            Especificacao<AlarmeEvento> spec = new VerdadeiroEspecificacao<AlarmeEvento>();
            spec &= new EspecificacaoDireta<AlarmeEvento>(e => e.AtivarTelemetria == "T");
            spec &= new EspecificacaoDireta<AlarmeEvento>(e => e.ObjetoAlarme.OperacaoTecnologia.Operacao.Apagado == "F");
            return spec;
        }

        /// <summary>
        /// Matches filter rows belonging to a single user code.
        /// </summary>
        public static IEspecificacao<FiltroUsuarioVeiculo> CarregarFiltroUsuarioVeiculoPorUsuario(int codigoUsuario)
        {
            return new EspecificacaoDireta<FiltroUsuarioVeiculo>(id => id.CodigoUsuario == codigoUsuario);
        }

        /// <summary>
        /// Combines four filters with AND: any of the listed vehicles, the date window, an optional
        /// status group, and an optional set of telemetry alarm identifiers.
        /// </summary>
        public static IEspecificacao<VeiculoAlarmeRastreamentoGeral> CarregarAlarmesVeiculosRastreamentoGeral(List<int> list, DateTime dataHora, int? qtdDiasAnteriores, string statusAlarme, string tiposAlarmesTelemetria)
        {
            Especificacao<VeiculoAlarmeRastreamentoGeral> spec = null;
            // The first vehicle code seeds the specification and each later code is ORed in. For
            // example, [5, 9] yields CodigoVeiculo == 5 OR CodigoVeiculo == 9.
            foreach (int codivoVeiculo in list)
            {
                if (spec == null)
                {
                    spec = new EspecificacaoDireta<VeiculoAlarmeRastreamentoGeral>(va => va.CodigoVeiculo.Equals(codivoVeiculo));
                }
                else
                {
                    spec |= new EspecificacaoDireta<VeiculoAlarmeRastreamentoGeral>(va => va.CodigoVeiculo.Equals(codivoVeiculo));
                }
            }

            var dataFinal = new DateTime(dataHora.Year, dataHora.Month, dataHora.Day, 23, 59, 59);
            DateTime dataInicial = default(DateTime);
            // There are three cases: no value, a positive value (a capped multi-day window), or
            // zero or less (just that day).
            if (qtdDiasAnteriores != null && qtdDiasAnteriores.HasValue)
            {
                if (qtdDiasAnteriores > 0)
                {
                    var dias = qtdDiasAnteriores > 3 ? 3 : qtdDiasAnteriores + 1; //para pegar mais um dia a mais, caso o grupo esteja trafegando com hora GPS adiantada
                    dataInicial = dataFinal.AddDays(-dias.Value);
                    dataInicial = dataInicial.AddSeconds(1);
                }
                else
                    dataInicial = new DateTime(dataHora.Year, dataHora.Month, dataHora.Day, 0, 0, 0);
            }
            else
            {
                // With no day count, the start is 23:59:59 minus 23:59:59 plus one second, which
                // is 00:00:01 of the same day. A day count of zero starts at 00:00:00 instead.
                dataInicial = dataFinal.AddHours(-23).AddMinutes(-59).AddSeconds(-59);
                dataInicial = dataInicial.AddSeconds(1);
            }
            spec &= new EspecificacaoDireta<VeiculoAlarmeRastreamentoGeral>(va => va.DataHoraAlarme >= dataInicial);
            spec &= new EspecificacaoDireta<VeiculoAlarmeRastreamentoGeral>(va => va.DataHoraAlarme <= dataFinal);
            FiltroStatusAlarmesVeiculos statusAlarmeEnum;
            // A status string that fails to parse, or parses to a value other than Pendentes or
            // Tratados, adds no status condition, so every status passes.
            if (Enum.TryParse(statusAlarme, out statusAlarmeEnum))
            {
                // Pendentes maps to status "P". Tratados maps to any of "F", "A" or "I".
                if (statusAlarmeEnum.Equals(FiltroStatusAlarmesVeiculos.Pendentes))
                    spec &= new EspecificacaoDireta<VeiculoAlarmeRastreamentoGeral>(va => va.Status.Equals("P"));
                else if (statusAlarmeEnum.Equals(FiltroStatusAlarmesVeiculos.Tratados))
                    spec &= new EspecificacaoDireta<VeiculoAlarmeRastreamentoGeral>(va => va.Status.Equals("F") || va.Status.Equals("A") || va.Status.Equals("I"));
            }

            if (!string.IsNullOrWhiteSpace(tiposAlarmesTelemetria))
            {
                // The string is split on commas only and each piece is used as it stands, so
                // spaces around entries stay part of the compared identifier.
                string[] tiposAlarmes = tiposAlarmesTelemetria.Split(',');
                System.Linq.Expressions.Expression<Func<VeiculoAlarmeRastreamentoGeral, bool>> expression = null;
                foreach (string tipoAlarme in tiposAlarmes)
                {
                    // The first identifier seeds the expression and each later one is joined to it
                    // with Expression.Or, so an alarm matching any listed type passes.
                    if (expression == null)
                        expression = va => va.Identificador.Equals(tipoAlarme);
                    else
                        expression = expression.Compose(va => va.Identificador.Equals(tipoAlarme), System.Linq.Expressions.Expression.Or);
                }
                // The ORed identifier set is ANDed with everything built so far, which narrows the
                // vehicle, date and status result.
                spec &= new EspecificacaoDireta<VeiculoAlarmeRastreamentoGeral>(expression);
            }

            return spec;
        }
        /// <summary>
        /// Filters one vehicle's telemetry alarms by the date window and, optionally, by a list of
        /// alarm type identifiers.
        /// </summary>
        public static IEspecificacao<VeiculoATelemetriaMotorista> CarregarVeiculosAlarmesTelemetriaPorVeiculoEData(int codigoVeiculo, DateTime dtAte, int diasAnteriores, List<string> alarmesSelecionados)
        {
            // Last second of dtAte's day, used as the inclusive upper bound.
            var dataFinal = new DateTime(dtAte.Year, dtAte.Month, dtAte.Day, 23, 59, 59);

            DateTime dataInicial = default(DateTime);
            // Applies the same capped day count as the other window builders. A diasAnteriores of
            // 0 or less falls back to dtAte's own day starting at midnight.
            if (diasAnteriores > 0)
            {
                //para pegar mais um dia a mais, caso o grupo esteja trafegando com hora GPS adiantada
                var dias = diasAnteriores > 3 ? 3 : diasAnteriores + 1;
                dataInicial = dataFinal.AddDays(-dias);
                dataInicial = dataInicial.AddSeconds(1);
            }
            else
                dataInicial = new DateTime(dtAte.Year, dtAte.Month, dtAte.Day, 0, 0, 0);

            // Vehicle and both date bounds go into a single lambda rather than separate ANDed
            // specifications.
            Especificacao<VeiculoATelemetriaMotorista> spec = new EspecificacaoDireta<VeiculoATelemetriaMotorista>(va => va.CodigoVeiculo.Equals(codigoVeiculo) && va.DataHoraAlarme >= dataInicial && va.DataHoraAlarme <= dataFinal);

            // A null or empty selection adds no type filter, so every alarm type for the vehicle
            // and window is returned.
            if (alarmesSelecionados != null && alarmesSelecionados.Count() > 0)
            {
                System.Linq.Expressions.Expression<Func<VeiculoATelemetriaMotorista, bool>> expression = null;
                foreach (string chave in alarmesSelecionados)
                {
                    // Each selected key is ORed onto the expression through the Or extension, and
                    // the result is ANDed as one condition.
                    if (expression == null)
                        expression = exp => exp.IdentificadorTipo.Equals(chave);
                    else
                        expression = expression.Or(exp => exp.IdentificadorTipo.Equals(chave));
                }
                spec &= new EspecificacaoDireta<VeiculoATelemetriaMotorista>(expression);
            }

            return spec;
        }
        /// <summary>
        /// Matches one vehicle code in the general tracking view.
        /// </summary>
        public static IEspecificacao<VeiculoRastreamentoGeral> CarregarVeiculosRastreamentoGeralPorCodigo(int codigoVeiculo)
        {
            return new EspecificacaoDireta<VeiculoRastreamentoGeral>(v => v.CodigoVeiculo.Equals(codigoVeiculo));
        }
        /// <summary>
        /// Matches a telemetry alarm by its alarm code.
        /// </summary>
        public static IEspecificacao<VeiculoATelemetriaMotorista> CarregarVeiculosAlarmesTelemetriaPorCodigoAlarme(int codigoAlarme)
        {
            return new EspecificacaoDireta<VeiculoATelemetriaMotorista>(v => v.CodigoAlarme.Equals(codigoAlarme));
        }
        /// <summary>
        /// Builds an OR chain of vehicle codes, the first code seeding it, to fetch the last
        /// position of each listed vehicle.
        /// </summary>
        public static IEspecificacao<VeiculoUltimaPosicao> CarregarVeiculosUltimaPosicaoPorCodigoVeiculo(List<int> listaCodigoVeiculos)
        {
            Especificacao<VeiculoUltimaPosicao> spec = null;
            foreach (var chave in listaCodigoVeiculos)
            {
                if (spec == null)
                    spec = new EspecificacaoDireta<VeiculoUltimaPosicao>(va => va.CodigoVeiculo.Equals(chave));
                else
                    spec |= new EspecificacaoDireta<VeiculoUltimaPosicao>(va => va.CodigoVeiculo.Equals(chave));
            }

            return spec;
        }
        /// <summary>
        /// Like the overload that takes a vehicle list, but it filters by operation and alarm-type
        /// pairs instead of vehicles.
        /// </summary>
        public static IEspecificacao<VeiculoAlarmeRastreamentoGeral> CarregarAlarmesVeiculosRastreamentoGeral(string statusAlarme, DateTime? dataHoraFiltro, int? qtdDiasAnteriores, Dictionary<int, List<int>> operacoesAlarmes)
        {
            // When no date is given the window is built around the local current day.
            var dataHora = dataHoraFiltro.HasValue ? dataHoraFiltro.Value : DateTime.Now;
            Especificacao<VeiculoAlarmeRastreamentoGeral> spec = null;
            System.Linq.Expressions.Expression<Func<VeiculoAlarmeRastreamentoGeral, bool>> expression = null;
            var dataFinal = new DateTime(dataHora.Year, dataHora.Month, dataHora.Day, 23, 59, 59);
            DateTime dataInicial = default(DateTime);
            if (qtdDiasAnteriores != null && qtdDiasAnteriores.HasValue)
            {
                if (qtdDiasAnteriores > 0)
                {
                    //para pegar mais um dia a mais, caso o grupo esteja trafegando com hora GPS adiantada
                    var dias = qtdDiasAnteriores > 3 ? 3 : qtdDiasAnteriores + 1;
                    dataInicial = dataFinal.AddDays(-dias.Value);
                    dataInicial = dataInicial.AddSeconds(1);
                }
                else
                    dataInicial = new DateTime(dataHora.Year, dataHora.Month, dataHora.Day, 0, 0, 0);
            }
            else
            {
                // With no day count the window runs from 00:00:01 to 23:59:59 of the chosen day.
                dataInicial = dataFinal.AddHours(-23).AddMinutes(-59).AddSeconds(-59);
                dataInicial = dataInicial.AddSeconds(1);
            }
            spec = new EspecificacaoDireta<VeiculoAlarmeRastreamentoGeral>(va => va.DataHoraAlarme >= dataInicial);
            spec &= new EspecificacaoDireta<VeiculoAlarmeRastreamentoGeral>(va => va.DataHoraAlarme <= dataFinal);
            FiltroStatusAlarmesVeiculos statusAlarmeEnum;
            // Only Pendentes ("P") and Tratados ("F", "A" or "I") add a status condition. Any
            // other text leaves status unfiltered.
            if (Enum.TryParse(statusAlarme, out statusAlarmeEnum))
            {
                if (statusAlarmeEnum.Equals(FiltroStatusAlarmesVeiculos.Pendentes))
                    spec &= new EspecificacaoDireta<VeiculoAlarmeRastreamentoGeral>(va => va.Status.Equals("P"));
                else if (statusAlarmeEnum.Equals(FiltroStatusAlarmesVeiculos.Tratados))
                    spec &= new EspecificacaoDireta<VeiculoAlarmeRastreamentoGeral>(va => va.Status.Equals("F") || va.Status.Equals("A") || va.Status.Equals("I"));
            }
            // A null or empty dictionary skips this step, so alarms of every operation and type
            // inside the window pass.
            if (operacoesAlarmes != null && operacoesAlarmes.Count > 0)
            {
                // Each pair of operation code (the dictionary key) and alarm type becomes one
                // clause, and all clauses are ORed. For example, {7: [1, 2]} matches (operation 7
                // and identifier "1") or (operation 7 and identifier "2").
                foreach (var tipos in operacoesAlarmes)
                {
                    foreach (int tipo in tipos.Value)
                    {
                        // Identificador is a string, so the integer type is converted before
                        // comparison.
                        string tipoAlarme = tipo.ToString();
                        if (expression == null)
                            expression = va => va.CodigoOperacoes.Equals(tipos.Key) && va.Identificador.Equals(tipoAlarme);
                        else
                            expression = expression.Compose(va => va.CodigoOperacoes.Equals(tipos.Key) && va.Identificador.Equals(tipoAlarme), System.Linq.Expressions.Expression.Or);
                    }
                }
                spec &= new EspecificacaoDireta<VeiculoAlarmeRastreamentoGeral>(expression);
            }

            return spec;
        }
        /// <summary>
        /// Filters one vehicle and one operation by a set of statuses, optionally by alarm types,
        /// and optionally by a one-sided date bound.
        /// </summary>
        public static IEspecificacao<VeiculoAlarmeRastreamentoGeral> CarregarVeiculosAlarmesTelemetriaPaginado(int codigoVeiculo, int codigoOperacao, List<int> alarmesSelecionados, List<string> status, DateTime? dataHora, bool? maiorQue)
        {
            // Only positive alarm codes are kept, converted to strings to match Identificador. For
            // example, [0, 3, -1, 8] becomes ["3", "8"]. If the list is null or has no positive
            // code, no type filter is applied.
            var tiposAlarmes = alarmesSelecionados != null ? alarmesSelecionados.Where(r => r > 0).Select(a => a.ToString()).ToList() : new List<string>();

            Especificacao<VeiculoAlarmeRastreamentoGeral> spec = null;
            if (tiposAlarmes.Count > 0)
            {
                spec = new EspecificacaoDireta<VeiculoAlarmeRastreamentoGeral>(va => va.CodigoVeiculo.Equals(codigoVeiculo) && va.CodigoOperacoes.Equals(codigoOperacao) && status.Contains(va.Status) && tiposAlarmes.Contains(va.Identificador));
            }
            else
            {
                spec = new EspecificacaoDireta<VeiculoAlarmeRastreamentoGeral>(va => va.CodigoVeiculo.Equals(codigoVeiculo) && va.CodigoOperacoes.Equals(codigoOperacao) && status.Contains(va.Status));
            }
            // The date bound is added only when both dataHora and maiorQue are supplied.
            if (dataHora != null && maiorQue != null)
            {
                // A maiorQue of true keeps alarms at or after dataHora, and false keeps those at
                // or before it. Both comparisons are inclusive.
                if (maiorQue.Value == true)
                {
                    spec &= new EspecificacaoDireta<VeiculoAlarmeRastreamentoGeral>(v => v.DataHoraAlarme >= dataHora);
                }
                else
                {
                    spec &= new EspecificacaoDireta<VeiculoAlarmeRastreamentoGeral>(v => v.DataHoraAlarme <= dataHora);
                }
            }
            return spec;
        }
        /// <summary>
        /// Matches telemetry alarms whose code appears in the given list.
        /// </summary>
        public static IEspecificacao<VeiculoATelemetriaMotorista> CarregarVeiculosAlarmesPorCodigos(List<int> codigoAlarmes)
        {
            return new EspecificacaoDireta<VeiculoATelemetriaMotorista>(v => codigoAlarmes.Contains(v.CodigoAlarme));
        }
        /// <summary>
        /// ORs together an equality test on Codigo for each listed code, the first code seeding the
        /// chain.
        /// </summary>
        public static IEspecificacao<VeiculoOperacaoRealizada> CarregarVeiculosOperacoesRealizadas(List<int> codigosVeiculosOperacoesRealizadas)
        {
            Especificacao<VeiculoOperacaoRealizada> spec = null;
            foreach (var chave in codigosVeiculosOperacoesRealizadas)
            {
                if (spec == null)
                    spec = new EspecificacaoDireta<VeiculoOperacaoRealizada>(vca => vca.Codigo.Equals(chave));
                else
                    spec |= new EspecificacaoDireta<VeiculoOperacaoRealizada>(vca => vca.Codigo.Equals(chave));
            }
            return spec;
        }

        /// <summary>
        /// Filters one vehicle's alarms by a status list. Only rows with Estornado "F" are kept,
        /// and statuses "D" and "R" are excluded even when they appear in the list.
        /// </summary>
        public static IEspecificacao<VeiculoAlarme> CarregarVeiculosAlarmesStatus(DateTime? dataHora, bool? maiorQue, int codigoVeiculo, List<string> status)
        {
            Especificacao<VeiculoAlarme> spec = new EspecificacaoDireta<VeiculoAlarme>(v => v.Status != "D" && v.Status != "R" && v.CodigoVeiculo == codigoVeiculo && status.Contains(v.Status) && v.Estornado == "F");
            if (dataHora != null && maiorQue != null)
            {
                // A maiorQue of true applies an inclusive lower bound and false an inclusive upper
                // bound. Nothing is added unless both arguments are non-null.
                if (maiorQue.Value == true)
                {
                    spec &= new EspecificacaoDireta<VeiculoAlarme>(v => v.DataHoraAlarme >= dataHora.Value);
                }
                else
                {
                    spec &= new EspecificacaoDireta<VeiculoAlarme>(v => v.DataHoraAlarme <= dataHora.Value);
                }
            }
            return spec;
        }
        /// <summary>
        /// Matches operation-technology rows by operation code, which is compared as a nullable
        /// int.
        /// </summary>
        public static IEspecificacao<OperacaoTecnologia> CarregarVeiculosTecnologia(int? codigoOperacao)
        {
            return new EspecificacaoDireta<OperacaoTecnologia>(ot => ot.CodigoOperacoes == codigoOperacao);
        }
        /// <summary>
        /// Keeps device events whose identifier appears in this fixed list of strings.
        /// </summary>
        public static IEspecificacao<DispositivosEventos> CarregarVeiculosDispositivoEventoIdentificador()
        {
            string[] identificador = { "16", "18", "20", "28", "30", "14", "36", "38", "40", "42", "44", "46", "48", "50", "52", "54", "56" };
            return new EspecificacaoDireta<DispositivosEventos>(de => identificador.Contains(de.Identificador));
        }

        /// <summary>
        /// Keeps operations whose Apagado is "F".
        /// </summary>
        public static IEspecificacao<Operacoes> CarregarTodasOperacoes()
        {
            return new EspecificacaoDireta<Operacoes>(o => o.Apagado.Equals("F"));
        }
        /// <summary>
        /// Requires all of: the given vehicle, Estornado "F", a status in the list, an event
        /// identifier in the list, an operation in the list, and a null CodigoLinha.
        /// </summary>
        public static IEspecificacao<VeiculoAlarme> CarregarPorVeiculoStatusIdentificadorOperacoes(int codigoVeiculo, List<string> status, List<string> codigosAlarmesEventos, List<int> codigosOperacoes)
        {
            return new EspecificacaoDireta<VeiculoAlarme>(r => r.CodigoVeiculo == codigoVeiculo && r.Estornado.Equals("F") && status.Contains(r.Status) && codigosAlarmesEventos.Contains(r.IdentificadorDispositivoEvento) && codigosOperacoes.Contains(r.CodigoOperacao) && r.CodigoLinha == null);
        }
        /// <summary>
        /// Keeps vehicle-device links whose Removido is "F".
        /// </summary>
        public static IEspecificacao<VeiculoDispositivo> CarregarVeiculosDispositivos()
        {
            return new EspecificacaoDireta<VeiculoDispositivo>(vd => vd.Removido.Equals("F"));
        }
        /// <summary>
        /// Keeps devices with Apagado "F" and device type code 1 only.
        /// </summary>
        public static IEspecificacao<Dispositivos> CarregarDispositivos()
        {
            return new EspecificacaoDireta<Dispositivos>(d => d.Apagado.Equals("F") && d.CodigoTipoDispositivo == 1);
        }
        /// <summary>
        /// Matches a vehicle type by its code.
        /// </summary>
        public static IEspecificacao<TipoVeiculo> CarregarTipoVeiculoPorCodigo(int codigoTipoVeiculo)
        {
            Especificacao<TipoVeiculo> spec = new VerdadeiroEspecificacao<TipoVeiculo>();
            spec = new EspecificacaoDireta<TipoVeiculo>(va => va.Codigo == codigoTipoVeiculo);
            return spec;
        }

        /// <summary>
        /// Same conditions as CarregarPorVeiculoStatusIdentificadorOperacoes, plus an inclusive
        /// upper bound of dataHora on the alarm time.
        /// </summary>
        public static IEspecificacao<VeiculoAlarme> CarregarPorVeiculoStatusIdentificadorOperacoesDataHora(int codigoVeiculo, DateTime? dataHora, List<string> status, List<string> codigosAlarmesEventos, List<int> codigosOperacoes)
        {
            return new EspecificacaoDireta<VeiculoAlarme>(r => r.CodigoVeiculo == codigoVeiculo && r.Estornado.Equals("F") && r.DataHoraAlarme <= dataHora && status.Contains(r.Status) && codigosAlarmesEventos.Contains(r.IdentificadorDispositivoEvento) && codigosOperacoes.Contains(r.CodigoOperacao) && r.CodigoLinha == null);
        }
        /// <summary>
        /// Filters one vehicle's tracking history by optional lower and upper time bounds. usarGMT
        /// picks whether DataHoraGMT or DataHora is compared.
        /// </summary>
        public static IEspecificacao<RastreamentoHistorico> CarregarHistoricoPorData(int codigoVeiculo, DateTime? dtDe, DateTime? dtAte, bool usarGMT)
        {
            Especificacao<RastreamentoHistorico> spec = new VerdadeiroEspecificacao<RastreamentoHistorico>();
            spec &= new EspecificacaoDireta<RastreamentoHistorico>(lt => lt.CodigoVeiculo.Equals(codigoVeiculo));
            // A null bound adds no condition, so passing both as null returns the vehicle's whole
            // history.
            if (dtDe != null)
            {
                if (usarGMT)
                    spec &= new EspecificacaoDireta<RastreamentoHistorico>(lt => lt.DataHoraGMT >= (dtDe ?? DateTime.MinValue));
                else
                    spec &= new EspecificacaoDireta<RastreamentoHistorico>(lt => lt.DataHora >= (dtDe ?? DateTime.MinValue));
            }
            if (dtAte != null)
            {
                if (usarGMT)
                    spec &= new EspecificacaoDireta<RastreamentoHistorico>(lt => lt.DataHoraGMT <= (dtAte ?? DateTime.MinValue));
                else
                    spec &= new EspecificacaoDireta<RastreamentoHistorico>(lt => lt.DataHora <= (dtAte ?? DateTime.MinValue));
            }

            return spec;
        }
        /// <summary>
        /// Keeps forms of one company with Apagado "F" and StatusForma 0 whose description or
        /// identifier contains valor. Both sides are upper-cased, so the match ignores letter case.
        /// </summary>
        public static IEspecificacao<Forma> CarregarFormas(string valor, int codigoEmpresa)
        {
            return new EspecificacaoDireta<Forma>(f => f.Apagado.Equals("F") && f.StatusForma == 0 && f.CodigoEmpresa == codigoEmpresa && (f.Descricao.ToUpper().Contains(valor.ToUpper()) || f.Identificador.ToUpper().Contains(valor.ToUpper())));
        }
        /// <summary>
        /// Same as CarregarPorVeiculoStatusOperacoes but with an inclusive lower bound: only alarms
        /// at or after dataHora pass.
        /// </summary>
        public static IEspecificacao<VeiculoAlarme> CarregarPorVeiculoStatusOperacoesDataHora(int codigoVeiculo, DateTime? dataHora, List<string> status, List<int> codigosOperacoes)
        {
            return new EspecificacaoDireta<VeiculoAlarme>(r => r.CodigoVeiculo == codigoVeiculo && r.Estornado.Equals("F") && r.DataHoraAlarme >= dataHora && status.Contains(r.Status) && codigosOperacoes.Contains(r.CodigoOperacao) && r.CodigoLinha == null);
        }
        /// <summary>
        /// Requires all of: the vehicle, Estornado "F", a status in the list, an operation in the
        /// list, and a null CodigoLinha.
        /// </summary>
        public static IEspecificacao<VeiculoAlarme> CarregarPorVeiculoStatusOperacoes(int codigoVeiculo, List<string> status, List<int> codigosOperacoes)
        {
            return new EspecificacaoDireta<VeiculoAlarme>(r => r.CodigoVeiculo == codigoVeiculo && r.Estornado.Equals("F") && status.Contains(r.Status) && codigosOperacoes.Contains(r.CodigoOperacao) && r.CodigoLinha == null);
        }
        /// <summary>
        /// Matches extra information rows by their CodigoVeiculosAlarmes value.
        /// </summary>
        public static IEspecificacao<VeiculoAlarmeInfDin> CarregarInformacoesAdicionaisAlarme(int codigoAlarme)
        {
            return new EspecificacaoDireta<VeiculoAlarmeInfDin>(r => r.CodigoVeiculosAlarmes == codigoAlarme);
        }
        /// <summary>
        /// Keeps lines whose code appears in the given list.
        /// </summary>
        public static IEspecificacao<Linha> CarregarLinhasPorCodigos(List<int> codigosLinhas)
        {
            return new EspecificacaoDireta<Linha>(lt => codigosLinhas.Contains(lt.Codigo));
        }
        /// <summary>
        /// Keeps convocation links of one alarm that have Apagado "F".
        /// </summary>
        public static IEspecificacao<VinculoConvocacaoAlarme> CarregarConvocacaoPorCodigo(int codigoAlarme)
        {
            return new EspecificacaoDireta<VinculoConvocacaoAlarme>(u => u.CodigoAlarme == codigoAlarme && u.Apagado.Equals("F"));
        }
        /// <summary>
        /// Matches a single alarm by code. The result is the same as CarregarAlarmePorCodigo.
        /// </summary>
        public static IEspecificacao<VeiculoAlarme> CarregarAlarmePlotagem(int codigoAlarme)
        {
            return new EspecificacaoDireta<VeiculoAlarme>(l => l.Codigo == codigoAlarme);
        }
        /// <summary>
        /// Requires RegraOrigem to equal regraOrigem and CodigoVinculacao to equal any of the
        /// listed codes.
        /// </summary>
        public static IEspecificacao<Justificativas> CarregarPorCodigoVinculacaoJustificativaRegraOrigem(string regraOrigem, List<int> listaVinculacaoJustificativa)
        {
            System.Linq.Expressions.Expression<Func<Justificativas, bool>> expression = null;
            Especificacao<Justificativas> spec = new VerdadeiroEspecificacao<Justificativas>();
            spec = new EspecificacaoDireta<Justificativas>(lt => lt.RegraOrigem.Equals(regraOrigem));
            // The first code seeds the expression and later codes are ORed in with Expression.Or.
            // The whole chain is then ANDed with the rule-origin test.
            foreach (var chave in listaVinculacaoJustificativa)
            {
                if (expression == null)
                    expression = lt => lt.CodigoVinculacao.Equals(chave);
                else
                    expression = expression.Compose(lt => lt.CodigoVinculacao.Equals(chave), System.Linq.Expressions.Expression.Or);
            }
            spec &= new EspecificacaoDireta<Justificativas>(expression);

            return spec;
        }
        /// <summary>
        /// Matches a single alarm by its code.
        /// </summary>
        public static IEspecificacao<VeiculoAlarme> CarregarAlarmePorCodigo(int codigoAlarme)
        {
            return new EspecificacaoDireta<VeiculoAlarme>(lt => lt.Codigo == codigoAlarme);
        }
        /// <summary>
        /// Keeps repository rows with Apagado "F" for one table and one field code.
        /// </summary>
        public static IEspecificacao<TabelaVerticalRepositorio> CarregarCodigosFiscaisPorEmpresaTabelaCampoChave(int codigoTabela, int codigoCampoChave)
        {
            return new EspecificacaoDireta<TabelaVerticalRepositorio>(s => s.Apagado.Equals("F") && s.CodigoTabela == codigoTabela && s.CodigoCampo == codigoCampoChave);
        }
        /// <summary>
        /// Like the previous method, but it accepts several field codes through params. A row
        /// passes when its field code is any of them.
        /// </summary>
        public static IEspecificacao<TabelaVerticalRepositorio> CarregarDescricaoFiscaisPorEmpresaTabelaCampoChave(int codigoTabela, params int[] codigoCampoRetorno)
        {
            return new EspecificacaoDireta<TabelaVerticalRepositorio>(s => s.Apagado.Equals("F") && s.CodigoTabela == codigoTabela && codigoCampoRetorno.Contains(s.CodigoCampo));
        }
        /// <summary>
        /// Keeps lines of one company whose Apagado is "F".
        /// </summary>
        public static IEspecificacao<Linha> CarregarLinhas(int codigoEmpresa)
        {
            return new EspecificacaoDireta<Linha>(l => l.Codigoempresa == codigoEmpresa && l.Apagado == "F");
        }
        /// <summary>
        /// Keeps references of one company with Apagado "F" whose description contains valor,
        /// compared in upper case so letter case does not matter.
        /// </summary>
        public static IEspecificacao<Referencia> CarregarReferencias(string valor, int codigoEmpresa)
        {
            return new EspecificacaoDireta<Referencia>(r => r.Apagado.Equals("F") && r.Descricao.ToUpper().Contains(valor.ToUpper()) && r.CodigoEmpresa == codigoEmpresa);
        }
        /// <summary>
        /// Marked internal, so only code in this assembly can request vehicles by a list of codes.
        /// </summary>
        internal static IEspecificacao<Veiculo> CarregarVeiculosPorCodigo(List<int> codigosVeiculos)
        {
            return new EspecificacaoDireta<Veiculo>(v => codigosVeiculos.Contains(v.Codigo));
        }
    }
}
