/*
 * Builds reusable filter predicates, called especificações, over the operational entities: FCVs,
 * their terminals, vehicles, lines, drivers and alarms. Each one wraps a lambda in
 * EspecificacaoDireta. The simple methods return a single equality or membership test. The
 * user-filter builders start from a base predicate and AND in one clause for each non-blank field
 * of a FiltroUsuario, splitting comma-separated codes and, for tables, parsing JSON into
 * ItemLista. Status and table clauses hand off to the private helpers FiltrarPorStatusFCV and
 * FiltrarPorTabela, which run once per FCV. The class holds no state, and each predicate captures
 * only its own arguments.
 */
using Contexto.Comum.Entidades;
using Contexto.Operacao.Entidades;
using Dominio.Geral.Especificacoes;
using Dominio.Operacao.Enumeradores;
using Dominio.Operacao.ObjetoValor;
using InfraEstrutura;
using InfraEstrutura.Utilidades;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Dominio.Comum.ObjetoValor;
using Dominio.Geral.ObjetoValor;
using VeiculosUsuario = Contexto.Operacao.Entidades.VeiculosUsuario;
using UsuarioLinhas = Contexto.Operacao.Entidades.UsuarioLinhas;

namespace Dominio.Operacao.Especificacao
{
    public static class OperacaoEspecificacao
    {
        /// <summary>
        /// Builds an OR of equality tests, one per comma-separated code, so "3,7" yields Codigo ==
        /// 3 || Codigo == 7. Each element goes through int.Parse, so an empty element, a trailing
        /// comma or non-numeric text throws FormatException before any predicate is returned.
        /// </summary>
        public static IEspecificacao<LinhaTabela> CarregarConjuntoFCVs(string codigosFCV)
        {
            string[] fcvs = codigosFCV.Split(',');
            Especificacao<LinhaTabela> especificacao = null;
            if (fcvs != null && fcvs.Length > 0)
            {
                for (int i = 0; i < fcvs.Length; i++)
                {
                    // codigoFCV is declared inside the loop body, so each lambda captures its own
                    // value. If it were declared outside the loop, every clause would compare
                    // against the last code.
                    int codigoFCV = int.Parse(fcvs[i]);
                    // The first clause seeds the chain because |= needs a non-null left operand;
                    // later clauses are OR-ed onto it.
                    if (especificacao == null)
                        especificacao = new EspecificacaoDireta<LinhaTabela>(lt => lt.Codigo == codigoFCV);
                    else
                        especificacao |= new EspecificacaoDireta<LinhaTabela>(lt => lt.Codigo == codigoFCV);
                }
            }
            // Split returns at least one element, so the loop runs at least once and the returned
            // value is non-null whenever parsing succeeds.
            return especificacao;
        }

        public static IEspecificacao<Contexto.Operacao.Entidades.Linha> CarregarLinhas(List<int> codigosLinha)
        {
            // The lambda holds the caller's list reference. An empty list matches no line, and
            // changes made to the list before the predicate is evaluated are seen by it.
            return new EspecificacaoDireta<Contexto.Operacao.Entidades.Linha>(l => codigosLinha.Contains(l.Codigo));
        }

        public static IEspecificacao<Contexto.Operacao.Entidades.Operacoes> CarregarOperacoesPorCodigos(List<int> codigosOperacoes)
        {
            return new EspecificacaoDireta<Contexto.Operacao.Entidades.Operacoes>(l => codigosOperacoes.Contains(l.Codigo));
        }

        public static IEspecificacao<Contexto.Operacao.Entidades.Veiculo> CarregarVeiculoPorCodigo(int codigo)
        {
            return new EspecificacaoDireta<Contexto.Operacao.Entidades.Veiculo>(ve => ve.Codigo.Equals(codigo));
        }

        public static IEspecificacao<Contexto.Operacao.Entidades.LinhaMotorista> CarregarLinhaMotoristaPorFCV(int codigoFCV)
        {
            // Matches driver assignments whose CodigoLinhasTabela equals the FCV code;
            // CarregarMotoristas builds the same predicate.
            return new EspecificacaoDireta<Contexto.Operacao.Entidades.LinhaMotorista>(ve => ve.CodigoLinhasTabela.Equals(codigoFCV));
        }

        /// <summary>
        /// Builds the FCV filter for a user's saved filter. The base clause requires a non-null
        /// ListaOperacoes and, when codigoEmpresa is not zero, at least one operation of that
        /// company. Zero disables the company check but still rejects FCVs without an operation
        /// list. When Veiculos is filled, only the vehicle and status clauses are added, and every
        /// other field, including the alarm filter, is ignored.
        /// </summary>
        public static IEspecificacao<FcvOP> VerificarFcvPorFiltroUsuario(Contexto.Comum.Entidades.FiltroUsuario filtros, int codigoEmpresa)
        {
            Especificacao<FcvOP> especificacao = new EspecificacaoDireta<FcvOP>(f => f.ListaOperacoes != null && ((codigoEmpresa != 0 && f.ListaOperacoes.Any(o => o.CodigoEmpresa == codigoEmpresa)) || codigoEmpresa == 0));

            if (!string.IsNullOrWhiteSpace(filtros.Veiculos))
            {
                string[] veiculos = filtros.Veiculos.Split(',');
                // Vehicle codes are compared as strings, so "12,45" matches CodigoVeiculo 12 or
                // 45, but " 45" with a leading space matches nothing.
                especificacao &= new EspecificacaoDireta<FcvOP>(fcv => veiculos.Contains(fcv.Veiculo.CodigoVeiculo.ToString()));
                // The status argument is the literal "0", not filtros.StatusFcv. Enum.TryParse
                // accepts numeric text and yields (StatusFCV)0; if that is Nenhum, the helper
                // keeps every FCV that is not Finalizada, otherwise it compares fcv.Status with
                // that value.
                especificacao &= new EspecificacaoDireta<FcvOP>(fcv => FiltrarPorStatusFCV(fcv, "0", filtros.EstadosFCVAtiva, filtros.EstadosFCVInativa, filtros.EstadosFCVFinalizada, filtros.DataHora));
            }
            else
            {
                if (!string.IsNullOrWhiteSpace(filtros.LinhasOrigens))
                {
                    string[] linhas = filtros.LinhasOrigens.Split(',');
                    // Keeps FCVs where any terminal's line Identificador is one of the listed
                    // strings.
                    especificacao &= new EspecificacaoDireta<FcvOP>(fcv => fcv.LinhasDosTerminais != null && fcv.LinhasDosTerminais.Any(l => linhas.Contains(l.Identificador)));
                }

                // Besides StatusFcv, this clause passes the per-status state lists and DataHora,
                // which the helper compares with the execution date of finalized FCVs.
                if (!string.IsNullOrWhiteSpace(filtros.StatusFcv))
                    especificacao &= new EspecificacaoDireta<FcvOP>(fcv => FiltrarPorStatusFCV(fcv, filtros.StatusFcv, filtros.EstadosFCVAtiva, filtros.EstadosFCVInativa, filtros.EstadosFCVFinalizada, filtros.DataHora));

                if (!string.IsNullOrWhiteSpace(filtros.Motoristas))
                {
                    string[] motoristas = filtros.Motoristas.Split(',');
                    // Keeps FCVs with at least one assigned driver whose Matricula is in the list.
                    especificacao &= new EspecificacaoDireta<FcvOP>(fcv => fcv.LinhasMotoristas != null && fcv.LinhasMotoristas.Any(t => motoristas.Contains(t.Matricula)));
                }

                if (!string.IsNullOrWhiteSpace(filtros.Terminais))
                {
                    string[] terminais = filtros.Terminais.Split(',');
                    // Terminal codes are turned into text with ToString so they compare against
                    // the split values.
                    especificacao &= new EspecificacaoDireta<FcvOP>(fcv => fcv.CodigosTerminaisTR != null && fcv.CodigosTerminaisTR.Any(t => terminais.Contains(t.ToString())));
                }

                if (!string.IsNullOrWhiteSpace(filtros.Linhas))
                {
                    string[] linhas = filtros.Linhas.Split(',');
                    especificacao &= new EspecificacaoDireta<FcvOP>(fcv => fcv.IdentificadorLinha != null && linhas.Contains(fcv.IdentificadorLinha.ToString()));
                }

                if (!string.IsNullOrWhiteSpace(filtros.Tabelas))
                {
                    // Tabelas holds JSON for a list of ItemLista; a null or empty result adds no
                    // clause, so the table filter is then not applied.
                    var tabela = filtros.Tabelas.JsonToObject<List<ItemLista>>();
                    if(tabela != null && tabela.Count > 0)
                        especificacao &= new EspecificacaoDireta<FcvOP>(fcv => FiltrarPorTabela(fcv, tabela));
                }

                // In this branch the alarm clause is always AND-ed in; with a blank StatusAlarme
                // it is a match-all predicate and adds no restriction.
                especificacao &= VerificarAlarmePorStatusETIpo(filtros);
            }
            return especificacao;

        }

        internal static IEspecificacao<Contexto.Operacao.Entidades.LinhaTabelaVeiculo> CarregarVeiculoFcv(int codigoLinhasTabelas)
        {
            // Matches the vehicle links of one FCV by its CodigoLinhaTabela.
            return new EspecificacaoDireta<Contexto.Operacao.Entidades.LinhaTabelaVeiculo>(ltv => ltv.CodigoLinhaTabela == codigoLinhasTabelas);
        }

        internal static IEspecificacao<Contexto.Operacao.Entidades.LinhaTerminal> CarregarTerminalAnteriorPorFCVeData(int codigoLinhasTabelas, DateTime chegadaPrevista)
        {
            // Matches every terminal of the FCV whose forecast arrival is strictly earlier than
            // chegadaPrevista, not only the nearest one; a terminal with the same time is
            // excluded.
            return new EspecificacaoDireta<Contexto.Operacao.Entidades.LinhaTerminal>(lt => lt.CodigoLinhasTabelas == codigoLinhasTabelas && lt.ChegadaPrevista < chegadaPrevista);
        }

        internal static IEspecificacao<Contexto.Operacao.Entidades.LinhaTerminal> CarregarTerminalProximoPorFCVeData(int codigoLinhasTabelas, DateTime chegadaPrevista)
        {
            // Mirror of the previous method: every terminal of the FCV with a strictly later
            // forecast arrival, equal times excluded.
            return new EspecificacaoDireta<Contexto.Operacao.Entidades.LinhaTerminal>(lt => lt.CodigoLinhasTabelas == codigoLinhasTabelas && lt.ChegadaPrevista > chegadaPrevista);
        }

        /// <summary>
        /// Selects FCVs by alarm state; a blank StatusAlarme returns a match-all predicate. The
        /// outcome of Enum.TryParse is not tested, so unparseable text leaves filtros at
        /// default(FiltroStatusAlarmes) and is handled like that member. Numeric text matching none
        /// of the listed members falls through to the final match-nothing branch. Parsing is
        /// case-sensitive.
        /// </summary>
        public static Especificacao<FcvOP> VerificarAlarmePorStatusETIpo(Contexto.Comum.Entidades.FiltroUsuario filtro)
        {
            if (string.IsNullOrEmpty(filtro.StatusAlarme))
                return new EspecificacaoDireta<FcvOP>(fcv => true);

            FiltroStatusAlarmes filtros;
            Enum.TryParse(filtro.StatusAlarme, out filtros);

            if (filtros.Equals(FiltroStatusAlarmes.ComAlarmes))
            {
                Especificacao<FcvOP> especificacao = new EspecificacaoDireta<FcvOP>(fcv => fcv.ComAlarmes);
                if (!string.IsNullOrWhiteSpace(filtro.TiposAlarmes))
                {
                    var listaTiposAlarmes = filtro.TiposAlarmes.Split(',').ToList();
                    // TiposAlarmes lists rule codes, compared as text with RegraOrigem. Alarms
                    // with status "D" are skipped, so an FCV whose only alarm of a listed type has
                    // status "D" is rejected.
                    especificacao &= new EspecificacaoDireta<FcvOP>(fcv => fcv.VeiculosAlarmes != null && fcv.VeiculosAlarmes.Where(va => !va.Status.Equals("D")).Any(va => listaTiposAlarmes.Contains(va.RegraOrigem.Value.ToString())));
                }

                return especificacao;

            }
            else if (filtros.Equals(FiltroStatusAlarmes.SemAlarmes))
            {
                // This branch ignores TiposAlarmes entirely.
                return new EspecificacaoDireta<FcvOP>(fcv => !fcv.ComAlarmes);
            }
            else if (filtros.Equals(FiltroStatusAlarmes.Pendentes))
            {
                // Requires at least one alarm with status "P".
                Especificacao<FcvOP> especificacao = new EspecificacaoDireta<FcvOP>(fcv => fcv.VeiculosAlarmes != null && fcv.VeiculosAlarmes.Any(va => va.Status.Equals("P")));
                if (!string.IsNullOrWhiteSpace(filtro.TiposAlarmes))
                {
                    var listaTiposAlarmes = filtro.TiposAlarmes.Split(',').ToList();
                    // The "P" test is repeated inside the same Any, so a single alarm must be both
                    // "P" and of a listed type. The first clause alone, AND-ed with a type-only
                    // clause, would also accept an FCV with a "P" alarm of one type and a non-"P"
                    // alarm of another.
                    especificacao &= new EspecificacaoDireta<FcvOP>(fcv => fcv.VeiculosAlarmes != null && fcv.VeiculosAlarmes.Any(va => listaTiposAlarmes.Contains(va.RegraOrigem.Value.ToString()) && va.Status.Equals("P")));
                }

                return especificacao;
            }
            else if (filtros.Equals(FiltroStatusAlarmes.Validos))
            {
                // Accepts status "F" or "A" with Estornado empty or "F". With TiposAlarmes "4", an
                // FCV whose type-4 alarm has status "A" but Estornado "T" fails, because no single
                // alarm meets every condition.
                Especificacao<FcvOP> especificacao = new EspecificacaoDireta<FcvOP>(fcv => fcv.VeiculosAlarmes != null && fcv.VeiculosAlarmes.Any(va => (va.Status.Equals("F") || va.Status.Equals("A"))
                     && (string.IsNullOrEmpty(va.Estornado) || va.Estornado.Equals("F"))));
                if (!string.IsNullOrWhiteSpace(filtro.TiposAlarmes))
                {
                    var listaTiposAlarmes = filtro.TiposAlarmes.Split(',').ToList();
                    especificacao &= new EspecificacaoDireta<FcvOP>(fcv => fcv.VeiculosAlarmes != null && fcv.VeiculosAlarmes.Any(va => listaTiposAlarmes.Contains(va.RegraOrigem.Value.ToString()) && (va.Status.Equals("F") || va.Status.Equals("A"))
                    && (string.IsNullOrEmpty(va.Estornado) || va.Estornado.Equals("F"))));
                }

                return especificacao;
            }
            else if (filtros.Equals(FiltroStatusAlarmes.Invalidos))
            {
                // Same structure as the previous branch, with status "I" and the same Estornado
                // rule.
                Especificacao<FcvOP> especificacao = new EspecificacaoDireta<FcvOP>(fcv => fcv.VeiculosAlarmes != null && fcv.VeiculosAlarmes.Any(va => va.Status.Equals("I")
                    && (string.IsNullOrEmpty(va.Estornado) || va.Estornado.Equals("F"))));
                if (!string.IsNullOrWhiteSpace(filtro.TiposAlarmes))
                {
                    var listaTiposAlarmes = filtro.TiposAlarmes.Split(',').ToList();
                    especificacao &= new EspecificacaoDireta<FcvOP>(fcv => fcv.VeiculosAlarmes != null && fcv.VeiculosAlarmes.Any(va => listaTiposAlarmes.Contains(va.RegraOrigem.Value.ToString()) && va.Status.Equals("I")
                    && (string.IsNullOrEmpty(va.Estornado) || va.Estornado.Equals("F"))));
                }

                return especificacao;
            }
            else if (filtros.Equals(FiltroStatusAlarmes.Todos))
            {
                // Match-all unless types are given. The type clause then also requires Estornado
                // to be empty or "F", but puts no condition on the status.
                Especificacao<FcvOP> especificacao = new EspecificacaoDireta<FcvOP>(fcv => true);
                if (!string.IsNullOrWhiteSpace(filtro.TiposAlarmes))
                {
                    var listaTiposAlarmes = filtro.TiposAlarmes.Split(',').ToList();
                    especificacao &= new EspecificacaoDireta<FcvOP>(fcv => fcv.VeiculosAlarmes != null && fcv.VeiculosAlarmes.Any(va => listaTiposAlarmes.Contains(va.RegraOrigem.Value.ToString())
                    && (string.IsNullOrEmpty(va.Estornado) || va.Estornado.Equals("F"))));
                }

                return especificacao;
            }
            else
                return new EspecificacaoDireta<FcvOP>(fcv => false);
        }

        private static bool FiltrarPorTabela(FcvOP fcv, List<ItemLista> tabela)
        {
            var id = fcv.IdentificadorLinha.ToString();
            List<string> linhaTabela = tabela.Where(i => i.Id == id).Select(t => t.Valores).FirstOrDefault();

            if (linhaTabela == null)
                return false;
            else
                return linhaTabela.Any(v => fcv.IdentificadorTabela != null && fcv.IdentificadorTabela.Equals(v));
        }

        /// <summary>
        /// Checks one FCV against the requested status. If statusFCV does not parse or is Nenhum,
        /// every FCV that is not Finalizada passes. For Ativa and Inativa with a non-blank state
        /// list, the FCV must have that status and share at least one state with the list. For
        /// Finalizada with a date, DataExecucao must also equal that date. Every other case reduces
        /// to fcv.Status equal to the requested status.
        /// </summary>
        private static bool FiltrarPorStatusFCV(FcvOP fcv, string statusFCV, string estadosFCVAtiva, string estadosFCVInativa, string estadosFCVFinalizada, DateTime? dataFimRealizado)
        {
            StatusFCV statusFcv;
            if (Enum.TryParse(statusFCV, out statusFcv) && !statusFcv.Equals(StatusFCV.Nenhum))
            {
                if (statusFcv.Equals(StatusFCV.Ativa) && fcv.Status.Equals(StatusFCV.Ativa) && !string.IsNullOrWhiteSpace(estadosFCVAtiva))
                {
                    var arrayEstados = estadosFCVAtiva.Split(',');
                    var listaEstados = new List<EstadosFCVAtiva>();
                    if (arrayEstados.Length > 0)
                        listaEstados = arrayEstados.Select(e => (EstadosFCVAtiva)int.Parse(e)).ToList();

                    return listaEstados.Intersect(fcv.ListaEstadoAtiva).Any();
                }
                else if (statusFcv.Equals(StatusFCV.Finalizada) && fcv.Status.Equals(StatusFCV.Finalizada) && dataFimRealizado.HasValue)
                {
                    // A null state list becomes an empty string, and a blank first element means
                    // only the date is compared.
                    var arrayEstados = (estadosFCVFinalizada ?? string.Empty).Split(',');
                    if (arrayEstados.Length > 0 && !string.IsNullOrWhiteSpace(arrayEstados.First()))
                    {

                        // Blank elements after the first become -1 instead of throwing, so "2,"
                        // yields [2, -1].
                        var listaEstados = arrayEstados.Select(e => (EstadosFCVFinalizada)int.Parse(string.IsNullOrWhiteSpace(e) ? "-1" : e)).ToList();

                        // Equals compares the full DateTime, time of day included, so the filter
                        // date must match the execution instant exactly.
                        return listaEstados.Contains(fcv.EstadoFinalizada) && fcv.DataExecucao.Value.Equals(dataFimRealizado.Value);
                    }
                    else
                        return fcv.DataExecucao.Value.Equals(dataFimRealizado.Value);
                }
                else if (statusFcv.Equals(StatusFCV.Inativa) && fcv.Status.Equals(StatusFCV.Inativa) && !string.IsNullOrWhiteSpace(estadosFCVInativa))
                {
                    var arrayEstados = estadosFCVInativa.Split(',');
                    var listaEstados = new List<EstadosFCVInativa>();
                    if (arrayEstados.Length > 0)
                    {
                        // Same parsing as the active branch: int.Parse, then a cast to
                        // EstadosFCVInativa; a non-numeric element throws.
                        listaEstados = arrayEstados.Select(e => (EstadosFCVInativa)int.Parse(e)).ToList();
                    }

                    return listaEstados.Intersect(fcv.ListaEstadoInativa).Any();
                }
                else
                    return fcv.Status.Equals(statusFcv);
            }
            else return !fcv.Status.Equals(StatusFCV.Finalizada);
        }

        /// <summary>
        /// Variant of the user-filter builder without the company and alarm clauses and with an
        /// extra Operacoes clause. It starts from VerdadeiroEspecificacao so that &amp;= always has
        /// a left operand. In the vehicle branch it passes filtros.StatusFcv; when that is blank,
        /// parsing fails in the helper and every non-finalized FCV is kept.
        /// </summary>
        public static IEspecificacao<FcvOP> VerificarFcvPorVeiculoStatusLinhaTabelaTerminal(Contexto.Comum.Entidades.FiltroUsuario filtros)
        {
            if (!string.IsNullOrWhiteSpace(filtros.Veiculos))
            {
                Especificacao<FcvOP> especificacao = new VerdadeiroEspecificacao<FcvOP>();
                List<string> veiculos = filtros.Veiculos.Split(',').ToList();
                especificacao &= new EspecificacaoDireta<FcvOP>(fcv => veiculos.Contains(fcv.Veiculo.CodigoVeiculo.ToString()));
                especificacao &= new EspecificacaoDireta<FcvOP>(fcv => FiltrarPorStatusFCV(fcv, filtros.StatusFcv, filtros.EstadosFCVAtiva, filtros.EstadosFCVInativa, filtros.EstadosFCVFinalizada, filtros.DataHora));

                return especificacao;
            }
            else
            {
                Especificacao<FcvOP> especificacao = new VerdadeiroEspecificacao<FcvOP>();
                if (!string.IsNullOrWhiteSpace(filtros.LinhasOrigens))
                {
                    string[] linhas = filtros.LinhasOrigens.Split(',');
                    especificacao &= new EspecificacaoDireta<FcvOP>(fcv => fcv.LinhasDosTerminais != null && fcv.LinhasDosTerminais.Any(l => linhas.Contains(l.Identificador)));
                }

                if (!string.IsNullOrWhiteSpace(filtros.StatusFcv))
                    especificacao &= new EspecificacaoDireta<FcvOP>(fcv => FiltrarPorStatusFCV(fcv, filtros.StatusFcv, filtros.EstadosFCVAtiva, filtros.EstadosFCVInativa, filtros.EstadosFCVFinalizada, filtros.DataHora));

                if (!string.IsNullOrWhiteSpace(filtros.Motoristas))
                {
                    string[] motoristas = filtros.Motoristas.Split(',');
                    especificacao &= new EspecificacaoDireta<FcvOP>(fcv => fcv.LinhasMotoristas != null && fcv.LinhasMotoristas.Any(t => motoristas.Contains(t.Matricula)));
                }

                if (!string.IsNullOrWhiteSpace(filtros.Terminais))
                {
                    string[] terminais = filtros.Terminais.Split(',');
                    especificacao &= new EspecificacaoDireta<FcvOP>(fcv => fcv.CodigosTerminaisTR != null && fcv.CodigosTerminaisTR.Any(t => terminais.Contains(t.ToString())));
                }

                if (!string.IsNullOrWhiteSpace(filtros.Linhas))
                {
                    string[] linhas = filtros.Linhas.Split(',');
                    especificacao &= new EspecificacaoDireta<FcvOP>(fcv => linhas.Contains(fcv.IdentificadorLinha.ToString()));
                }

                if (!string.IsNullOrWhiteSpace(filtros.Operacoes))
                {
                    string[] operacoes = filtros.Operacoes.Split(',');
                    // Keeps FCVs having at least one operation whose Codigo, as text, is in the
                    // list.
                    especificacao &= new EspecificacaoDireta<FcvOP>(fcv => fcv.ListaOperacoes != null && fcv.ListaOperacoes.Any(o => operacoes.Contains(o.Codigo.ToString())));
                }

                if (!string.IsNullOrWhiteSpace(filtros.Tabelas))
                {
                    // As in the other builder, a null or empty parsed table list adds no clause.
                    var tabela = filtros.Tabelas.JsonToObject<List<ItemLista>>();
                    if(tabela != null && tabela.Count > 0)
                        especificacao &= new EspecificacaoDireta<FcvOP>(fcv => FiltrarPorTabela(fcv, tabela));
                }

                return especificacao;
            }
        }

        public static IEspecificacao<Contexto.Operacao.Entidades.LinhaEnlaceItinerario> CarregarLinhaEnlaceItinerario(int codigo)
        {
            return new EspecificacaoDireta<Contexto.Operacao.Entidades.LinhaEnlaceItinerario>(i => i.CodigoEnlace == codigo);
        }

        public static IEspecificacao<Contexto.Operacao.Entidades.Veiculo> VeiculosAtivos(int codigoEmpresa)
        {
            // Only vehicles with Apagado "F" and the given company; the same rule applies to
            // vehicle types below.
            return new EspecificacaoDireta<Contexto.Operacao.Entidades.Veiculo>(v => v.Apagado.Equals("F") && v.CodigoEmpresa.Equals(codigoEmpresa));
        }

        public static IEspecificacao<Contexto.Operacao.Entidades.TipoVeiculo> TiposVeiculosAtivos(int codigoEmpresa)
        {
            return new EspecificacaoDireta<Contexto.Operacao.Entidades.TipoVeiculo>(v => v.Apagado.Equals("F") && v.CodigoEmpresa.Equals(codigoEmpresa));
        }

        public static IEspecificacao<Contexto.Operacao.Entidades.LinhaEnlace> CarregarLinhasEnlacesPorCodigoLinha(int codigoLinha)
        {
            return new EspecificacaoDireta<Contexto.Operacao.Entidades.LinhaEnlace>(le => le.CodigoLinha == codigoLinha);
        }

        public static IEspecificacao<ServicoEventos> CarregarServicosEventosSinoticoTerminaisPorCampoLinhaServico(int campoLinha, int campoServico)
        {
            // Both the line field code and the service field code must match.
            return new EspecificacaoDireta<ServicoEventos>(le => le.CodigoCampo == campoLinha 
            && le.CodigoCampoServico == campoServico 
            );
        }

        public static IEspecificacao<FcvOP> CarregarFcvsAtivasInativas()
        {
            // Keeps FCVs with no DataHoraFimRealizado and Cancelado exactly "F"; a null or any
            // other Cancelado value is excluded.
            return new EspecificacaoDireta<FcvOP>(lt => lt.DataHoraFimRealizado == null && lt.Cancelado == "F");
        }

        public static IEspecificacao<FcvOP> VerificarPosicaoPorStatus(Contexto.Operacao.Entidades.FiltroUsuario filtro)
        {
            // Takes the FiltroUsuario from Contexto.Operacao, not the common one, and applies only
            // the status clause.
            return new EspecificacaoDireta<FcvOP>(fcv => FiltrarPorStatusFCV(fcv, filtro.StatusFcv, filtro.EstadosFCVAtiva, filtro.EstadosFCVInativa, filtro.EstadosFCVFinalizada, filtro.DataHora));
        }

        /// <summary>
        /// An FCV passes if its EnlaceAtual has no operation, operation 0 or a permitted one.
        /// Otherwise it passes if TerminaisTR is non-null and no terminal carries an operation
        /// outside the list. With permitted [5], an enlace operation 7 and terminal operations [5,
        /// null], the first test fails but the second passes. With an empty list, terminals with
        /// any operation fail, and an empty TerminaisTR passes.
        /// </summary>
        public static IEspecificacao<FcvOP> VerificaFcvPorPermissao(List<int> OperacoesPermitidas)
        {
            return new EspecificacaoDireta<FcvOP>(fcv =>
            (fcv.EnlaceAtual != null &&
                (!fcv.EnlaceAtual.CodigoOperacao.HasValue ||
                fcv.EnlaceAtual.CodigoOperacao.Value == 0 ||
                (OperacoesPermitidas.Count > 0 &&
                OperacoesPermitidas.Contains(fcv.EnlaceAtual.CodigoOperacao.Value)))) ||
                (fcv.TerminaisTR != null && !fcv.TerminaisTR.Any(o => o.CodigoOperacao.HasValue &&
                !OperacoesPermitidas.Contains(o.CodigoOperacao.Value))));
        }

        /// <summary>
        /// An empty list lets every FCV through. Otherwise, an FCV with origin lines needs one of
        /// them in the list, and one without origin lines is checked through
        /// EnlaceAtual.CodigoLinha. With [10,20], origin lines [20,30] pass. An FCV with no origin
        /// lines passes only if its enlace line has a value that is 10 or 20.
        /// </summary>
        public static IEspecificacao<FcvOP> VerificaFcvPorPermissaoLinhas(List<int> linhasPermitidas)
        {
            var listaOrigem = linhasPermitidas;
            return new EspecificacaoDireta<FcvOP>(fcv =>
            !listaOrigem.Any() ||
                (fcv.LinhasOrigemFCV.Any() ? fcv.LinhasOrigemFCV.Any(e => listaOrigem.Contains(e)) : (fcv.EnlaceAtual.CodigoLinha.HasValue && listaOrigem.Contains(fcv.EnlaceAtual.CodigoLinha.Value))));
        }

        public static IEspecificacao<Contexto.Operacao.Entidades.FiltroUsuario> CarregarFiltroUsuarioPorUsuario(int codigoUsuario)
        {
            return new EspecificacaoDireta<Contexto.Operacao.Entidades.FiltroUsuario>(id => id.CodigoUsuario == codigoUsuario);
        }

        public static IEspecificacao<FormaCoordenada> CarregarCoordenadas(int codigoForma)
        {
            return new EspecificacaoDireta<FormaCoordenada>(l => l.CodigoForma == codigoForma);
        }

        public static IEspecificacao<Contexto.Operacao.Entidades.LinhaTabela> CarregarFcvPorCodigo(int codigoFCV)
        {
            return new EspecificacaoDireta<Contexto.Operacao.Entidades.LinhaTabela>(lt => lt.Codigo.Equals(codigoFCV));
        }

        public static IEspecificacao<VeiculosUsuario> CarregarVeiculosPorUsuario(int codigoUsuario)
        {
            return new EspecificacaoDireta<Contexto.Operacao.Entidades.VeiculosUsuario>(fd => fd.CodigoUsuario == codigoUsuario);
        }

        public static IEspecificacao<LinhaTabela> CarregarFinalizadosPorCodigoLinhaTabela(List<int> list)
        {
            return new EspecificacaoDireta<Contexto.Operacao.Entidades.LinhaTabela>(lt => list.Contains(lt.Codigo));
        }

        public static IEspecificacao<Contexto.Operacao.Entidades.LinhaTerminal> CarregarTerminaisPorFCV(int codigoFCV)
        {
            // A code of zero or less adds no clause, so the predicate matches every terminal.
            Especificacao<Contexto.Operacao.Entidades.LinhaTerminal> especificacao = new VerdadeiroEspecificacao<Contexto.Operacao.Entidades.LinhaTerminal>();
            if (codigoFCV > 0)
                especificacao &= new EspecificacaoDireta<Contexto.Operacao.Entidades.LinhaTerminal>(lt => lt.CodigoLinhasTabelas.Equals(codigoFCV));

            return especificacao;
        }

        public static IEspecificacao<Rotograma> CarregarRotogramasPorCodigoLinha(int codigoLinha)
        {
            return new EspecificacaoDireta<Contexto.Operacao.Entidades.Rotograma>(id => id.CodigoLinha == codigoLinha);
        }

        /// <summary>
        /// ORs one clause per enlace, each also requiring Apagado "F". An empty list leaves
        /// especificacao null, and null is returned.
        /// </summary>
        public static IEspecificacao<EnlaceDesvio> CarregarEnlacesDesviosPorEnlaces(List<int> enlaces)
        {
            Especificacao<Contexto.Operacao.Entidades.EnlaceDesvio> especificacao = null;
            // In C# 5 and later the foreach variable is fresh on each iteration, so each lambda
            // keeps its own codigoEnlace.
            foreach (var codigoEnlace in enlaces)
            {
                if (especificacao == null)
                    especificacao = new EspecificacaoDireta<Contexto.Operacao.Entidades.EnlaceDesvio>(lt => lt.CodigoEnlace == codigoEnlace && lt.Apagado.Equals("F"));
                else
                    especificacao |= new EspecificacaoDireta<Contexto.Operacao.Entidades.EnlaceDesvio>(lt => lt.CodigoEnlace == codigoEnlace && lt.Apagado.Equals("F"));
            }

            return especificacao;
        }

        public static IEspecificacao<Contexto.Operacao.Entidades.Operacoes> CarregarOperacoes()
        {
            Especificacao<Contexto.Operacao.Entidades.Operacoes> especificacao = new VerdadeiroEspecificacao<Contexto.Operacao.Entidades.Operacoes>();
            // The only condition is Apagado "F"; the match-all start is neutral under &=.
            especificacao &= new EspecificacaoDireta<Contexto.Operacao.Entidades.Operacoes>(v => v.Apagado.Equals("F"));
            return especificacao;
        }

        public static IEspecificacao<VeiculoAlarme> CarregarPorLinhaTabela(int codigoLinhaTabela, int nivelAcesso)
        {
            // Keeps alarms of the given line code whose alarm event TipoUsuario.NivelAcesso is at
            // least nivelAcesso. With nivelAcesso 2, levels 2 and 3 pass and level 1 fails. Alarms
            // with Estornado "T" or status "D" are excluded.
            return new EspecificacaoDireta<VeiculoAlarme>(va => va.CodigoLinha == codigoLinhaTabela && nivelAcesso <= va.AlarmesEventos.TipoUsuario.NivelAcesso && va.Estornado != "T" && va.Status != "D");
        }

        public static IEspecificacao<VinculoConvocacaoAlarme> CarregarConvocacaoPorCodigo(int codigoAlarme)
        {
            return new EspecificacaoDireta<VinculoConvocacaoAlarme>(u => u.CodigoAlarme == codigoAlarme && u.Apagado.Equals("F"));
        }

        /// <summary>
        /// AND of four clauses: exact line, exact group, Apagado "F" and PossuiPontoControle "T".
        /// </summary>
        public static IEspecificacao<LinhaEntidade> CarregarLinhasEntidadesPorLinhaEGrupoEntidade(int codigoLinha, int codigoGrupoEntidade)
        {
            Especificacao<LinhaEntidade> especificacao = new VerdadeiroEspecificacao<LinhaEntidade>();
            especificacao &= new EspecificacaoDireta<LinhaEntidade>(lt => lt.CodigoLinha.Equals(codigoLinha));
            especificacao &= new EspecificacaoDireta<LinhaEntidade>(lt => lt.CodigoGrupoEntidade.Equals(codigoGrupoEntidade));
            especificacao &= new EspecificacaoDireta<LinhaEntidade>(lt => lt.Apagado.Equals("F"));
            especificacao &= new EspecificacaoDireta<LinhaEntidade>(lt => lt.PossuiPontoControle.Equals("T"));
            return especificacao;
        }

        /// <summary>
        /// Set version of the overload above, with the same Apagado and PossuiPontoControle rules.
        /// An empty collection matches nothing, and a lazily built IEnumerable is enumerated again
        /// on each Contains call.
        /// </summary>
        public static IEspecificacao<LinhaEntidade> CarregarLinhasEntidadesPorLinhaEGrupoEntidade(IEnumerable<int> codigosLinhas, IEnumerable<int> codigosGruposEntidades)
        {
            Especificacao<LinhaEntidade> especificacao = new VerdadeiroEspecificacao<LinhaEntidade>();
            especificacao &= new EspecificacaoDireta<LinhaEntidade>(lt => codigosLinhas.Contains(lt.CodigoLinha));
            especificacao &= new EspecificacaoDireta<LinhaEntidade>(lt => codigosGruposEntidades.Contains(lt.CodigoGrupoEntidade));
            especificacao &= new EspecificacaoDireta<LinhaEntidade>(lt => lt.Apagado.Equals("F"));
            especificacao &= new EspecificacaoDireta<LinhaEntidade>(lt => lt.PossuiPontoControle.Equals("T"));
            return especificacao;
        }

        #region Tipo Veiculo
        public static IEspecificacao<TipoVeiculo> CarregarTipoVeiculoPorCodigo(int codigoTipoVeiculo)
        {
            return new EspecificacaoDireta<TipoVeiculo>(va => va.Codigo == codigoTipoVeiculo);
        }
        #endregion

        #region Terminal FCV

        /// <summary>
        /// Carrega Terminal Anterior
        /// </summary>
        public static IEspecificacao<LinhaTerminal> CarregarTerminalAnteriorPorCodigoELinha(int codigoTerminal, int codigoLinhaTabela)
        {
            // Finds the terminal whose Codigo is exactly one less within the same FCV: 40 looks
            // for 39. A gap in the codes yields no match.
            var codigoTerminalAnterior = codigoTerminal - 1;
            return new EspecificacaoDireta<LinhaTerminal>(lt => lt.Codigo == codigoTerminalAnterior && lt.CodigoLinhasTabelas == codigoLinhaTabela);
        }

        /// <summary>
        /// Carrega Terminal Posterior
        /// </summary>
        public static IEspecificacao<LinhaTerminal> CarregarTerminalPosteriorPorCodigoELinha(int codigoTerminal, int codigoLinhaTabela)
        {
            // Same rule one step forward: 40 looks for 41 within the same FCV.
            var codigoTerminalPosterior = codigoTerminal + 1;
            return new EspecificacaoDireta<LinhaTerminal>(lt => lt.Codigo == codigoTerminalPosterior && lt.CodigoLinhasTabelas == codigoLinhaTabela);
        }

        #endregion

        #region Pontos Onibus

        public static IEspecificacao<LinhaTerminalPontoOnibus> CarregarPontosPorCodigoTerminalEPontoOnibus(int codigoTerminal, int codigoPontoOnibus)
        {
            return new EspecificacaoDireta<LinhaTerminalPontoOnibus>(lt => lt.CodigoLinhaTerminal == codigoTerminal && lt.Codigo == codigoPontoOnibus);
        }

        public static IEspecificacao<LinhaEnlacePontoOnibus> CarregarPontosOnibusPorCodigoLinhaETerminal(int codigoLinhaEnlacePto)
        {
            return new EspecificacaoDireta<LinhaEnlacePontoOnibus>(lt => lt.Codigo == codigoLinhaEnlacePto);
        }

        public static IEspecificacao<LinhaEnlacePontoOnibus> CarregarLinhasEnlacesPontosOnibus()
        {
            // Needs a positive Codigo and a parent enlace with Apagado "F", Ativo "T" and a
            // VigenciaDe value.
            return new EspecificacaoDireta<LinhaEnlacePontoOnibus>(lt => lt.Codigo > 0 && lt.LinhaEnlace.Apagado.Equals("F") && lt.LinhaEnlace.Ativo.Equals("T") && lt.LinhaEnlace.VigenciaDe.HasValue);
        }

        #endregion

        #region Coordenadas

        /// <summary>
        /// Carrega coordenadas por código da forma
        /// </summary>
        public static Especificacao<Contexto.Operacao.Entidades.FormaCoordenada> CarregarCoordenadasPorForma(int codigoForma)
        {
            return new EspecificacaoDireta<Contexto.Operacao.Entidades.FormaCoordenada>(l => l.CodigoForma == codigoForma);
        }

        #endregion

        #region Linhas Extensao UsuarioLinha
        public static IEspecificacao<UsuarioLinhas> CarregarLinhasPorUsuario(int codigoUsuario, int codigoVinculacao)
        {
            // The user code and the vinculação code must both match.
            return new EspecificacaoDireta<Contexto.Operacao.Entidades.UsuarioLinhas>(ul => ul.CodigoUsuario == codigoUsuario && ul.CodigoVinculacao == codigoVinculacao);
        }
        #endregion

        #region Operacoes Extensao UsuarioOperacoes
        public static IEspecificacao<Contexto.Comum.Entidades.Operacoes> CarregarTodasOperacoes()
        {
            return new EspecificacaoDireta<Contexto.Comum.Entidades.Operacoes>(o => o.Apagado.Equals("F"));
        }
        #endregion

        #region Motoristas e Cobradores FCV
        public static IEspecificacao<LinhaMotorista> CarregarMotoristas(int codigoFcv)
        {
            return new EspecificacaoDireta<Contexto.Operacao.Entidades.LinhaMotorista>(ul => ul.CodigoLinhasTabela == codigoFcv);
        }

        public static IEspecificacao<LinhaCobrador> CarregarCobradores(int codigoFcv)
        {
            return new EspecificacaoDireta<Contexto.Operacao.Entidades.LinhaCobrador>(ul => ul.CodigoLinhasTabela == codigoFcv);
        }
        #endregion

        #region Planejamento
        public static IEspecificacao<LinhaEnlace> CarregarPlanejamentoPorCodigoLinha(int codigoLinha)
        {
            Especificacao<LinhaEnlace> especificacao = new VerdadeiroEspecificacao<LinhaEnlace>();
            // HasValue is tested before Value, so enlaces without a line are excluded instead of
            // throwing; the enlace must also have Apagado "F" and Ativo "T".
            especificacao &= new EspecificacaoDireta<LinhaEnlace>(t => t.CodigoLinha.HasValue && t.CodigoLinha.Value.Equals(codigoLinha) && t.Apagado.Equals("F") && t.Ativo.Equals("T"));
            return especificacao;
        }
        #endregion
    }
}
