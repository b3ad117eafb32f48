/*
 * Switches which user link is active by writing "F" to the optional inactive link and "T" to the
 * active one, then persisting both through a single SaveChanges call. Executar runs under a
 * per-instance lock, catches nothing, and answers Sucesso true with "Ok" whenever it returns
 * normally.
 */
using System;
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
    /// <summary>
    /// Manipula o comando para ativar vinculo de usuário
    /// </summary>
    [ActiveClassUnityCommandHandler]
    public class AtivarVinculoUsuarioManipulacaoComando : IManipuladorComando<AtivarVinculoUsuarioComando>, IDisposable
    {
        private IContextoComandoDominio<ContextoComum> _contextoAtual = null;
        private IContextoTransacao _transacao = null;
        private object sync = new object();

        public AtivarVinculoUsuarioManipulacaoComando(IContextoComandoDominio<ContextoComum> contexto)
        {
            _contextoAtual = contexto;
        }

        /// <summary>
        /// Executa o comando
        /// </summary>
        /// <param name="comando">Dados</param>
        /// <returns>Objeto de resposta</returns>
        public object Executar(AtivarVinculoUsuarioComando comando)
        {
            lock (sync)
            {
                var repositorioComando = new RepositorioComandoDominio<VinculoUsuarios, ContextoComum>(_contextoAtual);
                
                // With a null CodigoVinculoInativo only the active link is touched; for example,
                // (7, null) sets link 7 to "T" and changes nothing else.
                if (comando.CodigoVinculoInativo != null)
                {
                    var vinculoInativo = repositorioComando.CarregarPorCodigo(comando.CodigoVinculoInativo.Value);
                    // The loaded entities are changed in place with no Atualizar call; persistence
                    // relies on the SaveChanges below.
                    vinculoInativo.Ativo = "F";
                }

                var vinculoAtivo = repositorioComando.CarregarPorCodigo(comando.CodigoVinculoAtivo);
                vinculoAtivo.Ativo = "T";
                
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

        /// <summary>
        /// Disposes the context supplied to the constructor, so that context must not be reused
        /// after this handler is disposed.
        /// </summary>
        public void Dispose()
        {
            if (_contextoAtual != null)
                _contextoAtual.Dispose();
        }
    }
}
