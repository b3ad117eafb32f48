/*
 * Soft-deletes an authenticator user: the user is loaded by code, Apagado is set to "T" and the
 * change is saved, leaving the row in place. A new repository wraps the constructor's context on
 * each call, and Dispose releases that context. Setting the flag is idempotent, so applying the
 * command twice leaves the same state.
 */
using Contexto.Comum.DB;
using Contexto.Comum.Entidades;
using Dominio.Autenticador.Especificacao.Comandos;
using InfraEstrutura;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS.Dominio;
using InfraEstrutura.Geral.Dominio.Contexto;
using System;
using System.Transactions;

namespace Dominio.Autenticador.Especificacao.Comandos.ManipulacaoComando
{
    /// <summary>
    /// Handles RemoverUsuarioComando with a soft delete of the authenticator user.
    /// </summary>
    [ActiveClassUnityCommandHandler]
    public class RemoverUsuarioManipulacaoComando : IManipuladorComando<RemoverUsuarioComando>, IDisposable
    {
        private IContextoComandoDominio<ContextoComum> _contextoAtual = null;

        private object sync = new object();

        public RemoverUsuarioManipulacaoComando(IContextoComandoDominio<ContextoComum> contexto)
        {
            _contextoAtual = contexto;
        }

        public object Executar(RemoverUsuarioComando comando)
        {
            lock (sync)
            {
                // Built per call over the shared context, so the lock taken above covers the load,
                // update and save as one step for this handler instance.
                RepositorioComandoDominio<UsuarioAutenticador, ContextoComum> UsuarioAutenticadors = new RepositorioComandoDominio<UsuarioAutenticador, ContextoComum>(_contextoAtual);

                UsuarioAutenticador usuarioAutenticador = UsuarioAutenticadors.CarregarPorCodigo(comando.CodigoUsuario);

                if (usuarioAutenticador != null)
                {
                    // The row is kept and flagged "T"; the blocked flag and user links are not
                    // changed.
                    usuarioAutenticador.Apagado = "T";
                    UsuarioAutenticadors.Atualizar(usuarioAutenticador);
                }

                // The response is success even when no user matches the code.
                UsuarioAutenticadors.SaveChanges();

                return new RespostaComando()
                {
                    Sucesso = true,
                    MensagemSucesso = "Ok",
                };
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

        public void Dispose()
        {
            // Disposes the context received in the constructor; the handler must not run again
            // after this.
            if (_contextoAtual != null)
                _contextoAtual.Dispose();
        }
    }
}
