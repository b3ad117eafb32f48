/*
 * Read-side entity service tied to a context type parameter, again named IContexto, so that name
 * hides the interface of the same name here. It loads entities by int key, all at once, by
 * specification, through OData query options or one page at a time, each with optional includes
 * given as expressions. Unlike the write-side service, ExecutarProcedure takes a dictionary of
 * named parameters and returns a List.
 */
using Dominio.Geral.Especificacoes;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Web.Http.OData.Query;

namespace InfraEstrutura.Geral.Dominio.Contexto
{
    public interface IConsultaEntidadesDominioServico<IContexto> : IDisposable
          where IContexto : class
    {
        TEntidade CarregarPorCodigo<TEntidade>(int codigo)
            where TEntidade : class;

        IEnumerable<TEntidade> CarregarTodos<TEntidade>(params Expression<Func<TEntidade, object>>[] inclusoes)
            where TEntidade : class;

        /// <summary>
        /// The caller supplies page index, page size, sort key and direction; TPropriedade is the
        /// type of the sort key.
        /// </summary>
        IEnumerable<TEntidade> CarregarTodosComPaginacao<TEntidade, TPropriedade>(int pageIndex, int pageCount,
            Expression<Func<TEntidade, TPropriedade>> orderByExpression, bool ascending,
            params Expression<Func<TEntidade, object>>[] inclusoes)
            where TEntidade : class;

        IEnumerable<TEntidade> CarregarPorEspecificacoes<TEntidade>(IEspecificacao<TEntidade> especificacao,
            params Expression<Func<TEntidade, object>>[] inclusoes)
            where TEntidade : class;

        IEnumerable<TEntidade> CarregarPorEspecificacoesComPaginacao<TEntidade, Propriedade>(IEspecificacao<TEntidade> especificacao, int pageIndex, int pageCount, Expression<Func<TEntidade, Propriedade>> orderByExpression, bool ascending, params Expression<Func<TEntidade, object>>[] inclusoes)
            where TEntidade : class;

        IEnumerable<TEntidade> CarregarPorODataQuery<TEntidade>(ODataQueryOptions queryOptions, params Expression<Func<TEntidade, object>>[] includes)
            where TEntidade : class;

        /// <summary>
        /// Returns the int values picked by chaveExpression for one page rather than the entities;
        /// the Descendente and Ascendente methods take no ascending flag because their names fix
        /// the direction.
        /// </summary>
        IEnumerable<int> PaginarCarregamentoPorChaveDescendente<TEntidade, Propriedade>(IEspecificacao<TEntidade> especificacao, int pageIndex, int pageCount, Expression<Func<TEntidade, Propriedade>> orderByExpression, Expression<Func<TEntidade, int>> chaveExpression, params Expression<Func<TEntidade, object>>[] inclusoes)
            where TEntidade : class;

        IEnumerable<int> PaginarCarregamentoPorChaveAscendente<TEntidade, Propriedade>(IEspecificacao<TEntidade> especificacao, int pageIndex, int pageCount, Expression<Func<TEntidade, Propriedade>> orderByExpression, Expression<Func<TEntidade, int>> chaveExpression, params Expression<Func<TEntidade, object>>[] inclusoes)
            where TEntidade : class;

        /// <summary>
        /// Takes an int code and a separator that defaults to the pipe character, and returns an
        /// IList rather than an IEnumerable.
        /// </summary>
        IList<TEntidade> CarregarTabelaVerticalAgrupada<TEntidade>(int codigo, string separador = "|")
            where TEntidade : class;

        List<T> ExecutarProcedure<T>(string SPName, System.Collections.Generic.Dictionary<string, object> parametros);
    }
}
