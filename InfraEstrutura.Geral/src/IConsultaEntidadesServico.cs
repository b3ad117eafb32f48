/*
 * Read-side entity service with no context type parameter; it offers the same loaders as
 * IConsultaEntidadesDominioServico except ExecutarProcedure. Entities are loaded by int key, all
 * at once, by specification, through OData query options or one page at a time. Each loader
 * accepts optional navigation includes given as expressions.
 */
using Dominio.Geral.Especificacoes;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Web.Http.OData.Query;

namespace InfraEstrutura.Geral
{
    public interface IConsultaEntidadesServico : IDisposable
    {
        TEntidade CarregarPorCodigo<TEntidade>(int codigo)
            where TEntidade : class;

        IEnumerable<TEntidade> CarregarTodos<TEntidade>(params Expression<Func<TEntidade, object>>[] inclusoes)
            where TEntidade : class;

        /// <summary>
        /// With lambda literals, callers write both type arguments, since TEntidade appears only
        /// inside the lambdas and C# cannot infer just one of the two.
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

        /// <summary>
        /// Returns IEnumerable here, whereas the IRepositorio and IRepositorioLeitura versions
        /// return IQueryable.
        /// </summary>
        IEnumerable<TEntidade> CarregarPorODataQuery<TEntidade>(ODataQueryOptions queryOptions, params Expression<Func<TEntidade, object>>[] includes)
            where TEntidade : class;

        /// <summary>
        /// Returns only the int values picked by chaveExpression for one page, not entities; the
        /// direction comes from the method name instead of an ascending flag.
        /// </summary>
        IEnumerable<int> PaginarCarregamentoPorChaveDescendente<TEntidade, Propriedade>(IEspecificacao<TEntidade> especificacao, int pageIndex, int pageCount, Expression<Func<TEntidade, Propriedade>> orderByExpression, Expression<Func<TEntidade, int>> chaveExpression, params Expression<Func<TEntidade, object>>[] inclusoes)
            where TEntidade : class;

        IEnumerable<int> PaginarCarregamentoPorChaveAscendente<TEntidade, Propriedade>(IEspecificacao<TEntidade> especificacao, int pageIndex, int pageCount, Expression<Func<TEntidade, Propriedade>> orderByExpression, Expression<Func<TEntidade, int>> chaveExpression, params Expression<Func<TEntidade, object>>[] inclusoes)
            where TEntidade : class;

        /// <summary>
        /// separador defaults to the pipe character, and the result is an IList.
        /// </summary>
        IList<TEntidade> CarregarTabelaVerticalAgrupada<TEntidade>(int codigo, string separador = "|")
            where TEntidade : class;
    }
}
