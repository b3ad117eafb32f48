/*
 * Removes the FiscolAppLastModified records that match a user, a date/time and a task. When the
 * command carries one information type it filters by that type, and otherwise by its list of
 * types. The matches are loaded through a specification, removed as a range and saved. The result
 * is reported as a RespostaComando with a success flag instead of being thrown. The handler can
 * also open a transaction on its context and disposes that context.
 */
namespace Dominio.DemandaTarefa.Comandos.ManipuladorComando
{
    using System;
    using Contexto.DemandaTarefa.DB;
    using Contexto.DemandaTarefa.Entidades.FiscolApp;
    using InfraEstrutura;
    using InfraEstrutura.Geral;
    using InfraEstrutura.Geral.CQRS.Dominio;
    using InfraEstrutura.Geral.Dominio.Contexto;
    using RestEspecificacoes = Especificacao.RestEspeficicacao;

    [ActiveClassUnityCommandHandler]
    public class RemoverLastModifiedTarefaManipulacaoComando : IManipuladorComando<RemoverLastModifiedTarefaComando>, IDisposable
    {
        /// <summary>
        /// Injected context shared by the repository built in Executar and by any transaction from
        /// BeginTransaction; Dispose disposes it, so the handler must not be reused afterwards.
        /// </summary>
        private IContextoComandoDominio<ContextoDemandaTarefa> _contexto;

        public RemoverLastModifiedTarefaManipulacaoComando(IContextoComandoDominio<ContextoDemandaTarefa> contexto)
        {
            _contexto = contexto;
        }

        public object Executar(RemoverLastModifiedTarefaComando comando)
        {
            try
            {
                // A new repository is built on each call over the same context, so removals,
                // SaveChanges and an open transaction all act on one unit of work.
                var repositorioDominio = new RepositorioComandoDominio<FiscolAppLastModified, ContextoDemandaTarefa>(_contexto);

                // The single TipoInformacao wins when present; TiposInformacoes is used only when
                // TipoInformacao is null.
                if (comando.TipoInformacao.HasValue)
                {
                    repositorioDominio.RemoverRange(repositorioDominio.CarregarPorEspecificacoes(RestEspecificacoes.CarregarPorUsuarioDataETarefa(comando.CodigoUsuario, comando.DataHora, comando.TipoInformacao.Value, comando.CodigoTarefa)));
                }
                else
                {
                    repositorioDominio.RemoverRange(repositorioDominio.CarregarPorEspecificacoes(RestEspecificacoes.CarregarPorUsuarioDataETarefa(comando.CodigoUsuario, comando.DataHora, comando.TiposInformacoes, comando.CodigoTarefa)));
                }

                repositorioDominio.SaveChanges();

                return new RespostaComando
                {
                    Sucesso = true,
                    MensagemSucesso = "LastModified Removidos!",
                    Objeto = null
                };
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException exception)
            {
                // Text is assembled from the validation errors: a header naming the entity type
                // and its state, then one "- Propriedade/Erro" segment per failing property.
                var str = string.Empty;

                foreach (var validationResult in exception.EntityValidationErrors)
                {
                    str = string.Format(
                        "A entidade do tipo: \"{0}\" no status \"{1}\" possui os seguintes errors de validação:",
                        validationResult.Entry.Entity.GetType().Name, validationResult.Entry.State);

                    foreach (var validationError in validationResult.ValidationErrors)
                    {
                        str += string.Format(
                            "- Propriedade: \"{0}\", Erro: \"{1}\"",
                            validationError.PropertyName, validationError.ErrorMessage);
                    }
                }

                // The text is wrapped in a new Exception so Logger.Error receives the same kind of
                // argument as in the general catch.
                Logger.Error(new System.Exception(str));
                // The caller gets only user, date and task; the validation details go to the log
                // alone.
                return new RespostaComando { Sucesso = false, MensagemErro = string.Format("Erro ao remover last modified para usuário {0}, data {1} e tarefa {2}", comando.CodigoUsuario, comando.DataHora, comando.CodigoTarefa) };
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new RespostaComando { Sucesso = false, MensagemErro = string.Format("Erro ao remover last modified para usuário {0}, data {1} e tarefa {2}", comando.CodigoUsuario, comando.DataHora, comando.CodigoTarefa) };
            }
        }

        #region "IDisposable"

        /// <summary>
        /// Transação sobre o contexto deste manipulador, aberta por quem o executa.
        /// </summary>
        private InfraEstrutura.Geral.IContextoTransacao _transacao;

        /// <summary>
        /// Defaults to ReadUncommitted; each call replaces the stored transaction with a new one
        /// over the same context.
        /// </summary>
        public InfraEstrutura.Geral.IContextoTransacao BeginTransaction(System.Transactions.IsolationLevel isolationLevel = System.Transactions.IsolationLevel.ReadUncommitted)
        {
            _transacao = new InfraEstrutura.Geral.CQRS.Dominio.ContextoTransacaoDominio<ContextoDemandaTarefa>(_contexto, isolationLevel);
            return _transacao;
        }

        /// <summary>
        /// Becomes true after the first BeginTransaction call, and nothing in this class resets it.
        /// </summary>
        public bool PossuiTransacaoAberta()
        {
            return _transacao != null;
        }

        /// <summary>
        /// Disposes the injected context, which also ends its use by anyone else holding the same
        /// instance.
        /// </summary>
        public void Dispose()
        {
            if (_contexto != null)
                _contexto.Dispose();
        }

        #endregion
    }
}
