/*
 * Changes a user's password after checking the current one. It loads the UsuarioAutenticador by
 * code, compares the stored hash with the MD5 of the supplied current password, and on a match
 * stores the MD5 of the new password together with the change time. A mismatch returns a failure
 * response without saving anything. Unlike the login-event handlers, exceptions such as a missing
 * user are not caught here and reach the caller.
 */
using System;
using System.Transactions;
using Contexto.Comum.DB;
using InfraEstrutura;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS;
using InfraEstrutura.Geral.CQRS.Dominio;
using InfraEstrutura.Geral.Dominio.Contexto;
using MetodosExtensao = InfraEstrutura.MetodosExtensao;

namespace Dominio.Autenticador.Especificacao.Comandos.ManipulacaoComando
{
    /// <summary>
    /// Manipula o comando para alterar a senha do usuário
    /// </summary>
    [ActiveClassUnityCommandHandler]
    public class AlterarSenhaManipulacaoComando : IManipuladorComando<AlterarSenhaComando>, IDisposable
    {
        private IContextoComandoDominio<ContextoComum> _contextoAtual = null;
        private IContextoTransacao _transacao = null;
        private object sync = new object();

        public AlterarSenhaManipulacaoComando(IContextoComandoDominio<ContextoComum> contexto)
        {
            _contextoAtual = contexto;
        }

        /// <summary>
        /// Executa o comando
        /// </summary>
        /// <param name="comando">Dados</param>
        /// <returns>Objeto de resposta</returns>
        public object Executar(AlterarSenhaComando comando)
        {
            lock (sync)
            {
                var repositorioComando = new RepositorioComandoDominio<Contexto.Comum.Entidades.UsuarioAutenticador, ContextoComum>(_contextoAtual);
                
                var usuario = repositorioComando.CarregarPorCodigo(comando.CodigoUsuario);
                // Equals is an exact, case-sensitive string match, so the stored hash must be in
                // the same text format GerarMD5 returns; a null Senha throws.
                if (usuario.Senha.Equals(MetodosExtensao.GerarMD5(comando.SenhaAtual)))
                {
                    usuario.Senha = MetodosExtensao.GerarMD5(comando.NovaSenha);
                    // Local time, not UTC.
                    usuario.DataAlteracaoSenha = DateTime.Now;
                    repositorioComando.Atualizar(usuario);
                }
                else
                {
                    return new RespostaComando { Sucesso = false, MensagemErro = "A senha atual não confere." };
                }

                // Reached only on a match; the failure path returns before any save.
                repositorioComando.SaveChanges();
                return new RespostaComando { Sucesso = true, MensagemSucesso = "Ok" };
            }
        }

        public IContextoTransacao BeginTransaction(IsolationLevel isolationLevel = IsolationLevel.ReadUncommitted)
        {
            _transacao = new ContextoTransacao<ContextoComum>(_contextoAtual, isolationLevel);
            return _transacao;
        }

        public bool PossuiTransacaoAberta()
        {
            return _transacao != null;
        }

        public void Dispose()
        {
            if (_contextoAtual != null)
                _contextoAtual.Dispose();
        }
    }
}
