/*
 * Read-only repository for one entity type. It loads entities by int key, all at once, by
 * specification or through OData options, pages results, and loads a grouped vertical table. It
 * has the same read members as IRepositorio, plus CarregarTabelaVerticalAgrupada, and no write
 * members.
 */
using Dominio.Geral.Especificacoes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web.Http.OData.Query;

namespace InfraEstrutura.Geral
{
    public interface IRepositorioLeitura<TEntidade>
        where TEntidade : class
    {

        TEntidade CarregarPorCodigo(int id);

        IEnumerable<TEntidade> CarregarTodos(params Expression<Func<TEntidade, object>>[] inclusoes);

        /// <summary>
        /// A call to CarregarTodos with no includes fits both params overloads and fails with an
        /// ambiguity error, so pass an empty array of the wanted type.
        /// </summary>
        IEnumerable<TEntidade> CarregarTodos(params string[] inclusoes);

        IEnumerable<TEntidade> CarregarTodosComPaginacao<TPropriedade>(int pageIndex, int pageCount,
                                                Expression<Func<TEntidade, TPropriedade>> orderByExpression,
                                                    bool ascending, params Expression<Func<TEntidade, object>>[] inclusoes);


        /// <summary>
        /// With only the four leading arguments, this overload is ambiguous with the
        /// expression-include one above.
        /// </summary>
        IEnumerable<TEntidade> CarregarTodosComPaginacao<TPropriedade>(int pageIndex, int pageCount,
                                                Expression<Func<TEntidade, TPropriedade>> orderByExpression,
                                                    bool ascending, params string[] inclusoes);

        /// <summary>
        /// A call with only a specification hits the same ambiguity between the two params
        /// overloads.
        /// </summary>
        IEnumerable<TEntidade> CarregarPorEspecificacoes(IEspecificacao<TEntidade> especificacao, params Expression<Func<TEntidade, object>>[] inclusoes);
        IEnumerable<TEntidade> CarregarPorEspecificacoes(IEspecificacao<TEntidade> especificacao, params string[] inclusoes);


        IEnumerable<TEntidade> CarregarPorEspecificacoesComPaginacao<Propriedade>(IEspecificacao<TEntidade> especificacao,
                                int pageIndex, int pageCount, Expression<Func<TEntidade, Propriedade>> orderByExpression, bool ascending, params Expression<Func<TEntidade, object>>[] inclusoes);


        IEnumerable<TEntidade> CarregarPorEspecificacoesComPaginacao<Propriedade>(IEspecificacao<TEntidade> especificacao,
                                int pageIndex, int pageCount, Expression<Func<TEntidade, Propriedade>> orderByExpression, bool ascending, params string[] inclusoes);

        /// <summary>
        /// Returns IQueryable, so callers can add LINQ operators after the OData options are
        /// applied.
        /// </summary>
        IQueryable<TEntidade> CarregarPorODataQuery(ODataQueryOptions queryOptions, params Expression<Func<TEntidade, object>>[] includes);


        IQueryable<TEntidade> CarregarPorODataQuery(ODataQueryOptions queryOptions,  params string[] includes);

        IEnumerable<int> PaginarCarregamentoPorChaveDescendente<Propriedade>(IEspecificacao<TEntidade> especificacao, int pageIndex, int pageCount, Expression<Func<TEntidade, Propriedade>> orderByExpression, Expression<Func<TEntidade, int>> chaveExpression, params Expression<Func<TEntidade, object>>[] inclusoes);

        IEnumerable<int> PaginarCarregamentoPorChaveAscendente<Propriedade>(IEspecificacao<TEntidade> especificacao, int pageIndex, int pageCount, Expression<Func<TEntidade, Propriedade>> orderByExpression, Expression<Func<TEntidade, int>> chaveExpression, params Expression<Func<TEntidade, object>>[] inclusoes);

        /// <summary>
        /// separador defaults to the pipe character; unlike the other loaders, this one returns an
        /// IList.
        /// </summary>
        IList<TEntidade> CarregarTabelaVerticalAgrupada(int codigo, string separador = "|");
    }
}
