/*
 * Brings the stored exclusion rows of one link (comando.CodigoEnlace) in line with the groups sent
 * in the command, flags the project as changed, and returns the refreshed rows with their
 * coordinates. Executar first loads every ProjetoEnlaceExclusao row for the link. Inside a
 * transaction it soft-deletes active rows whose group is absent from the list, reactivates deleted
 * rows whose group is present, and adds rows for new groups. After the commit it reloads the rows
 * and fills each row's Coordenadas from TerminalCoordenadas. BeginTransaction stores the
 * transaction in _transacao, which PossuiTransacaoAberta and Dispose both read.
 */
using Contexto.Operacao.DB;
using Contexto.Operacao.Entidades;
using Dominio.Geral;
using Dominio.ListaExclusao.ObjetoValor;
using InfraEstrutura;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS;
using InfraEstrutura.Geral.CQRS.Dominio;
using InfraEstrutura.Geral.Dominio.Contexto;
using System;
using System.Linq;

namespace Dominio.ListaExclusao.Especificacao.Comandos.ManipulacaoComando
{
    [ActiveClassUnityCommandHandler]
    public class SalvarListaExclusaoManipulacaoComando : IManipuladorComando<SalvarListaExclusaoComando>, IDisposable
    {
        private IContextoComandoDominio<ContextoOperacao> _contextoAtual = null;

        /// <summary>
        /// Set by BeginTransaction and never cleared, so once Executar has run,
        /// PossuiTransacaoAberta stays true for this instance.
        /// </summary>
        private IContextoTransacao _transacao = null;

        private object sync = new object();

        public SalvarListaExclusaoManipulacaoComando(IContextoComandoDominio<ContextoOperacao> contextoAtual)
        {
            _contextoAtual = contextoAtual;
        }

        /// <summary>
        /// Invoca o método principal de execução do comando.
        /// </summary>
        /// <param name="comando"></param>
        /// <returns></returns>
        public object Executar(SalvarListaExclusaoComando comando)
        {
            //Sincronização de Acesso
            lock (sync)
            {
                try
                {
                    var repPjtContextoGeral = new RepositorioComandoDominio<ProjetoEnlaceExclusao, ContextoOperacao>(_contextoAtual);

                    // The later checks test Apagado for both "T" and "F", so a deleted row found
                    // here is reactivated rather than duplicated.
                    var lista = repPjtContextoGeral.CarregarPorEspecificacoes(ListaExclusaoEspecificacao.CarregarProjetoListaExclusao(comando.CodigoEnlace)).ToList();

                    // Opened before any change so all edits below run inside it; the using block
                    // disposes it when the block ends.
                    _transacao = BeginTransaction();

                    #region Enlaces

                    using (_transacao)
                    {
                        // Active rows whose CodigoGrupo is missing from the command list. Example:
                        // stored groups 1 (F), 2 (F) and 3 (T) with a list of 2 and 4 select only
                        // row 1; row 3 is already deleted and is left alone.
                        var lstExcluir = lista.Where(s => !comando.Lista.Select(l => l.CodigoGrupoEntidade).Contains(s.CodigoGrupo) && s.Apagado == "F").ToList();
                        foreach (var item in lstExcluir)
                        {
                            repPjtContextoGeral.NaoModificado(item);

                            item.Apagado = "T";

                            repPjtContextoGeral.Atualizar(item);
                        }

                        foreach (var item in comando.Lista)
                        {
                            // SingleOrDefault throws if the link holds two rows for the same
                            // group, which ends in the catch. In the example, group 2 finds an
                            // active row and is left unchanged, while group 4 finds none and is
                            // added.
                            var ProjetoEnlaceExclusao = lista.SingleOrDefault(s => s.CodigoGrupo == item.CodigoGrupoEntidade);
                            if (ProjetoEnlaceExclusao != null)
                            {
                                // A deleted row for a requested group is reactivated instead of
                                // inserting a second row for that group.
                                if (ProjetoEnlaceExclusao.Apagado == "T")
                                {
                                    repPjtContextoGeral.NaoModificado(ProjetoEnlaceExclusao);

                                    ProjetoEnlaceExclusao.Apagado = "F";

                                    repPjtContextoGeral.Atualizar(ProjetoEnlaceExclusao);
                                }
                            }
                            else
                            {
                                //Não existe, adicionar...
                                var editar = new Contexto.Operacao.Entidades.ProjetoEnlaceExclusao();

                                // Codigo stays 0 for the new row; CodigoProjetoEnlace ties it to
                                // the link and CodigoGrupo to the group.
                                editar.Codigo = 0;
                                editar.Apagado = "F";
                                editar.CodigoGrupo = item.CodigoGrupoEntidade;
                                editar.CodigoProjetoEnlace = comando.CodigoEnlace;

                                repPjtContextoGeral.Adicionar(editar);
                            }
                        }

                        //Carrega o projeto para a sua atualização
                        var repcommand = new RepositorioComandoDominio<Projeto, ContextoOperacao>(_contextoAtual);

                        // Atualizado "T" marks the project as changed, as in the delete handler.
                        var projeto = repcommand.CarregarPorCodigo(comando.CodigoProjeto);

                        //Indica que possui alteração que será carregada no envio para SDH
                        projeto.Atualizado = "T";

                        repcommand.Atualizar(projeto);

                        // BeginTransaction has just set _transacao, so here the check is true and
                        // the Commit(true) branch runs; SaveChanges is reached only when
                        // _transacao is null.
                        if (!PossuiTransacaoAberta())
                        {
                            repPjtContextoGeral.SaveChanges();
                            repcommand.SaveChanges();
                        }
                        else
                        {
                            repPjtContextoGeral.Commit(true);
                            repcommand.Commit(true);
                        }

                        // Runs after both repositories have committed; an exception before this
                        // point skips it, and the using block disposes the uncommitted
                        // transaction.
                        _transacao.Commit();
                    }

                    #endregion Enlaces


                    #region Se criou or atualizou é necessário atualizar visão

                    // Reloaded after the commit, so the returned list reflects the saved state,
                    // including added, reactivated and newly deleted rows.
                    lista = repPjtContextoGeral.CarregarPorEspecificacoes(ListaExclusaoEspecificacao.CarregarProjetoListaExclusao(comando.CodigoEnlace)).ToList();

                    var repStage = new RepositorioComandoDominio<TerminalCoordenadas, ContextoOperacao>(_contextoAtual);
                    // One coordinates query runs per row, selected by that row's CodigoGrupo.
                    foreach (var item in lista)
                        item.Coordenadas = repStage.CarregarPorEspecificacoes(ListaExclusaoEspecificacao.CarregarCoordenadas(item.CodigoGrupo)).ToList();

                    #endregion Se criou or atualizou é necessário atualizar visão

                    // Objeto carries the reloaded rows with their coordinates attached.
                    return new RespostaComando { Sucesso = true, MensagemSucesso = "Ok", Objeto =lista };
                }
                catch (Exception e)
                {
                    Logger.Error(e);
                    // The exception message goes in MensagemSucesso with Sucesso false, so callers
                    // read it from there.
                    return new RespostaComando { Sucesso = false, MensagemSucesso = e.Message };
                }
            }
        }

        #region IManipuladorComando<SalvarListaExclusaoComando>

        public IContextoTransacao BeginTransaction(System.Transactions.IsolationLevel isolationLevel = System.Transactions.IsolationLevel.ReadUncommitted)
        {
            // The default isolation is ReadUncommitted, and the transaction wraps the same context
            // the repositories use.
            _transacao = new ContextoTransacao<ContextoOperacao>(_contextoAtual, isolationLevel);

            return _transacao;
        }

        public bool PossuiTransacaoAberta()
        {
            // True whenever a transaction object exists on this instance, even after it has been
            // committed and disposed.
            return _transacao != null;
        }

        #endregion IManipuladorComando<SalvarListaExclusaoComando>

        #region IDisposable

        /// <summary>
        /// Libera os recursos utilizados pelo objeto atual.
        /// </summary>
        public void Dispose()
        {
            // The handler owns both the transaction and the injected context; the transaction may
            // already have been disposed by the using block in Executar.
            if (_transacao != null)
                _transacao.Dispose();

            if (_contextoAtual != null)
                _contextoAtual.Dispose();
        }

        #endregion IDisposable
    }
}
