/*
 * Inserts the user log entity carried by the command and saves it at once, answering with a
 * RespostaComando. The constructor's context is kept for the handler's lifetime, a fresh
 * repository is built over it on each call, and Dispose releases that context, so the handler must
 * not be used after disposal. Entity validation failures become a logged message and a fixed error
 * response, while any other exception from adding or saving is not caught and reaches the caller.
 */
using Contexto.Comum.DB;
using Contexto.Comum.Entidades;
using Dominio.Autenticador.Especificacao.Comandos;
using InfraEstrutura;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS.Dominio;
using InfraEstrutura.Geral.Dominio.Contexto;
using System;
using System.Data.Entity.Validation;
using System.Transactions;

namespace Dominio.Autenticador.Especificacao.Comandos.ManipulacaoComando
{
    /// <summary>
    /// Handles GravarUsuarioLogComando by inserting the log entity carried by the command.
    /// </summary>
    [ActiveClassUnityCommandHandler]
    internal class GravarUsuarioLogManipulacaoComando : IManipuladorComando<GravarUsuarioLogComando>, IDisposable
    {
        private IContextoComandoDominio<ContextoComum> _contextoAtual = null;

        private object sync = new object();

        public GravarUsuarioLogManipulacaoComando(IContextoComandoDominio<ContextoComum> contextoAtual)
        {
            _contextoAtual = contextoAtual;
        }

        public object Executar(GravarUsuarioLogComando comando)
        {
            lock (sync)
            {
                try
                {
                    RepositorioComandoDominio<UsuarioAutenticadorLog, ContextoComum> repositorio = new RepositorioComandoDominio<UsuarioAutenticadorLog, ContextoComum>(_contextoAtual);
                    // comando.Log is added as it arrives, with no defaults filled in here, so
                    // missing or invalid fields surface as the validation exception handled below
                    // when saving.
                    repositorio.Adicionar(comando.Log);

                    repositorio.SaveChanges();
                    return new RespostaComando()
                    {
                        Sucesso = true,
                        MensagemSucesso = "Ok",
                    };
                }
                catch (DbEntityValidationException e)
                {
                    // Starts empty, so if EntityValidationErrors has no entries the logged
                    // exception carries an empty message.
                    var errors = string.Empty;

                    foreach (DbEntityValidationResult eve in e.EntityValidationErrors)
                    {
                        // Assigning instead of appending means that, with several invalid
                        // entities, only the last one's header and errors reach the log.
                        errors = string.Format("A entidade do tipo: \"{0}\" no status \"{1}\" possui os seguintes errors de validação:", eve.Entry.Entity.GetType().Name, eve.Entry.State);
                        foreach (DbValidationError ve in eve.ValidationErrors)
                        {
                            // Each property error is appended as "- Propriedade: \"X\", Erro:
                            // \"Y\"" with no separator between entries.
                            errors += string.Format("- Propriedade: \"{0}\", Erro: \"{1}\"", ve.PropertyName, ve.ErrorMessage);
                        }
                    }
                    // The text is wrapped in a new Exception only to hand it to Logger.Error; that
                    // exception is never thrown.
                    Logger.Error(new Exception(errors));
                    // The caller receives a fixed message; the detailed validation text goes only
                    // to the log.
                    return new RespostaComando()
                    {
                        Sucesso = false,
                        MensagemErro = "Erro ao salvar aplicativo;"
                    };
                }
            }
        }

        public IContextoTransacao BeginTransaction(IsolationLevel isolationLevel = IsolationLevel.ReadUncommitted)
        {
           throw new NotImplementedException();
        }

        public bool PossuiTransacaoAberta()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Disposes the context received in the constructor, so the handler ends that context's
        /// life along with its own.
        /// </summary>
        public void Dispose()
        {
            if (_contextoAtual != null)
                _contextoAtual.Dispose();
        }
    }
}
