/*
 * Saves the weekday schedule of a route. The command names a temporary route (SetorRotaTemp), but
 * the schedule is stored against the permanent route that record points to through CodigoNovaRota,
 * found with the EspecificacaoEditorRotas.CarregarAgendaRota specification. An existing
 * SetorRotaAgenda is updated in place; otherwise a new one is added, and SaveChanges is called
 * explicitly in both cases. Each day is stored as "T" or "F" from the Selecionado flag of the
 * matching DiasSemana entry. Failures are logged and turned into response objects with fixed
 * Portuguese messages.
 */
namespace Dominio.EditorRotas.Comandos.ManipuladorComandos
{
    using System;
    using System.Data.Entity.Validation;
    using System.Linq;
    using System.Transactions;

    using Contexto.EditorRotas.DB;
    using Contexto.EditorRotas.Entidades;

    using Dominio.EditorRotas.Especificacao;

    using InfraEstrutura;
    using InfraEstrutura.Geral;
    using InfraEstrutura.Geral.CQRS;
    using InfraEstrutura.Geral.CQRS.Comando;
    using InfraEstrutura.Geral.Dominio.Contexto;

    [ActiveClassUnityCommandHandler]
    public class SalvarAgendaRotaManipuladorComando : ManipuladorComandoGenerico<SalvarAgendaRotaComando, ContextoEditorRotas>
    {
        /// <summary>
        /// Passes the same transaction settings as the other handlers:
        /// RepositorioTipoComandoTransacao.Sim with Serializable isolation.
        /// </summary>
        public SalvarAgendaRotaManipuladorComando(IContextoComandoDominio<ContextoEditorRotas> contexto)
            : base(contexto, RepositorioTipoComandoTransacao.Sim, IsolationLevel.Serializable)
        {
        }
        
        public override IRespostaComando ExecutarComando(SalvarAgendaRotaComando comando)
        {
            try
            {
                // comando.Agenda.CodigoRota is read as the code of a SetorRotaTemp, not of the
                // permanent route. If CarregarPorCodigo returns null, reading CodigoNovaRota
                // throws, and the general catch returns the failure response.
                SetorRotaTemp rotaTemp = this.Repositorio.CarregarPorCodigo<SetorRotaTemp>(comando.Agenda.CodigoRota);
                // Without CodigoNovaRota the temporary route has no permanent counterpart to
                // schedule, and this is reported as "Rota não encontrada." without writing
                // anything.
                if (rotaTemp.CodigoNovaRota.HasValue)
                {
                    // FirstOrDefault takes at most one schedule; if the specification matches
                    // several rows, only the first is changed.
                    SetorRotaAgenda agenda = this.Repositorio.CarregarPorEspecificacoes(
                        EspecificacaoEditorRotas.CarregarAgendaRota(rotaTemp.CodigoNovaRota.Value)
                    ).FirstOrDefault();

                    if (agenda == null)
                    {
                        // Each day uses First, which throws InvalidOperationException when
                        // DiasSemana lacks that DayOfWeek; the general catch then turns this into
                        // the failure response. Example: Monday Selecionado true and Sunday false
                        // give Segunda = "T" and Domingo = "F".
                        agenda = new SetorRotaAgenda()
                        {
                            CodigoRota = rotaTemp.CodigoNovaRota.Value,
                            Domingo = comando.Agenda.DiasSemana.First(x => x.DiaSemana == DayOfWeek.Sunday).Selecionado ? "T" : "F",
                            Segunda = comando.Agenda.DiasSemana.First(x => x.DiaSemana == DayOfWeek.Monday).Selecionado ? "T" : "F",
                            Terca = comando.Agenda.DiasSemana.First(x => x.DiaSemana == DayOfWeek.Tuesday).Selecionado ? "T" : "F",
                            Quarta = comando.Agenda.DiasSemana.First(x => x.DiaSemana == DayOfWeek.Wednesday).Selecionado ? "T" : "F",
                            Quinta = comando.Agenda.DiasSemana.First(x => x.DiaSemana == DayOfWeek.Thursday).Selecionado ? "T" : "F",
                            Sexta = comando.Agenda.DiasSemana.First(x => x.DiaSemana == DayOfWeek.Friday).Selecionado ? "T" : "F",
                            Sabado = comando.Agenda.DiasSemana.First(x => x.DiaSemana == DayOfWeek.Saturday).Selecionado ? "T" : "F"
                        };

                        this.Repositorio.Adicionar(agenda);
                    }
                    else
                    {
                        // Uses the same day-by-day mapping as the creation branch, so both
                        // branches store identical "T"/"F" values for the same input.
                        agenda.Domingo = comando.Agenda.DiasSemana.First(x => x.DiaSemana == DayOfWeek.Sunday).Selecionado ? "T" : "F";
                        agenda.Segunda = comando.Agenda.DiasSemana.First(x => x.DiaSemana == DayOfWeek.Monday).Selecionado ? "T" : "F";
                        agenda.Terca = comando.Agenda.DiasSemana.First(x => x.DiaSemana == DayOfWeek.Tuesday).Selecionado ? "T" : "F";
                        agenda.Quarta = comando.Agenda.DiasSemana.First(x => x.DiaSemana == DayOfWeek.Wednesday).Selecionado ? "T" : "F";
                        agenda.Quinta = comando.Agenda.DiasSemana.First(x => x.DiaSemana == DayOfWeek.Thursday).Selecionado ? "T" : "F";
                        agenda.Sexta = comando.Agenda.DiasSemana.First(x => x.DiaSemana == DayOfWeek.Friday).Selecionado ? "T" : "F";
                        agenda.Sabado = comando.Agenda.DiasSemana.First(x => x.DiaSemana == DayOfWeek.Saturday).Selecionado ? "T" : "F";

                        this.Repositorio.Atualizar(agenda);
                    }

                    // Runs once after either branch, so the Adicionar or Atualizar change is
                    // written here; a DbEntityValidationException raised here lands in the first
                    // catch.
                    this.Repositorio.SaveChanges();
                }
                else
                {
                    return new RespostaComandoGenerico<string>
                    {
                        IsSucesso = false,
                        Mensagem = "Rota não encontrada."
                    };
                }

                return new RespostaComandoGenerico<string>
                {
                    IsSucesso = true,
                    Mensagem = "Agenda da rota salva com sucesso"
                };

            }
            catch (DbEntityValidationException ex)
            {
                string msg = string.Empty;

                foreach (var eve in ex.EntityValidationErrors)
                {
                    // As in the other handlers, each entity's header overwrites msg, so only the
                    // last failing entity's errors reach the log.
                    msg = string.Format("A entidade do tipo: \"{0}\" no status \"{1}\" possui os seguintes errors de validação:", eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        msg += string.Format("- Propriedade: \"{0}\", Erro: \"{1}\"", ve.PropertyName, ve.ErrorMessage);
                    }
                }

                Logger.Error(new Exception(msg));

                // The caller sees a fixed message pointing to the error log, not the validation
                // details.
                return new RespostaComandoGenerico<string>
                {
                    IsSucesso = false,
                    Mensagem = "Erro ao salvar a agenda da rota. Consulte o elmah.",
                };
            }
            catch (Exception exc)
            {
                Logger.Error(exc);

                return new RespostaComandoGenerico<string>
                {
                    IsSucesso = false,
                    Mensagem = "Erro ao salvar a agenda da rota. Consulte o elmah.",
                };
            }
        }
    }
}
