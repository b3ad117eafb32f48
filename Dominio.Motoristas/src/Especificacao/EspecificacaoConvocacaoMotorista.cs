/*
 * Builds query specifications over driver convocations and their related records: configurations,
 * alarms, terminal lines, alarm links, attachments and operations. Each is returned as an
 * IEspecificacao wrapping a LINQ expression. Most methods are a single predicate on a company
 * code, a record code or a parent convocation code. The two filter builders assemble predicates
 * step by step. Each list in the input becomes an OR chain built with Compose and Expression.Or,
 * and each resulting group is ANDed into an accumulator with &=. When nothing is added they return
 * a VerdadeiroEspecificacao instead of null, so callers always receive a specification.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Contexto.Motoristas.Entidades;
using System.Linq.Expressions;
using Dominio.Geral.Especificacoes;
using Dominio.Motoristas.ObjetoValor;
using InfraEstrutura;
using Dominio.Motoristas.Enumeradores;

namespace Dominio.Motoristas.Especificacao
{
    public class EspecificacaoConvocacaoMotorista
    {
        /// <summary>
        /// Selects convocations of one company whose DataFechamento has no value.
        /// </summary>
        public static IEspecificacao<ConvocacaoMotorista> CarregarConvocacoesMotoristasAtivas(int codigoEmpresa)
        {
            return new EspecificacaoDireta<ConvocacaoMotorista>(cm => cm.CodigoEmpresa == codigoEmpresa && !cm.DataFechamento.HasValue);
        }

        public static IEspecificacao<ConfiguracaoConvocacao> CarregarConfiguracaoConvocacao(int codigoEmpresa)
        {
            return new EspecificacaoDireta<ConfiguracaoConvocacao>(cm => cm.CodigoEmpresa == codigoEmpresa);
        }

        public static IEspecificacao<ConvocacaoMotorista> CarregarConvocacaoPorCodigo(int codigoConvocacao)
        {
            return new EspecificacaoDireta<ConvocacaoMotorista>(cm => cm.Codigo == codigoConvocacao);
        }

        /// <summary>
        /// Matches alarms whose Codigo appears in the given collection; with an empty collection
        /// Contains is false for every row, so nothing matches.
        /// </summary>
        public static IEspecificacao<VeiculoAlarme> CarregarAlarmesPorCodigos(IEnumerable<int> alarmes)
        {
            return new EspecificacaoDireta<VeiculoAlarme>(x => alarmes.Contains(x.Codigo));
        }

        /// <summary>
        /// Same membership test as for alarms, but keyed on CodigoLinhasTabelas rather than Codigo.
        /// </summary>
        public static IEspecificacao<LinhaTerminal> CarregarLinhasTerminaisPorCodigos(IEnumerable<int> codigos)
        {
            return new EspecificacaoDireta<LinhaTerminal>(x => codigos.Contains(x.CodigoLinhasTabelas));
        }

        /// <summary>
        /// Combines optional criteria from the filter, with the top-level groups ANDed together.
        /// Inside the status block, the scheduling, finalization and overdue criteria are ORed with
        /// each other before being ANDed in. The overdue criterion needs DiasVencimento; without it
        /// Vencida is ignored.
        /// </summary>
        public static IEspecificacao<ConvocacaoMotorista> CarregarFiltroConvocacaoMotorista(FiltroConvocacao filtro, int? DiasVencimento = null)
        {
            // Starting from the company predicate scopes every result to filtro.CodigoEmpresa and
            // makes the accumulator non-null before any &=.
            Especificacao<ConvocacaoMotorista> porTodos = new EspecificacaoDireta<ConvocacaoMotorista>(r => r.CodigoEmpresa == filtro.CodigoEmpresa);

            Expression<Func<ConvocacaoMotorista, Boolean>> expConvocacoes = null;
            if (filtro.ListaCodigoConvocacao != null && filtro.ListaCodigoConvocacao.Any())
            {
                // Each code adds an OR alternative: for codes 10 and 20 the chain is Codigo equals
                // 10 OR Codigo equals 20. Since C# 5 a foreach variable is fresh per iteration, so
                // each lambda keeps its own code.
                foreach (var convoca in filtro.ListaCodigoConvocacao)
                {
                    if (expConvocacoes == null)
                        expConvocacoes = v => v.Codigo.Equals(convoca);
                    else
                        expConvocacoes = expConvocacoes.Compose(v => v.Codigo.Equals(convoca), Expression.Or);
                }

                if (porTodos == null)
                    porTodos = new EspecificacaoDireta<ConvocacaoMotorista>(expConvocacoes);
                else
                    porTodos &= new EspecificacaoDireta<ConvocacaoMotorista>(expConvocacoes);
            }


            Expression<Func<ConvocacaoMotorista, Boolean>> expMotoristas = null;
            if (filtro.ListaMotorista != null && filtro.ListaMotorista.Any())
            {
                // Same OR chain on MatriculaMotorista, so a row matches if its registration equals
                // any listed one.
                foreach (var matriculaMotora in filtro.ListaMotorista)
                {
                    if (expMotoristas == null)
                        expMotoristas = v => v.MatriculaMotorista.Equals(matriculaMotora);
                    else
                        expMotoristas = expMotoristas.Compose(v => v.MatriculaMotorista.Equals(matriculaMotora), Expression.Or);
                }

                if (porTodos == null)
                    porTodos = new EspecificacaoDireta<ConvocacaoMotorista>(expMotoristas);
                else
                    porTodos &= new EspecificacaoDireta<ConvocacaoMotorista>(expMotoristas);
            }

            
            //Filtro por status
            if (filtro.Invalida.HasValue && filtro.Invalida.Value)
            {

                // When Invalida is true only Status "I" is required, and the whole else branch
                // with scheduling, finalization and overdue criteria is skipped.
                Expression<Func<ConvocacaoMotorista, Boolean>> exp2 = x => x.Status == "I";

                if (porTodos == null)
                    porTodos = new EspecificacaoDireta<ConvocacaoMotorista>(exp2);
                else
                    porTodos &= new EspecificacaoDireta<ConvocacaoMotorista>(exp2);
            }
            else
            {
                // Collects the sub-criteria below with |=, so a row passes if it meets any one of
                // them; the combined group is then ANDed into porTodos as a single term.
                Especificacao<ConvocacaoMotorista> filtroConvocacoes = null;


                //Filtro por agendamento
                if (filtro.SemAgendamento.HasValue)
                {
                    // Each sub-criterion has two forms. With Invalida explicitly false it also
                    // requires Status "V", and in most cases Finalizado "F". With Invalida null it
                    // tests only the date or flag. Invalida true never reaches this branch.
                    if (filtro.Invalida.HasValue && !filtro.Invalida.Value)
                    {
                        Expression<Func<ConvocacaoMotorista, Boolean>> exp3 = x => x.DataReferencia == null
                                                                                  && (x.Status == "V" && x.Finalizado == "F");

                        if (filtroConvocacoes == null)
                            filtroConvocacoes = new EspecificacaoDireta<ConvocacaoMotorista>(exp3);
                        else
                            filtroConvocacoes |= new EspecificacaoDireta<ConvocacaoMotorista>(exp3);
                    }
                    else if (!filtro.Invalida.HasValue)
                    {
                        // SemAgendamento matters only through HasValue; whether it is true or
                        // false, the same null DataReferencia test is added.
                        Expression<Func<ConvocacaoMotorista, Boolean>> exp3 = x => x.DataReferencia == null;

                        if (filtroConvocacoes == null)
                            filtroConvocacoes = new EspecificacaoDireta<ConvocacaoMotorista>(exp3);
                        else
                            filtroConvocacoes |= new EspecificacaoDireta<ConvocacaoMotorista>(exp3);
                    }
                }

                if (filtro.Agendamento.HasValue)
                {
                    if (filtro.Invalida.HasValue && !filtro.Invalida.Value)
                    {
                        // The expression closes over filtro, so Agendamento.Value is read inside
                        // the predicate: true requires a DataReferencia, false requires none.
                        Expression<Func<ConvocacaoMotorista, Boolean>> exp4 = x => (filtro.Agendamento.Value ? x.DataReferencia != null : x.DataReferencia == null)
                                                                                    && (x.Status == "V" && x.Finalizado == "F");

                        if (filtroConvocacoes == null)
                            filtroConvocacoes = new EspecificacaoDireta<ConvocacaoMotorista>(exp4);
                        else
                            filtroConvocacoes |= new EspecificacaoDireta<ConvocacaoMotorista>(exp4);
                    }
                    else if (!filtro.Invalida.HasValue)
                    {
                        Expression<Func<ConvocacaoMotorista, Boolean>> exp4 = x => filtro.Agendamento.Value ? x.DataReferencia != null : x.DataReferencia == null;

                        if (filtroConvocacoes == null)
                            filtroConvocacoes = new EspecificacaoDireta<ConvocacaoMotorista>(exp4);
                        else
                            filtroConvocacoes |= new EspecificacaoDireta<ConvocacaoMotorista>(exp4);
                    }
                    
                }

                //Filtro por finalizada
                if (filtro.Finalizada.HasValue)
                {
                    if (filtro.Invalida.HasValue && !filtro.Invalida.Value)
                    {
                        // Finalizada true maps to Finalizado "T" and false to "F"; this form
                        // requires Status "V" but does not also force Finalizado to "F".
                        Expression<Func<ConvocacaoMotorista, Boolean>> exp5 = x => (filtro.Finalizada.Value ? x.Finalizado == "T" : x.Finalizado == "F")
                                                                                    && x.Status == "V";

                        if (filtroConvocacoes == null)
                            filtroConvocacoes = new EspecificacaoDireta<ConvocacaoMotorista>(exp5);
                        else
                            filtroConvocacoes |= new EspecificacaoDireta<ConvocacaoMotorista>(exp5);
                    }
                    else if (!filtro.Invalida.HasValue)
                    {
                        Expression<Func<ConvocacaoMotorista, Boolean>> exp5 = x => filtro.Finalizada.Value ? x.Finalizado == "T" : x.Finalizado == "F";

                        if (filtroConvocacoes == null)
                            filtroConvocacoes = new EspecificacaoDireta<ConvocacaoMotorista>(exp5);
                        else
                            filtroConvocacoes |= new EspecificacaoDireta<ConvocacaoMotorista>(exp5);
                    }
                }

                //Filtro por vencida
                if (filtro.Vencida.HasValue && DiasVencimento.HasValue)
                {
                    // The cut-off is now minus DiasVencimento days. With 5 days, any
                    // DataReferencia at or before that moment five days ago counts as overdue.
                    // DateTime.Now is local time and keeps the current time of day.
                    DateTime dtAtual = DateTime.Now.AddDays(-DiasVencimento.Value);

                    if (filtro.Invalida.HasValue && !filtro.Invalida.Value)
                    {
                        // Vencida true matches references at or before the cut-off; Vencida false
                        // matches rows with no DataReferencia at all, not rows whose reference
                        // falls after the cut-off.
                        Expression<Func<ConvocacaoMotorista, Boolean>> exp6 = x => (filtro.Vencida.Value ? x.DataReferencia.HasValue && x.DataReferencia.Value <= dtAtual : !x.DataReferencia.HasValue)
                                                                                    && x.Status == "V" && x.Finalizado == "F";

                        if (filtroConvocacoes == null)
                            filtroConvocacoes = new EspecificacaoDireta<ConvocacaoMotorista>(exp6);
                        else
                            filtroConvocacoes |= new EspecificacaoDireta<ConvocacaoMotorista>(exp6);
                    }
                    else if (!filtro.Invalida.HasValue)
                    {
                        Expression<Func<ConvocacaoMotorista, Boolean>> exp6 = x => filtro.Vencida.Value ? x.DataReferencia.HasValue && x.DataReferencia.Value <= dtAtual
                                                                                                                        : !x.DataReferencia.HasValue;

                        if (filtroConvocacoes == null)
                            filtroConvocacoes = new EspecificacaoDireta<ConvocacaoMotorista>(exp6);
                        else
                            filtroConvocacoes |= new EspecificacaoDireta<ConvocacaoMotorista>(exp6);
                    }
                }

                // The group is ANDed in only when at least one sub-criterion was added; otherwise
                // it imposes nothing.
                if (filtroConvocacoes != null)
                {
                    if (porTodos == null)
                        porTodos = filtroConvocacoes;
                    else
                        porTodos &= filtroConvocacoes;
                }

                //Filtra para convocacoes validas somente
                if (filtro.Invalida.HasValue && !filtro.Invalida.Value)
                {
                    // With Invalida false, Status "V" is also required at top level, even when no
                    // sub-criterion was given.
                    Expression<Func<ConvocacaoMotorista, Boolean>> exp8 = x => x.Status == "V";

                    if (porTodos == null)
                        porTodos = new EspecificacaoDireta<ConvocacaoMotorista>(exp8);
                    else
                        porTodos &= new EspecificacaoDireta<ConvocacaoMotorista>(exp8);
                }
            }

            //Filtro por chamada
            if (filtro.Chamadas != null && filtro.Chamadas.Any())
            {
                Expression<Func<ConvocacaoMotorista, Boolean>> expChamadas = null;

                // Sorting makes the OR chain follow the order 1, 2, 3 whatever the input order.
                // Values other than 1, 2 or 3 add no alternative.
                foreach (var tipo in filtro.Chamadas.OrderBy(x => x))
                {
                    if (expChamadas == null)
                    {
                        // A call type matches when that call's date is set and equals
                        // DataReferencia; for example, type 2 selects convocations whose reference
                        // date is the second call date.
                        if (tipo == 1)
                            expChamadas = v => v.DataPrimeiraChamada != null && v.DataReferencia == v.DataPrimeiraChamada;
                        else if (tipo == 2)
                            expChamadas = v => v.DataSegundaChamada != null && v.DataReferencia == v.DataSegundaChamada;
                        else if (tipo == 3)
                            expChamadas = v => v.DataTerceiraChamada != null && v.DataReferencia == v.DataTerceiraChamada;
                    }
                    else
                    {
                        if (tipo == 1)
                            expChamadas = expChamadas.Compose(v => v.DataPrimeiraChamada != null && v.DataReferencia == v.DataPrimeiraChamada, Expression.Or);
                        else if (tipo == 2)
                            expChamadas = expChamadas.Compose(v => v.DataSegundaChamada != null && v.DataReferencia == v.DataSegundaChamada, Expression.Or);
                        else if (tipo == 3)
                            expChamadas = expChamadas.Compose(v => v.DataTerceiraChamada != null && v.DataReferencia == v.DataTerceiraChamada, Expression.Or);
                    }


                }

                if (porTodos == null)
                    porTodos = new EspecificacaoDireta<ConvocacaoMotorista>(expChamadas);
                else
                    porTodos &= new EspecificacaoDireta<ConvocacaoMotorista>(expChamadas);
            }

            //Filtro por periodo
            if (filtro.DataDe != null && filtro.DataAte != null)
            {
                // Both bounds must be set; if only one of DataDe or DataAte has a value, no period
                // restriction is applied.
                var dtDe = filtro.DataDe.Value;

                // Moves the upper bound to the last minute of DataAte's day: a DataAte at midnight
                // becomes 23:59 of that day. DataAbertura values later than 23:59:00, such as
                // 23:59:30, fall outside.
                var dtAte = filtro.DataAte.Value.AddDays(1).AddMinutes(-1);

                if (porTodos == null)
                    porTodos = new EspecificacaoDireta<ConvocacaoMotorista>(cg => cg.DataAbertura >= dtDe);
                else
                    porTodos &= new EspecificacaoDireta<ConvocacaoMotorista>(cg => cg.DataAbertura >= dtDe);

                // Applied without a null check because porTodos is already non-null after the
                // lower-bound step.
                porTodos &= new EspecificacaoDireta<ConvocacaoMotorista>(cg => cg.DataAbertura <= dtAte);
            }

            // Keeps the return value non-null for callers.
            if (porTodos == null)
                porTodos = new Dominio.Geral.Especificacoes.VerdadeiroEspecificacao<ConvocacaoMotorista>();

            return porTodos;
        }

        /// <summary>
        /// Filters alarm links by occurrence and by operation description. Each list becomes an OR
        /// chain of exact string matches, and the two chains are ANDed when both are given. A null
        /// or empty list adds no restriction; with neither list the result is a
        /// VerdadeiroEspecificacao.
        /// </summary>
        public static IEspecificacao<VinculoConvocacaoAlarme> CarregarFiltroConvocacaoVinculo(List<string> listAlarmes, List<string> listOperacoes)
        {
            Especificacao<VinculoConvocacaoAlarme> porTodos = null;

            Expression<Func<VinculoConvocacaoAlarme, Boolean>> exp2 = null;
            if (listAlarmes != null && listAlarmes.Any())
            {
                foreach (var oco in listAlarmes)
                {
                    if (exp2 == null)
                        exp2 = v => v.Ocorrencia.Equals(oco);
                    else
                        exp2 = exp2.Compose(v => v.Ocorrencia.Equals(oco), Expression.Or);
                }

                porTodos = new EspecificacaoDireta<VinculoConvocacaoAlarme>(exp2);
            }

            if (listOperacoes != null && listOperacoes.Any())
            {
                Expression<Func<VinculoConvocacaoAlarme, Boolean>> exp3 = null;

                foreach (var ope in listOperacoes)
                {
                    if (exp3 == null)
                        exp3 = v => v.Operacoes.Descricao.Equals(ope);
                    else
                        exp3 = exp3.Compose(v => v.Operacoes.Descricao.Equals(ope), Expression.Or);
                }

                if (porTodos == null)
                    porTodos = new EspecificacaoDireta<VinculoConvocacaoAlarme>(exp3);
                else
                    porTodos &= new EspecificacaoDireta<VinculoConvocacaoAlarme>(exp3);
            }

            if (porTodos == null)
                porTodos = new Dominio.Geral.Especificacoes.VerdadeiroEspecificacao<VinculoConvocacaoAlarme>();

            return porTodos;
        }

        public static IEspecificacao<TipoAlarmeMotorista> CarregarTiposAlarmesMotoristas(int codigoEmpresa)
        {
            // Limits the company's alarm types to those whose Apagado flag is "F".
            return new EspecificacaoDireta<TipoAlarmeMotorista>(tam => tam.CodigoEmpresa == codigoEmpresa && tam.Apagado == "F");
        }

        /// <summary>
        /// Matches alarm types whose event code is in the list. An empty list matches no alarm
        /// type.
        /// </summary>
        public static IEspecificacao<TipoAlarmeMotorista> CarregarTiposAlarmesMotoristasPorCodigo(IEnumerable<int> listaAlarmes)
        {
            Especificacao<TipoAlarmeMotorista> porTodos = null;

            Expression<Func<TipoAlarmeMotorista, Boolean>> exp2 = null;

            // Builds one OR alternative per event code, with each lambda capturing its own codev.
            foreach (var codev in listaAlarmes)
            {
                if (exp2 == null)
                    exp2 = v => v.CodigoAlarmeEvento.Equals(codev);
                else
                    exp2 = exp2.Compose(v => v.CodigoAlarmeEvento.Equals(codev), Expression.Or);
            }

            if (exp2 == null)
                exp2 = v => false;

            if (porTodos == null)
                porTodos = new EspecificacaoDireta<TipoAlarmeMotorista>(exp2);
            else
                porTodos &= new EspecificacaoDireta<TipoAlarmeMotorista>(exp2);


            return porTodos;
        }

        /// <summary>
        /// Applies the same test on DataFechamento as CarregarConvocacoesMotoristasAtivas, keyed on
        /// the driver's registration instead of the company.
        /// </summary>
        public static IEspecificacao<ConvocacaoMotorista> CarregarConvocacoesMotorista(string codigoMotorista)
        {
            return new EspecificacaoDireta<ConvocacaoMotorista>(cm => cm.MatriculaMotorista == codigoMotorista && !cm.DataFechamento.HasValue);
        }

        public static IEspecificacao<Contexto.Motoristas.Entidades.Operacoes> CarregarOperacoesPorEmpresa(Int32 codigoEmpresa)
        {
            return new EspecificacaoDireta<Contexto.Motoristas.Entidades.Operacoes>(o => o.CodigoEmpresa == codigoEmpresa);
        }

        public static IEspecificacao<VinculoConvocacaoAlarme> CarregarVinculoAlarmePorConvocacao(Int32 codigoConvocacao)
        {
            // The enum descriptions are resolved once, outside the expression, so the predicate
            // compares against plain string values.
            var condicaoAlarmeVinculado = CondicaoAlarmeVinculado.NaoApagado.Descricao();
            var condicaoAlarmeReprocessado = StatusAlarme.Deletado.Descricao();

            // A link qualifies only if all of these hold: it belongs to the convocation, its
            // Apagado equals the NaoApagado description, neither the link nor its alarm has the
            // Deletado status description, and the alarm's Estornado is "F".
            return new EspecificacaoDireta<VinculoConvocacaoAlarme>(o => o.CodigoConvocacaoMotorista == codigoConvocacao
                && o.Apagado == condicaoAlarmeVinculado && o.Status != condicaoAlarmeReprocessado
                && o.VeiculoAlarme.Estornado.Equals("F") && o.VeiculoAlarme.Status != condicaoAlarmeReprocessado);
        }

        /// <summary>
        /// Matches every attachment whose parent convocation code is the given one.
        /// </summary>
        public static IEspecificacao<AnexoConvocacao> CarregarAnexosPorConvocacao(Int32 codigoConvocacao)
        {
            return new EspecificacaoDireta<AnexoConvocacao>(o => o.CodigoConvocacaoMotorista == codigoConvocacao);
        }

        /// <summary>
        /// Matches an attachment by its own Codigo rather than by its convocation.
        /// </summary>
        public static IEspecificacao<AnexoConvocacao> CarregarAnexosPorCodigo(Int32 codigo)
        {
            return new EspecificacaoDireta<AnexoConvocacao>(o => o.Codigo == codigo);
        }
    }
}
