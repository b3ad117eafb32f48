/*
 * Marks a task as deleted rather than removing its row. The Tarefa is loaded by code and its
 * status and status name are set to Excluida. When a fiscal is assigned, a FiscolAppLastModified
 * entry is added for that user and a content-updated notice is sent to them. Two repositories are
 * built over the same injected context, one for tasks and one for LastModified entries, and each
 * is saved separately. Validation failures and other exceptions are logged and turned into a
 * failure response instead of being thrown.
 */
using Contexto.DemandaTarefa.DB;
using Dominio.DemandaTarefa.Enumeradores;
using Contexto.DemandaTarefa.Entidades;
using Contexto.DemandaTarefa.Entidades.FiscolApp;
using Contexto.DemandaTarefa.Tipos;
using Dominio.DemandaTarefa.ComandosHandlers.Comandos;
using Dominio.DemandaTarefa.Eventos;
using Dominio.DemandaTarefa.Eventos.EventosHandlers;
using Dominio.DemandaTarefa.ObjetoValor.Rest.GCM;
using Infraestrutura.Geral.Helper;
using InfraEstrutura;
using InfraEstrutura.Geral;
using System;

namespace Dominio.DemandaTarefa.Comandos.ManipuladorComando
{
    [ActiveClassUnityCommandHandler]
    public class ExcluirTarefaManipulacaoComando : IManipuladorComando<ExcluirTarefaComando>
    {
        /// <summary>
        /// Injected context; both repositories built in Executar wrap it, and Dispose releases it,
        /// so it must not be used after the handler is disposed.
        /// </summary>
        private InfraEstrutura.Geral.Dominio.Contexto.IContextoComandoDominio<ContextoDemandaTarefa> _contexto;

        public ExcluirTarefaManipulacaoComando(InfraEstrutura.Geral.Dominio.Contexto.IContextoComandoDominio<ContextoDemandaTarefa> contexto)
        {
            _contexto = contexto;
        }

        public object Executar(ExcluirTarefaComando comando)
        {
            try
            {
                var repositorioTarefa = new InfraEstrutura.Geral.CQRS.Dominio.RepositorioComandoDominio<Tarefa, ContextoDemandaTarefa>(this._contexto);
                var repositorioLastModified = new InfraEstrutura.Geral.CQRS.Dominio.RepositorioComandoDominio<FiscolAppLastModified, ContextoDemandaTarefa>(this._contexto);

                var query = repositorioTarefa.CarregarPorCodigo(comando.CodigoTarefa);

                // When no task has this code, nothing is written, and the success response below
                // is still returned with a null Objeto.
                if (query != null)
                {
                    query.Status = StatusTarefa.Excluida;
                    // NomeStatus stores the enum's description text, so it stays in step with
                    // Status.
                    query.NomeStatus = ((StatusTarefa)StatusTarefa.Excluida).Descricao();

                    // Only a task assigned to a fiscal (code above zero) gets a LastModified entry
                    // and a notice, because both are addressed to that user.
                    if (query.CodigoFiscal > 0)
                    {
                        repositorioLastModified.Adicionar(new FiscolAppLastModified()
                        {
                            CodigoTarefa = query.Codigo,
                            CodigoUsuario = query.CodigoFiscal,
                            TipoInformacao = TiposInformacoesModificadas.Tarefa,
                            DataHora = DateTime.Now.Truncate(TimeSpan.FromMilliseconds(10))
                        });

                        // The notice is sent before either SaveChanges, so it has already gone out
                        // if a save below throws.
                        GestaoEventosGCMFiscolApp.Instance.EnviarMensagemFiscolAppPorFiscal(new AvisoConteudoAtualizado(TiposEventosFiscolAppGcm.Tarefa.Descricao()), 
                            query.CodigoFiscal,
                            TiposAtualizacoesFiscolApp.Tarefa.Descricao());

                        repositorioLastModified.SaveChanges();
                    }

                    repositorioTarefa.Atualizar(query);
                    repositorioTarefa.SaveChanges();
                }

                return new RespostaComando() { Objeto = query, MensagemSucesso = "Tarefa excluida com sucesso", Sucesso = true };
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                // Builds one log text from the validation errors. For an entity with two invalid
                // properties, the header naming its type and state is followed by two "-
                // Propriedade: ..., Erro: ..." parts with no separator between them.
                string retorno = string.Empty;

                foreach (var errors in dbEx.EntityValidationErrors)
                {
                    retorno =
                        string.Format("A entidade do tipo: \"{0}\" no status \"{1}\" possui os seguintes errors de validação:",
                        errors.Entry.Entity.GetType().Name,
                        errors.Entry.State);

                    foreach (var erro in errors.ValidationErrors)
                        retorno += string.Format("- Propriedade: \"{0}\", Erro: \"{1}\"", erro.PropertyName, erro.ErrorMessage);
                }

                Logger.Error(new Exception(retorno));
                // The caller gets only a generic message; the validation detail goes to the log.
                return new RespostaComando() { Sucesso = false, MensagemErro = "Erro ao excluir a tarefa, consulte o Elmah" };
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new RespostaComando() { Sucesso = false, MensagemErro = "Erro ao excluir a tarefa, consulte o Elmah" };
            }
        }

        public InfraEstrutura.Geral.IContextoTransacao BeginTransaction(System.Transactions.IsolationLevel isolationLevel = System.Transactions.IsolationLevel.Serializable)
        {
            throw new NotImplementedException();
        }

        public bool PossuiTransacaoAberta()
        {
            throw new NotImplementedException();
        }

        public void Dispose()
        {
            if (_contexto != null)
                _contexto.Dispose();
        }
    }
}
