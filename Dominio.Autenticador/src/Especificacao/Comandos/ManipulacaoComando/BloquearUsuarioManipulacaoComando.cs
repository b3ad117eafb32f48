/*
 * Flips the blocked flag of an authenticator user, found by the command's user code, between "T"
 * and "F", and saves it through a repository built on the injected context. The response always
 * reports success, even when no user matched the code. The handler owns the injected context and
 * releases it in Dispose.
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
    [ActiveClassUnityCommandHandler]
    public class BloquearUsuarioManipulacaoComando : IManipuladorComando<BloquearUsuarioComando>, IDisposable
    {
        /// <summary>
        /// Injected context that every repository in Executar is built on; Dispose releases it.
        /// </summary>
        private IContextoComandoDominio<ContextoComum> _contextoAtual = null;

        private object sync = new object();

        public BloquearUsuarioManipulacaoComando(IContextoComandoDominio<ContextoComum> contexto)
        {
            _contextoAtual = contexto;
        }

        public object Executar(BloquearUsuarioComando comando)
        {
            // Serialises Executar calls made on this same handler instance.
            lock (sync)
            {
                RepositorioComandoDominio<UsuarioAutenticador, ContextoComum> UsuarioAutenticadors = new RepositorioComandoDominio<UsuarioAutenticador, ContextoComum>(_contextoAtual);

                UsuarioAutenticador usuarioAutenticador = UsuarioAutenticadors.CarregarPorCodigo(comando.CodigoUsuario);

                if (usuarioAutenticador != null)
                {
                    // "T" becomes "F"; any other stored value, including "F" or null, becomes "T",
                    // so two calls restore the original "T" or "F".
                    usuarioAutenticador.Bloqueado = usuarioAutenticador.Bloqueado == "T" ? "F" : "T";
                    UsuarioAutenticadors.Atualizar(usuarioAutenticador);
                }

                // Runs even when no user was loaded, so an unknown code still reaches the success
                // response below.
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

        /// <summary>
        /// Disposing the handler also disposes the shared context, so the handler must not be used
        /// after this.
        /// </summary>
        public void Dispose()
        {
            if (_contextoAtual != null)
                _contextoAtual.Dispose();
        }
    }
}
