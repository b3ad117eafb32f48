/*
 * Renames a folder. Executar loads a PastaAutenticador by the command's code through a repository
 * over the injected context, copies the new Descricao onto it and saves. A private lock serializes
 * calls on one instance. The transaction members wrap that same context, and Dispose disposes it,
 * so the handler owns the context once it is built.
 */
using Contexto.Comum.DB;
using Contexto.Comum.Entidades;
using InfraEstrutura;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS;
using InfraEstrutura.Geral.CQRS.Dominio;
using InfraEstrutura.Geral.Dominio.Contexto;
using System.Transactions;

namespace Dominio.Autenticador.Especificacao.Comandos.ManipulacaoComando
{
    [ActiveClassUnityCommandHandler]
    public class RenomearPastaManipulacaoComando : IManipuladorComando<RenomearPastaComando>, System.IDisposable
    {
        private IContextoComandoDominio<ContextoComum> _contextoAtual = null;
        private IContextoTransacao _transacao = null;
        private object sync = new object();

        public RenomearPastaManipulacaoComando(IContextoComandoDominio<ContextoComum> contexto)
        {
            _contextoAtual = contexto;
        }

        public object Executar(RenomearPastaComando comando)
        {
            lock (sync)
            {
                var repositorio = new RepositorioComandoDominio<PastaAutenticador, ContextoComum>(_contextoAtual);

                var pasta = repositorio.CarregarPorCodigo(comando.CodigoPasta);

                // A missing folder is not an error: nothing changes, SaveChanges still runs, and
                // the response reports success with Objeto null.
                if (pasta != null)
                {
                    pasta.Descricao = comando.Descricao;
                    repositorio.Atualizar(pasta);
                }

                repositorio.SaveChanges();
                return new RespostaComando { Sucesso = true, Objeto = pasta, MensagemSucesso = "Ok" };
            }
        }

        #region Métodos IManipuladorComando

        /// <summary>
        /// Each call replaces the stored transaction. ReadUncommitted is used when the caller
        /// passes no level.
        /// </summary>
        public IContextoTransacao BeginTransaction(IsolationLevel isolationLevel = IsolationLevel.ReadUncommitted)
        {
            _transacao = new ContextoTransacao<ContextoComum>(_contextoAtual, isolationLevel);
            return _transacao;
        }

        /// <summary>
        /// Stays true once BeginTransaction has run, because nothing in this class resets the
        /// field.
        /// </summary>
        public bool PossuiTransacaoAberta()
        {
            return _transacao != null;
        }

        #endregion

        #region Métodos IDisposable

        public void Dispose()
        {
            if (_contextoAtual != null)
                _contextoAtual.Dispose();
        }

        #endregion
    }
}
