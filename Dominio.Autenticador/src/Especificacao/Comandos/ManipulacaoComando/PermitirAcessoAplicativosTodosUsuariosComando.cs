/*
 * Sets whether an application is open to all users from the command's value, converted with
 * ToStringBD, and saves it. The response returns the updated entity itself in Objeto. Calls on one
 * handler instance are serialised by its lock, and Dispose releases the injected context.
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
    public class PermitirAcessoAplicativosTodosUsuariosComando : IManipuladorComando<PermitirAcessoAplicativosComando>, IDisposable
    {
        /// <summary>
        /// Injected context that the repository is built on; Dispose releases it.
        /// </summary>
        private IContextoComandoDominio<ContextoComum> _contextoAtual = null;

        private object sync = new object();

        public PermitirAcessoAplicativosTodosUsuariosComando(IContextoComandoDominio<ContextoComum> contexto)
        {
            _contextoAtual = contexto;
        }

        public object Executar(PermitirAcessoAplicativosComando comando)
        {
            lock (sync)
            {
                RepositorioComandoDominio<AplicativoDalnolia, ContextoComum> AplicativoInlogs = new RepositorioComandoDominio<AplicativoDalnolia, ContextoComum>(_contextoAtual);

                // Nothing checks for null, so an unknown code makes the next line throw. With no
                // try block, that exception reaches the caller.
                AplicativoDalnolia aplicativo = AplicativoInlogs.CarregarPorCodigo(comando.CodigoAplicativo);

                // The stored value is whatever ToStringBD produces from the command's
                // PermitirTodosUsuarios.
                aplicativo.PermitirTodosUsuarios = comando.PermitirTodosUsuarios.ToStringBD();

                AplicativoInlogs.Atualizar(aplicativo);

                AplicativoInlogs.SaveChanges();

                // The tracked entity is returned as is, so the caller sees the stored field values
                // after the save.
                return new RespostaComando()
                {
                    Sucesso = true,
                    Objeto = aplicativo,
                    MensagemSucesso = "Ok"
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
        /// The handler must not be used once the shared context is disposed here.
        /// </summary>
        public void Dispose()
        {
            if (_contextoAtual != null)
                _contextoAtual.Dispose();
        }
    }
}
