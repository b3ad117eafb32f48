using Dominio.Geral.Especificacoes;
using InfraEstrutura.Geral.Dominio.Contexto;
using InfraEstrutura.Geral.CQRS.Dominio;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Transactions;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS;

namespace InfraEstrutura.ServidorDados
{
    /// <summary>
    /// Esta classe cuida de todo o comando (envio de modificado ao dominio) com as entidades do modelo de dominio
    /// </summary>
    /// <typeparam name="TContexto">Define com qual contexto o objeto deve trabalhar.</typeparam>
    public class ComandoEntidadesDominioServico<TContexto> : IComandoEntidadesDominioServico<TContexto>, IDisposable
        where TContexto : class
    {
        /// <summary>
        /// Recebe o contexto do domínio com toda a referencia das classes
        /// </summary>
        public IContextoComandoDominio<TContexto> _contextoAtual;
        /// <summary>
        /// Only BeginTransaction assigns this and nothing in this class sets it back to null. After
        /// the first BeginTransaction, every Atualizar, Adicionar and Remover on this instance
        /// takes the Commit(true) branch instead of SaveChanges.
        /// </summary>
        private IContextoTransacao _transacao = null;
        /// <summary>
        /// A single lock per instance serialises the calls that work on the shared _contextoAtual.
        /// CarregarPorEspecificacoes, BeginTransaction and ExecutarProcedure do not take it.
        /// </summary>
        private object sync = new object();

        /// <summary>
        /// Construtor do objeto que comanda as entidades do dominio
        /// </summary>
        public ComandoEntidadesDominioServico(IContextoComandoDominio<TContexto> contexto)
        {
            this._contextoAtual = contexto;
        }

        /// <summary>
        /// Carrega a entidade informada pelo código informado
        /// </summary>
        /// <typeparam name="TEntidade">Tipo da Entidade, exemplo Usuario, Empresa, MotivoChamado</typeparam>
        /// <param name="codigo">Código a ser pesquisado</param>
        /// <returns>A entidade encontrada</returns>
        public TEntidade CarregarPorCodigo<TEntidade>(int codigo) where TEntidade : class
        {
            lock (sync)
            {
                // Each call builds a new repository over the same _contextoAtual, so nothing is
                // kept between calls except what the context holds.
                RepositorioComandoDominio<TEntidade, TContexto> repositorio = new RepositorioComandoDominio<TEntidade, TContexto>(_contextoAtual);
                return repositorio.CarregarPorCodigo(codigo);
            }
        }

        /// <summary>
        /// Carrega a entidade informa através do filtro infromado
        /// </summary>
        /// <typeparam name="TEntidade">Tipo da Entidade, exemplo Usuario, Empresa, MotivoChamado</typeparam>
        /// <param name="especificacao">Filtro a ser utilizado na busca</param>
        /// <returns>As possíveis entidades encontradas com o filtro informado</returns>
        public IEnumerable<TEntidade> CarregarPorEspecificacoes<TEntidade>(IEspecificacao<TEntidade> especificacao, params Expression<Func<TEntidade, object>>[] inclusoes)
            where TEntidade : class
        {
            // This runs without taking sync, unlike CarregarPorCodigo.
            RepositorioComandoDominio<TEntidade, TContexto> repositorio = new RepositorioComandoDominio<TEntidade, TContexto>(_contextoAtual);
            return repositorio.CarregarPorEspecificacoes(especificacao,inclusoes);
        }

        /// <summary>
        /// Atuanliza uma entidade
        /// Se possuir sessão aberta, deve atualizar os dados, porém sem salvar, exemplo:
        /// 
        /// comandoEntidades.BeginTransaction();
        /// comandoEntidades.Atualizar(meuObjeto);
        /// Dentro da sessão vai realizar diversas atualizações dos objetos que deseja, na maioria dos casos a busca ou insersão do objeto deve ser feita dentro da sessão aberta
        /// comandoEntidades.CompleteTransaction();
        /// 
        /// Dentro da transacao, já comitou a alteração na base de dados
        /// 
        /// </summary>
        /// <typeparam name="TEntidade">Tipo da Entidade, exemplo Usuario, Empresa, MotivoChamado</typeparam>
        /// <param name="objeto">Objeto a ser atualizado</param>
        /// <returns>Retorna a entidade de volta.</returns>
        public TEntidade Atualizar<TEntidade>(TEntidade objeto) where TEntidade : class
        {
            lock (sync)
            {
                RepositorioComandoDominio<TEntidade, TContexto> repositorio = new RepositorioComandoDominio<TEntidade, TContexto>(_contextoAtual);
                repositorio.Atualizar(objeto);
                // With no transaction started, the change is saved immediately. Otherwise
                // Commit(true) is called on the repository, as the usage example in the summary
                // describes.
                if (!PossuiTransacaoAberta())
                {
                    repositorio.SaveChanges();
                }
                else
                {
                    repositorio.Commit(true);
                }


                return objeto;
            }
        }

        /// <summary>
        /// Adiciona a entidade
        /// Deve ser adicionado a entidade relacionada com os respectivos objetos para que não ocorra erros de referencia no entity framework
        /// </summary>
        /// <typeparam name="TEntidade">Tipo da Entidade, exemplo Usuario, Empresa, MotivoChamado</typeparam>
        /// <param name="objeto">Objeto a ser adiciona na base de dados</param>
        /// <returns>Retorna a entidade de volta.</returns>
        public TEntidade Adicionar<TEntidade>(TEntidade objeto) where TEntidade : class
        {
            lock (sync)
            {
                RepositorioComandoDominio<TEntidade, TContexto> repositorio = new RepositorioComandoDominio<TEntidade, TContexto>(_contextoAtual);
                // objeto is replaced by the repository's return value, so the caller gets back the
                // instance the repository returns, which may differ from the one passed in.
                objeto = repositorio.Adicionar(objeto);
                if (!PossuiTransacaoAberta())
                {
                    repositorio.SaveChanges();
                }
                else
                {
                    repositorio.Commit(true);
                }

                return objeto;
            }
        }

        /// <summary>
        /// Removo do banco de dados a entidade informada
        /// </summary>
        /// <typeparam name="TEntidade">Tipo da Entidade, exemplo Usuario, Empresa, MotivoChamado</typeparam>
        /// <param name="objeto">Objeto a ser removido</param>
        /// <returns>Retorna a entidade de volta.</returns>
        public TEntidade Remover<TEntidade>(TEntidade objeto) where TEntidade : class
        {
            lock (sync)
            {
                RepositorioComandoDominio<TEntidade, TContexto> repositorio = new RepositorioComandoDominio<TEntidade, TContexto>(_contextoAtual);
                repositorio.Remover(objeto);
                if (!PossuiTransacaoAberta())
                {
                    repositorio.SaveChanges();
                }
                else
                {
                    repositorio.Commit(true);
                }

                return objeto;
            }
        }

        /// <summary>
        /// Destroi o contexto dos dados no banco de dados
        /// </summary>
        public void Dispose()
        {
            // Disposing this service also disposes the context it received, so that context must
            // not be used after this call.
            _contextoAtual.Dispose();
        }

        public IContextoTransacao BeginTransaction(IsolationLevel nivelIsolamento = IsolationLevel.Serializable)
        {
            // Calling this again replaces the stored transaction object, and only the latest one
            // is kept in _transacao.
            _transacao = new ContextoTransacaoDominio<TContexto>(_contextoAtual, nivelIsolamento);
            return _transacao;
        }

        public bool PossuiTransacaoAberta()
        {
            // This reports whether BeginTransaction was ever called on this instance, not whether
            // the returned transaction is still active.
            return _transacao != null;
        }

        /// <summary>
        /// Este método informa ao controlador que a entidade em questão jamais foi alterada, e este realiza um sinal para não ser alterada
        /// Por este método não tem o mesmo efeito do AcceptChanges do entity framework, você deve em regras específicas setar o status do objeto manualmente exemplo
        /// 
        /// TEntidade.EntityState = System.Data.Entity.EntityState.Desconected;
        /// 
        /// </summary>
        /// <typeparam name="TEntidade">Tipo da Entidade, exemplo Usuario, Empresa, MotivoChamado</typeparam>
        /// <param name="objeto">Objeto informar no controle que não foi alterado</param>
        public void NaoModificado<TEntidade>(TEntidade objeto) where TEntidade : class
        {
            lock (sync)
            {
                RepositorioComandoDominio<TEntidade, TContexto> repositorio = new RepositorioComandoDominio<TEntidade, TContexto>(_contextoAtual);
                // This only changes tracking on the context; no SaveChanges or Commit follows,
                // whatever the transaction state.
                repositorio.NaoModificado(objeto);
            }
        }

        /// <summary>
        /// Este método executa uma SP na base de dados SQL Server
        /// Você pode informas os dados de ordem exata que estão informados na assinatura da procedure no banco de dados
        /// Caso tenha algum parametro com DEFAULT você não precisa informar na lista, ele irá por padrão utilizar o seu informado
        /// </summary>
        public TEntidade ExecutarProcedure<TEntidade>(string SPName, params object[] parametros)
        {
            // Parameters are forwarded positionally, unchanged, to the context. No lock is taken
            // and _transacao is not consulted here.
            return _contextoAtual.ExecutarProcedure<TEntidade>(SPName, parametros);
        }
    }
}
