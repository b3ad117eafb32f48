/*
 * Deletes a folder row outright by loading it by code and removing it through a repository over
 * the context given at construction, then saving. Unlike the soft deletes of users and
 * applications, no flag is set, so the row is gone once SaveChanges succeeds. Errors from loading
 * or saving are not caught and reach the caller.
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
    /// Handles RemoverPastaComando by physically removing the folder row.
    /// </summary>
    [ActiveClassUnityCommandHandler]
    public class RemoverPastaManipulacaoComando : IManipuladorComando<RemoverPastaComando>, IDisposable
    {
        private IContextoComandoDominio<ContextoComum> _contextoAtual = null;

        private object sync = new object();

        public RemoverPastaManipulacaoComando(IContextoComandoDominio<ContextoComum> contexto)
        {
            _contextoAtual = contexto;
        }

        public object Executar(RemoverPastaComando comando)
        {
            lock (sync)
            {
                RepositorioComandoDominio<PastaAutenticador, ContextoComum> PastaAutenticadors = new RepositorioComandoDominio<PastaAutenticador, ContextoComum>(_contextoAtual);

                // Only comando.Codigo is read, so no per-user check is applied before the removal.
                PastaAutenticador pastaAutenticador = PastaAutenticadors.CarregarPorCodigo(comando.Codigo);

                // A missing folder is ignored and the command still reports success.
                if (pastaAutenticador != null)
                    PastaAutenticadors.Remover(pastaAutenticador);

                // What happens to child folders and application placements depends on the
                // database's foreign key rules.
                PastaAutenticadors.SaveChanges();

                // The response carries no object, so callers cannot tell a removed folder from a
                // code that matched nothing.
                return new RespostaComando()
                {
                    Sucesso = true,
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

        public void Dispose()
        {
            // Disposes the context received in the constructor; the handler owns it from then on.
            if (_contextoAtual != null)
                _contextoAtual.Dispose();
        }
    }
}
