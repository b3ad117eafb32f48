/*
 * Moves a user's application into a folder. Executar finds the UsuarioAplicativos link for the
 * command's application and user, sets its CodigoPastaAutenticador to the command's folder code
 * and saves. When no link matches, nothing changes and the response still reports success. A lock
 * serializes calls on one instance, and the transaction and dispose members work on the injected
 * context.
 */
using System;
using System.Linq;
using System.Transactions;
using Contexto.Comum.DB;
using Contexto.Comum.Entidades;
using InfraEstrutura;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS;
using InfraEstrutura.Geral.CQRS.Dominio;
using InfraEstrutura.Geral.Dominio.Contexto;

namespace Dominio.Autenticador.Especificacao.Comandos.ManipulacaoComando
{
	[ActiveClassUnityCommandHandler]
    public class SalvarAplicativoPastaManipulacaoComando : IManipuladorComando<SalvarAplicativoPastaComando>, IDisposable
    {
        private IContextoComandoDominio<ContextoComum> _contextoAtual = null;
        private IContextoTransacao _transacao = null;
        private object sync = new object();

        public SalvarAplicativoPastaManipulacaoComando(IContextoComandoDominio<ContextoComum> contexto)
        {
            _contextoAtual = contexto;
        }

        public object Executar(SalvarAplicativoPastaComando comando)
        {
            lock (sync)
            {
                var repositorio = new RepositorioComandoDominio<UsuarioAplicativos, ContextoComum>(_contextoAtual);
                var espAplicativo = AutenticadorEspecificacao.CarregarAplicativoPorCodigoEUsuario(comando.CodigoAplicativo, comando.CodigoUsuario);

                // No related entity is named here, since only the folder code is written. Only the
                // first matching link is used.
                var AplicativoExistente = repositorio.CarregarPorEspecificacoes(espAplicativo).FirstOrDefault();

                if (AplicativoExistente != null)
                {
                    // The value is copied as sent, with no positive-code check like the favorite
                    // handler's, so whatever folder code arrives is stored.
                    AplicativoExistente.CodigoPastaAutenticador = comando.CodigoPasta;

                    repositorio.Atualizar(AplicativoExistente);
                }

                repositorio.SaveChanges();
                return new RespostaComando { Sucesso = true, MensagemSucesso = "Ok" };
            }
        }

        #region Métodos IManipuladorComando

        public IContextoTransacao BeginTransaction(IsolationLevel isolationLevel = IsolationLevel.ReadUncommitted)
        {
            _transacao = new ContextoTransacao<ContextoComum>(_contextoAtual, isolationLevel);
            return _transacao;
        }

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
