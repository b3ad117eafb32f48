/*
 * Adds one link row tying a user code to an application code, with the Guid taken from the
 * command's Grid. Executar runs under a lock, creates a repository over the injected context, adds
 * the row and saves it at once. Entity validation failures are logged with each property error and
 * turned into a failure response; other exceptions leave the method. BeginTransaction records the
 * transaction it creates for PossuiTransacaoAberta, but Executar does not use it.
 */
#region Referencias

using System;
using System.Data.Entity.Validation;
using Contexto.Comum.DB;
using Contexto.Comum.Entidades;
using InfraEstrutura;
using InfraEstrutura.Geral;
using System.Transactions;
using InfraEstrutura.Geral.CQRS;
using InfraEstrutura.Geral.CQRS.Dominio;
using InfraEstrutura.Geral.Dominio.Contexto;

#endregion

namespace Dominio.Autenticador.Especificacao.Comandos.ManipulacaoComando
{
    [ActiveClassUnityCommandHandler]
    public class SalvarVinculoUsuarioAplicativoManipulacaoComando : IManipuladorComando<SalvarVinculoUsuarioAplicativoComando>
    {
        private IContextoComandoDominio<ContextoComum> _contextoAtual = null;
        private IContextoTransacao _transacao = null;

        /// <summary>
        /// Makes calls to Executar on the same instance run one at a time.
        /// </summary>
        private object sync = new object();

        public SalvarVinculoUsuarioAplicativoManipulacaoComando(IContextoComandoDominio<ContextoComum> contexto)
        {
            _contextoAtual = contexto;
        }

        public object Executar(SalvarVinculoUsuarioAplicativoComando comando)
        {
            lock (sync)
            {
                try
                {
                    var repositorioVinculoUsuarioAplicativo = new RepositorioComandoDominio<VinculoUsuarioAplicativo, ContextoComum>(_contextoAtual);
                    // No lookup is done first, so each call adds a new row for the pair.
                    repositorioVinculoUsuarioAplicativo.Adicionar(new VinculoUsuarioAplicativo
                    {
                        CodigoAplicativo = comando.CodigoApp,
                        CodigoUsuario = comando.CodigoUsuario,
                        Guid = comando.Grid
                    });

                    // Saves immediately, outside any transaction this handler opens.
                    repositorioVinculoUsuarioAplicativo.SaveChanges();

                    return new RespostaComando { Sucesso = true, MensagemSucesso = "Ok" };
                }
                catch (DbEntityValidationException e)
                {
                    var errors = string.Empty;
                    foreach (var eve in e.EntityValidationErrors)
                    {
                        // Names the failing entity type and state; the loop below appends each
                        // property error.
                        errors = string.Format("A entidade do tipo: \"{0}\" no status \"{1}\" possui os seguintes errors de validação:",
                            eve.Entry.Entity.GetType().Name, eve.Entry.State);

                        foreach (var ve in eve.ValidationErrors)
                        {
                            errors += string.Format("- Propriedade: \"{0}\", Erro: \"{1}\"", ve.PropertyName, ve.ErrorMessage);
                        }
                    }

                    Logger.Error(new Exception(errors));
                    // The caller gets a fixed message; the details go to the log.
                    return new RespostaComando { Sucesso = false, MensagemErro = "Erro ao salvar aplicativo;" };
                }
            }
        }

        public IContextoTransacao BeginTransaction(IsolationLevel isolationLevel = IsolationLevel.ReadUncommitted)
        {
            // Stores the transaction so PossuiTransacaoAberta reports true afterwards.
            _transacao = new ContextoTransacao<ContextoComum>(_contextoAtual, isolationLevel);
            return _transacao;
        }

        public bool PossuiTransacaoAberta()
        {
            return _transacao != null;
        }

        /// <summary>
        /// Releases the injected context; any transaction from BeginTransaction is not disposed
        /// here.
        /// </summary>
        public void Dispose()
        {
            if (_contextoAtual != null)
                _contextoAtual.Dispose();
        }
    }
}
