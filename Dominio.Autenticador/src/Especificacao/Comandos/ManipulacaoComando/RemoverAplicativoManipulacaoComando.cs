/*
 * Soft-deletes an application by setting its Apagado flag to "T", saving it, and returning the
 * updated entity in the response. The constructor's context backs a repository built on each call
 * and is disposed with the handler. No exception is caught here, so load or save errors reach the
 * caller.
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
    /// Handles RemoverAplicativoComando with a soft delete: the row is kept and marked Apagado.
    /// </summary>
    [ActiveClassUnityCommandHandler]
    public class RemoverAplicativoManipulacaoComando : IManipuladorComando<RemoverAplicativoComando>, IDisposable
    {
        private IContextoComandoDominio<ContextoComum> _contextoAtual = null;

        private object sync = new object();

        public RemoverAplicativoManipulacaoComando(IContextoComandoDominio<ContextoComum> contexto)
        {
            _contextoAtual = contexto;
        }

        public object Executar(RemoverAplicativoComando comando)
        {
            lock (sync)
            {
                RepositorioComandoDominio<AplicativoDalnolia, ContextoComum> AplicativoInlogs = new RepositorioComandoDominio<AplicativoDalnolia, ContextoComum>(_contextoAtual);

                // An unknown code yields null and fails with NullReferenceException on the next
                // line.
                AplicativoDalnolia aplicativo = AplicativoInlogs.CarregarPorCodigo(comando.CodigoAplicativo);

                // Imports skip applications flagged this way, so a removed application stays
                // removed after later imports.
                aplicativo.Apagado = "T";

                AplicativoInlogs.Atualizar(aplicativo);

                AplicativoInlogs.SaveChanges();

                // Objeto carries the same entity instance that was updated, so the caller receives
                // every mapped field of the application, not just its code.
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

        public void Dispose()
        {
            // Releases the context received in the constructor; the handler owns it from then on.
            if (_contextoAtual != null)
                _contextoAtual.Dispose();
        }
    }
}
