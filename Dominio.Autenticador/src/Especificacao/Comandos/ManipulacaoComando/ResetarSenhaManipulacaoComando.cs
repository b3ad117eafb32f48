/*
 * Resets a user's password. Executar loads the UsuarioAutenticador by code, stores the GerarMD5
 * result of the submitted password in Senha, clears DataAlteracaoSenha and saves through the
 * injected context. Unlike the folder handlers it takes no lock, and its response carries no
 * object.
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
    public class ResetarSenhaManipulacaoComando : IManipuladorComando<ResetarSenhaComando>, System.IDisposable
    {
        private IContextoComandoDominio<ContextoComum> _contextoAtual = null;
        private IContextoTransacao _transacao = null;

        public ResetarSenhaManipulacaoComando(IContextoComandoDominio<ContextoComum> contexto)
        {
            _contextoAtual = contexto;
        }

        public object Executar(ResetarSenhaComando comando)
        {
            var repositorio = new RepositorioComandoDominio<UsuarioAutenticador, ContextoComum>(_contextoAtual);

            // The result is used without a null check, so the command must name an existing user.
            // Otherwise the assignment below throws before anything is saved.
            var usuario = repositorio.CarregarPorCodigo(comando.CodigoUsuario);

            // Senha receives the GerarMD5 output of comando.Senha, not the submitted text.
            usuario.Senha = comando.Senha.GerarMD5();

            // Null clears any stored password-change date.
            usuario.DataAlteracaoSenha = null;

            repositorio.Atualizar(usuario);
            repositorio.SaveChanges();

            return new RespostaComando { Sucesso = true, MensagemSucesso = "OK" };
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
