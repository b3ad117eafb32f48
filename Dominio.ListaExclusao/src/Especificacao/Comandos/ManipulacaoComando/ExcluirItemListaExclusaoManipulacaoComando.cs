/*
 * Soft-deletes one exclusion-list entry and flags its project as changed. Executar loads the
 * ProjetoEnlaceExclusao by comando.Codigo and sets Apagado to "T". It then loads the Projeto by
 * comando.CodigoProjeto and sets Atualizado to "T". SaveChanges is called once, through the first
 * repository, after both updates are registered on the same injected context. Any exception is
 * logged and returned as a failed RespostaComando carrying its message, and this handler opens no
 * transaction.
 */
using Contexto.Operacao.DB;
using Contexto.Operacao.Entidades;
using Dominio.ListaExclusao.ObjetoValor;
using InfraEstrutura;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS.Dominio;
using InfraEstrutura.Geral.Dominio.Contexto;
using System;

namespace Dominio.ListaExclusao.Especificacao.Comandos.ManipulacaoComando
{
    [ActiveClassUnityCommandHandler]
    public class ExcluirItemListaExclusaoManipulacaoComando : IManipuladorComando<ExcluirItemListaExclusaoComando>, IDisposable
    {
        private IContextoComandoDominio<ContextoOperacao> _contextoAtual = null;

        /// <summary>
        /// Lock object per handler instance, so Executar runs one command at a time for this
        /// instance only.
        /// </summary>
        private object sync = new object();

        public ExcluirItemListaExclusaoManipulacaoComando(IContextoComandoDominio<ContextoOperacao> contextoAtual)
        {
            _contextoAtual = contextoAtual;
        }

        /// <summary>
        /// Invoca o método principal de execução do comando.
        /// </summary>
        /// <param name="comando"></param>
        /// <returns></returns>
        public object Executar(ExcluirItemListaExclusaoComando comando)
        {
            //Sincronização de Acesso
            lock (sync)
            {
                try
                {
                    var repPjtContexto = new RepositorioComandoDominio<ProjetoEnlaceExclusao, ContextoOperacao>(_contextoAtual);

                    //Carrega o que foi solicitado
                    var listaExclusao = repPjtContexto.CarregarPorCodigo(comando.Codigo);

                    // "T" marks the row deleted while it stays stored; the save handler treats "F"
                    // rows as active and can set them back.
                    listaExclusao.Apagado = "T";

                    repPjtContexto.Atualizar(listaExclusao);

                    //Carrega o projeto para a sua atualização
                    var repcommand = new RepositorioComandoDominio<Projeto, ContextoOperacao>(_contextoAtual);

                    var projeto = repcommand.CarregarPorCodigo(comando.CodigoProjeto);

                    //Indica que possui alteração que será carregada no envio para SDH
                    projeto.Atualizado = "T";

                    repcommand.Atualizar(projeto);

                    // Called only after both Atualizar calls, so the entry and the project flag go
                    // out in one save; the project repository has no save call of its own here.
                    repPjtContexto.SaveChanges();

                    return new RespostaComando { Sucesso = true, Objeto = true, MensagemSucesso = "Ok" };
                }
                catch (Exception e)
                {

                    Logger.Error(e);
                    // On failure the exception message goes in MensagemSucesso with Sucesso false,
                    // and Objeto stays unset.
                    return new RespostaComando { Sucesso = false, MensagemSucesso = e.Message };
                }
            }
        }

        #region IManipuladorComando<ExcluirItemListaExclusaoComando>

        public IContextoTransacao BeginTransaction(System.Transactions.IsolationLevel isolationLevel = System.Transactions.IsolationLevel.ReadUncommitted)
        {
            // This handler works without transactions, so both transaction members throw if
            // called.
            throw new NotSupportedException();
        }

        public bool PossuiTransacaoAberta()
        {
            throw new NotSupportedException();
        }

        #endregion IManipuladorComando<ExcluirItemListaExclusaoComando>

        #region IDisposable

        /// <summary>
        /// Libera os recursos utilizados pelo objeto atual.
        /// </summary>
        public void Dispose()
        {
            // The handler owns the injected context and must not be used after Dispose.
            _contextoAtual.Dispose();
        }

        #endregion IDisposable
    }
}
