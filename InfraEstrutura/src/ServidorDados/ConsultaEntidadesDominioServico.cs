using Dapper;
using Dominio.Geral.Especificacoes;
using FirebirdSql.Data.FirebirdClient;
using InfraEstrutura.Geral.CQRS.Dominio;
using InfraEstrutura.Geral.Dominio.Contexto;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Web.Http.OData.Query;

namespace InfraEstrutura.ServidorDados
{
    /// <summary>
    /// Esta classe cuida de toda a consulta das entidades do modelo de dominio
    /// </summary>
    /// <typeparam name="TContexto">Define com qual contexto o objeto deve trabalhar.</typeparam>
    public class ConsultaEntidadesDominioServico<TContexto> : IConsultaEntidadesDominioServico<TContexto>, IDisposable
        where TContexto : class
    {
        /// <summary>
        /// The same reading context serves every repository this service creates and is disposed
        /// with the service.
        /// </summary>
        public IContextoLeituraDominio<TContexto> _contextoAtual;

        public ConsultaEntidadesDominioServico(IContextoLeituraDominio<TContexto> contexto)
        {
            this._contextoAtual = contexto;
        }

        /// <summary>
        /// Each call builds a fresh repository over the shared context, so all queries below read
        /// through that one context.
        /// </summary>
        private RepositorioLeituraDominio<TEntidade, TContexto> Repositorio<TEntidade>() where TEntidade : class
        {
            return new RepositorioLeituraDominio<TEntidade, TContexto>(_contextoAtual);
        }

        public TEntidade CarregarPorCodigo<TEntidade>(int codigo) where TEntidade : class
        {
            return Repositorio<TEntidade>().CarregarPorCodigo(codigo);
        }

        public IEnumerable<TEntidade> CarregarTodos<TEntidade>(params Expression<Func<TEntidade, object>>[] inclusoes) where TEntidade : class
        {
            return Repositorio<TEntidade>().CarregarTodos(inclusoes);
        }

        public IEnumerable<TEntidade> CarregarTodosComPaginacao<TEntidade, TPropriedade>(int pageIndex, int pageCount, Expression<Func<TEntidade, TPropriedade>> orderByExpression, bool ascending, params Expression<Func<TEntidade, object>>[] inclusoes) where TEntidade : class
        {
            return Repositorio<TEntidade>().CarregarTodosComPaginacao(pageIndex, pageCount, orderByExpression, ascending, inclusoes);
        }

        public IEnumerable<TEntidade> CarregarPorEspecificacoes<TEntidade>(IEspecificacao<TEntidade> especificacao, params Expression<Func<TEntidade, object>>[] inclusoes) where TEntidade : class
        {
            return Repositorio<TEntidade>().CarregarPorEspecificacoes(especificacao, inclusoes);
        }

        public IEnumerable<TEntidade> CarregarPorEspecificacoesComPaginacao<TEntidade, Propriedade>(IEspecificacao<TEntidade> especificacao, int pageIndex, int pageCount, Expression<Func<TEntidade, Propriedade>> orderByExpression, bool ascending, params Expression<Func<TEntidade, object>>[] inclusoes) where TEntidade : class
        {
            return Repositorio<TEntidade>().CarregarPorEspecificacoesComPaginacao(especificacao, pageIndex, pageCount, orderByExpression, ascending, inclusoes);
        }

        public IEnumerable<TEntidade> CarregarPorODataQuery<TEntidade>(ODataQueryOptions queryOptions, params Expression<Func<TEntidade, object>>[] includes) where TEntidade : class
        {
            // ToList runs the OData query before returning, while the context is still open; the
            // other methods hand back whatever the repository returns.
            return Repositorio<TEntidade>().CarregarPorODataQuery(queryOptions, includes).ToList();
        }

        /// <summary>
        /// Returns only the int keys picked by chaveExpression for the requested page, not the
        /// entities; callers load the entities from those keys.
        /// </summary>
        public IEnumerable<int> PaginarCarregamentoPorChaveDescendente<TEntidade, Propriedade>(IEspecificacao<TEntidade> especificacao, int pageIndex, int pageCount, Expression<Func<TEntidade, Propriedade>> orderByExpression, Expression<Func<TEntidade, int>> chaveExpression, params Expression<Func<TEntidade, object>>[] inclusoes) where TEntidade : class
        {
            return Repositorio<TEntidade>().PaginarCarregamentoPorChaveDescendente(especificacao, pageIndex, pageCount, orderByExpression, chaveExpression, inclusoes);
        }

        public IEnumerable<int> PaginarCarregamentoPorChaveAscendente<TEntidade, Propriedade>(IEspecificacao<TEntidade> especificacao, int pageIndex, int pageCount, Expression<Func<TEntidade, Propriedade>> orderByExpression, Expression<Func<TEntidade, int>> chaveExpression, params Expression<Func<TEntidade, object>>[] inclusoes) where TEntidade : class
        {
            return Repositorio<TEntidade>().PaginarCarregamentoPorChaveAscendente(especificacao, pageIndex, pageCount, orderByExpression, chaveExpression, inclusoes);
        }

        /// <summary>
        /// The separator defaults to "|" when none is given.
        /// </summary>
        public IList<TEntidade> CarregarTabelaVerticalAgrupada<TEntidade>(int codigo, string separador = "|") where TEntidade : class
        {
            return Repositorio<TEntidade>().CarregarTabelaVerticalAgrupada(codigo, separador);
        }

        /// <summary>
        /// Executa a procedure com os parametros pelo nome e devolve cada linha do resultado
        /// </summary>
        public List<T> ExecutarProcedure<T>(string SPName, Dictionary<string, object> parametros)
        {
            // This opens its own Firebird connection from the context's connection string, apart
            // from the context itself; the using block closes it even when the query throws.
            using (FbConnection connection = new FbConnection(_contextoAtual.ConnectionString()))
            {
                // Dapper opens the closed connection itself, and each dictionary key becomes a
                // procedure parameter name. ToList reads every row before the connection is
                // disposed.
                return connection.Query<T>(SPName, new DynamicParameters(parametros), commandType: CommandType.StoredProcedure).ToList();
            }
        }

        /// <summary>
        /// Disposing the context ends it for every repository built from this service; none can be
        /// used afterwards.
        /// </summary>
        public void Dispose()
        {
            _contextoAtual.Dispose();
        }
    }
}
