/*
 * Marks a batch of stored tasks as sent. For each incoming task it loads the stored Tarefa by
 * code, adds a Tarefa_Add change entry for that task's fiscal, sends that fiscal an update notice
 * and updates the stored row. Both repositories are built over the injected context, and the task
 * changes are saved before the change entries. Any exception becomes a failed RespostaComando
 * instead of propagating. Dispose releases the injected context, so an instance is finished once
 * disposed.
 */
namespace Dominio.DemandaTarefa.Comandos.ManipuladorComando
{
    using Contexto.DemandaTarefa.DB;
    using Contexto.DemandaTarefa.Entidades;
    using Contexto.DemandaTarefa.Entidades.FiscolApp;
    using Contexto.DemandaTarefa.Tipos;
    using Dominio.DemandaTarefa.Enumeradores;
    using Dominio.DemandaTarefa.Eventos;
    using Dominio.DemandaTarefa.ObjetoValor;
    using Dominio.DemandaTarefa.ObjetoValor.Rest.GCM;
    using InfraEstrutura;
    using InfraEstrutura.Geral;
    using InfraEstrutura.Geral.CQRS.Dominio;
    using InfraEstrutura.Geral.Dominio.Contexto;
    using System;
    using System.Data.Entity.Validation;

    /// <summary>
    /// Classe de manipualador de comando para demanda tarefa domínio.
    /// </summary>
    [ActiveClassUnityCommandHandler]
    public class EnviarTarefasManipulacaoComando : IManipuladorComando<EnviarTarefasComando>, IDisposable
    {
        /// <summary>
        /// The _contexto
        /// </summary>
        private IContextoComandoDominio<ContextoDemandaTarefa> _contexto;

        /// <summary>
        /// Initializes a new instance of the <see cref="EnviarTarefasManipulacaoComando"/> class.
        /// </summary>
        /// <param name="contexto">The contexto.</param>
        public EnviarTarefasManipulacaoComando(IContextoComandoDominio<ContextoDemandaTarefa> contexto)
        {
            this._contexto = contexto;
            AutoMapper.Mapper.CreateMap<TarefaOV, Tarefa>();
        }

        /// <summary>
        /// Executars the specified comando.
        /// </summary>
        /// <param name="comando">The comando.</param>
        /// <returns>Retorna o Objeto com resposta da execução do comando.</returns>
        public object Executar(EnviarTarefasComando comando)
        {
            try {
                var repositorio = new RepositorioComandoDominio<Tarefa, ContextoDemandaTarefa>(this._contexto);
                var repositorioFiscolApp = new RepositorioComandoDominio<FiscolAppLastModified, ContextoDemandaTarefa>(this._contexto);
                // With an empty Tarefas list the loop does nothing, neither save has anything new
                // from it, and the result is still success.
                comando.Tarefas.ForEach(tarefa => 
                {
                    var tarefaAntiga = repositorio.CarregarPorCodigo(tarefa.Codigo);
                    // The change entry takes its task code and user from the stored task. Only
                    // Codigo and DataHoraFim are read from the incoming item.
                    repositorioFiscolApp.Adicionar(new FiscolAppLastModified { CodigoTarefa = tarefaAntiga.Codigo, CodigoUsuario = tarefaAntiga.CodigoFiscal, TipoInformacao = TiposInformacoesModificadas.Tarefa_Add, DataHora = DateTime.Now.Truncate(TimeSpan.FromMilliseconds(10)) });
                    // Notices go out inside the loop, one per task even when several tasks share a
                    // fiscal. They are sent before either SaveChanges, so they have already gone
                    // out if a later save throws.
                    GestaoEventosGCMFiscolApp.Instance.EnviarMensagemFiscolAppPorFiscal<AvisoConteudoAtualizado>(new AvisoConteudoAtualizado(TiposEventosFiscolAppGcm.Tarefa.Descricao()), tarefaAntiga.CodigoFiscal, TiposAtualizacoesFiscolApp.Tarefa.Descricao());

                    // Only these three fields change. DataHoraEnviado takes the plain current
                    // time, while the change entry above takes the Truncate result.
                    tarefaAntiga.StatusAgendamento = "T";
                    tarefaAntiga.DataHoraEnviado = DateTime.Now;
                    tarefaAntiga.DataHoraFim = tarefa.DataHoraFim;
                    repositorio.Atualizar(tarefaAntiga);
                });
                // Task updates are saved first and change entries second. If the first save
                // throws, the second is never reached.
                repositorio.SaveChanges();
                repositorioFiscolApp.SaveChanges();

                return new RespostaComando {
                    Objeto = null,
                    MensagemSucesso = "Tarefas enviadas com sucesso",
                    Sucesso = true
                };
            }
            catch (DbEntityValidationException e) {
                // Puts the entity type, its state and each failing property with its message into
                // one text. That text is logged wrapped in a new Exception, because the reply
                // itself only carries a generic message.
                string msnError = string.Empty;
                foreach (var error in e.EntityValidationErrors) {
                    msnError = string.Format("A entidade do tipo: \"{0}\" no status \"{1}\" possui os seguintes errors de validação:", error.Entry.Entity.GetType().Name, error.Entry.State);
                    foreach (var valErr in error.ValidationErrors) {
                        msnError += string.Format("- Propriedade: \"{0}\", Erro: \"{1}\"", valErr.PropertyName, valErr.ErrorMessage);
                    }
                }
                Logger.Error(new Exception(msnError));
                return new RespostaComando {
                    Sucesso = false,
                    MensagemErro = "Erro ao enviar as tarefas, consulte o Elmah"
                };
            }
            catch (Exception e) {
                Logger.Error(e);
                return new RespostaComando {
                    Sucesso = false,
                    MensagemErro = "Erro ao enviar as tarefas, consulte o Elmah"
                };
            }
        }

        /// <summary>
        /// Transação sobre o contexto deste manipulador, aberta por quem o executa.
        /// </summary>
        private InfraEstrutura.Geral.IContextoTransacao _transacao;

        public InfraEstrutura.Geral.IContextoTransacao BeginTransaction(System.Transactions.IsolationLevel isolationLevel = System.Transactions.IsolationLevel.ReadUncommitted)
        {
            // Keeps the transaction so PossuiTransacaoAberta can report it. ReadUncommitted is
            // used unless the caller passes another level.
            _transacao = new InfraEstrutura.Geral.CQRS.Dominio.ContextoTransacaoDominio<ContextoDemandaTarefa>(_contexto, isolationLevel);
            return _transacao;
        }

        public bool PossuiTransacaoAberta()
        {
            // True once BeginTransaction has run on this instance, since the field is assigned
            // nowhere else here.
            return _transacao != null;
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            // The handler disposes the context it was given, which every repository built in
            // Executar shares.
            if (this._contexto != null)
                this._contexto.Dispose();
        }
    }

}
