/*
 * Repository for a single entity type that combines reads and writes. It adds, removes, updates
 * and marks entities unchanged, loads them by int key, all at once, by specification or through
 * OData options, and pages the results. Most loaders come in pairs, one taking include expressions
 * and one taking include path strings. Writes are followed by SaveChanges or Commit, and the two
 * key-paging methods return only int keys.
 */
using Dominio.Geral.Especificacoes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web.Http.OData.Query;

namespace InfraEstrutura.Geral
{
    public interface IRepositorio<TEntidade>
      where TEntidade : class
    {
        TEntidade Adicionar(TEntidade item);

        void Remover(TEntidade item);

        void Atualizar(TEntidade item);

        void NaoModificado(TEntidade item);

        TEntidade CarregarPorCodigo(int id);

        IEnumerable<TEntidade> CarregarTodos(params Expression<Func<TEntidade, object>>[] inclusoes);

        /// <summary>
        /// The compiler does not check string includes, unlike the expression overload above. A
        /// call with no includes fits both params overloads equally and fails with an ambiguity
        /// error, so pass an empty array of the wanted type.
        /// </summary>
        IEnumerable<TEntidade> CarregarTodos(params string[] inclusoes);

        IEnumerable<TEntidade> CarregarTodosComPaginacao<TPropriedade>(int pageIndex, int pageCount,
                                                Expression<Func<TEntidade, TPropriedade>> orderByExpression,
                                                    bool ascending, params Expression<Func<TEntidade, object>>[] inclusoes);


        IEnumerable<TEntidade> CarregarTodosComPaginacao<TPropriedade>(int pageIndex, int pageCount,
                                                Expression<Func<TEntidade, TPropriedade>> orderByExpression,
                                                    bool ascending, params string[] inclusoes);

        /// <summary>
        /// The same ambiguity applies here: a call with only a specification compiles only if it
        /// passes an empty typed include array.
        /// </summary>
        IEnumerable<TEntidade> CarregarPorEspecificacoes(IEspecificacao<TEntidade> especificacao, params Expression<Func<TEntidade, object>>[] inclusoes);
        IEnumerable<TEntidade> CarregarPorEspecificacoes(IEspecificacao<TEntidade> especificacao, params string[] inclusoes);


        IEnumerable<TEntidade> CarregarPorEspecificacoesComPaginacao<Propriedade>(IEspecificacao<TEntidade> especificacao,
                                int pageIndex, int pageCount, Expression<Func<TEntidade, Propriedade>> orderByExpression, bool ascending, params Expression<Func<TEntidade, object>>[] inclusoes);


        IEnumerable<TEntidade> CarregarPorEspecificacoesComPaginacao<Propriedade>(IEspecificacao<TEntidade> especificacao,
                                int pageIndex, int pageCount, Expression<Func<TEntidade, Propriedade>> orderByExpression, bool ascending, params string[] inclusoes);


        /// <summary>
        /// Returns IQueryable, unlike the IEnumerable results of the other loaders, so the caller
        /// can keep adding LINQ operators to it.
        /// </summary>
        IQueryable<TEntidade> CarregarPorODataQuery(ODataQueryOptions queryOptions, params Expression<Func<TEntidade, object>>[] includes);

        IQueryable<TEntidade> CarregarPorODataQuery(ODataQueryOptions queryOptions, params string[] includes);

        void AdicionarTodos(IEnumerable<TEntidade> list);

        void Commit(bool saveChanges);

        /// <summary>
        /// Guarda as alterações realizadas no contexto do EF no banco de dados
        /// </summary>
        void SaveChanges();


        /// <summary>
        /// Returns the int values picked by chaveExpression for one page of the entities that match
        /// the specification, not the entities; the Descendente and Ascendente names replace an
        /// ascending flag.
        /// </summary>
        IEnumerable<int> PaginarCarregamentoPorChaveDescendente<Propriedade>(IEspecificacao<TEntidade> especificacao, int pageIndex, int pageCount, Expression<Func<TEntidade, Propriedade>> orderByExpression, Expression<Func<TEntidade, int>> chaveExpression, params Expression<Func<TEntidade, object>>[] inclusoes);

        IEnumerable<int> PaginarCarregamentoPorChaveAscendente<Propriedade>(IEspecificacao<TEntidade> especificacao, int pageIndex, int pageCount, Expression<Func<TEntidade, Propriedade>> orderByExpression, Expression<Func<TEntidade, int>> chaveExpression, params Expression<Func<TEntidade, object>>[] inclusoes);
    }
}
