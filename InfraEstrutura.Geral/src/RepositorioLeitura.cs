/*
 * Runs read queries for one entity type against the set that the injected read context supplies.
 * Each query starts from GetSet, adds eager-load paths, and optionally applies a specification
 * filter, an ordering and a Skip/Take page. Most methods return the query unexecuted, so it runs
 * only when the caller enumerates it. The OData methods rebuild filter, orderby, skip and top from
 * their raw text and apply them to the included set. The last method instead runs fixed SQL text
 * with formatted arguments and loads the rows at once.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using System.Web.Http.OData.Query;
using Dominio.Geral.Especificacoes;
using System;

namespace InfraEstrutura.Geral
{
    /// <summary>
    /// Read-only repository: every query path through IncludeMultiple is untracked, and results are
    /// deferred until enumerated.
    /// </summary>
    public class RepositorioLeitura<TEntidade> : IRepositorioLeitura<TEntidade>
      where TEntidade : class
    {
        /// <summary>
        /// The only state the repository keeps; every query begins from a set obtained through this
        /// context.
        /// </summary>
        private IContextoLeitura contextoAtual = null;
        public RepositorioLeitura(IContextoLeitura _contextoAtual)
        {
            contextoAtual = _contextoAtual;
        }

        /// <summary>
        /// A code of zero or below returns null without touching the set. Otherwise DbSet.Find
        /// looks among entities the context already tracks before querying the database.
        /// </summary>
        public TEntidade CarregarPorCodigo(int codigo)
        {
            if (codigo > 0)
                return (GetSet().Find(codigo));
            else
                return default(TEntidade);
        }

        /// <summary>
        /// With no include expressions the empty params array still reaches IncludeMultiple.
        /// AsEnumerable only changes the static type, so the query runs again on each enumeration.
        /// </summary>
        public virtual IEnumerable<TEntidade> CarregarTodos(params Expression<Func<TEntidade, object>>[] inclusoes)
        {
            IQueryable<TEntidade> query = GetSet().AsQueryable();

            query = query.IncludeMultiple(inclusoes);

            return query.AsEnumerable();
        }

        /// <summary>
        /// Same as the expression overload, but include paths are given as dotted property-name
        /// strings.
        /// </summary>
        public virtual IEnumerable<TEntidade> CarregarTodos(params string[] inclusoes)
        {
            IQueryable<TEntidade> query = GetSet().AsQueryable();

            query = query.IncludeMultiple(inclusoes);

            return query.AsEnumerable();
        }


        /// <summary>
        /// Page numbering starts at zero: pageIndex 2 with pageCount 10 skips 20 rows and takes
        /// rows 21 to 30.
        /// </summary>
        public virtual IEnumerable<TEntidade> CarregarTodosComPaginacao<TPropriedade>(int pageIndex, int pageCount, Expression<Func<TEntidade, TPropriedade>> orderByExpression, bool ascending, params Expression<Func<TEntidade, object>>[] inclusoes)
        {
            IQueryable<TEntidade> query = GetSet().AsQueryable();
            query = query.IncludeMultiple(inclusoes);
            // Entity Framework requires an OrderBy before Skip, so the ordering cannot be left
            // out.
            if (ascending)
            {
                // Skip receives the product of page size and index. A pageCount of 0 gives an
                // empty page whatever the index.
                return query.OrderBy(orderByExpression)
                .Skip(pageCount * pageIndex)
                .Take(pageCount);
            }
            else
            {
                return query.OrderByDescending(orderByExpression)
                .Skip(pageCount * pageIndex)
                .Take(pageCount);
            }
        }

        /// <summary>
        /// String-path counterpart of the paged method above. Ordering, skip and take work the same
        /// way.
        /// </summary>
        public virtual IEnumerable<TEntidade> CarregarTodosComPaginacao<TPropriedade>(int pageIndex, int pageCount, Expression<Func<TEntidade, TPropriedade>> orderByExpression, bool ascending, params string[] inclusoes)
        {
            IQueryable<TEntidade> query = GetSet().AsQueryable();
            query = query.IncludeMultiple(inclusoes);
            if (ascending)
            {
                return query.OrderBy(orderByExpression)
                .Skip(pageCount * pageIndex)
                .Take(pageCount);
            }
            else
            {
                return query.OrderByDescending(orderByExpression)
                .Skip(pageCount * pageIndex)
                .Take(pageCount);
            }
        }

        public virtual IEnumerable<TEntidade> CarregarPorEspecificacoes(IEspecificacao<TEntidade> especificacao, params Expression<Func<TEntidade, object>>[] inclusoes)
        {
            IQueryable<TEntidade> query = GetSet().AsQueryable();
            // The specification's predicate is appended after the includes. It becomes part of the
            // same deferred query.
            query = query.IncludeMultiple(inclusoes).Where(especificacao.Satisfeita()).AsQueryable();

            return query.AsEnumerable();
        }

        public virtual IEnumerable<TEntidade> CarregarPorEspecificacoes(IEspecificacao<TEntidade> especificacao, params string[] inclusoes)
        {
            IQueryable<TEntidade> query = GetSet().AsQueryable();

            // Same filter as the expression overload, with string include paths.
            query = query.IncludeMultiple(inclusoes).Where(especificacao.Satisfeita());

            return query.AsEnumerable();
        }

        /// <summary>
        /// The filter runs before ordering and paging, so pages count only matching rows.
        /// </summary>
        public virtual IEnumerable<TEntidade> CarregarPorEspecificacoesComPaginacao<Propriedade>(IEspecificacao<TEntidade> especificacao, int pageIndex, int pageCount, Expression<Func<TEntidade, Propriedade>> orderByExpression, bool ascending, params Expression<Func<TEntidade, object>>[] inclusoes)
        {
            IQueryable<TEntidade> query = GetSet().AsQueryable();

            query = query.IncludeMultiple(inclusoes);

            if (ascending)
            {
                // Example: pageIndex 3 with pageCount 5 filters first, then sorts the matches,
                // skips 15 and returns matches 16 to 20.
                return query
                .Where(especificacao.Satisfeita())
                .OrderBy(orderByExpression)
                .Skip(pageCount * pageIndex)
                .Take(pageCount);
            }
            else
            {
                return query
                .Where(especificacao.Satisfeita())
                .OrderByDescending(orderByExpression)
                .Skip(pageCount * pageIndex)
                .Take(pageCount);
            }
        }

        /// <summary>
        /// String-path counterpart of the filtered, paged method. Filter, ordering and paging steps
        /// are identical.
        /// </summary>
        public virtual IEnumerable<TEntidade> CarregarPorEspecificacoesComPaginacao<Propriedade>(IEspecificacao<TEntidade> especificacao, int pageIndex, int pageCount, Expression<Func<TEntidade, Propriedade>> orderByExpression, bool ascending, params string[] inclusoes)
        {
            IQueryable<TEntidade> query = GetSet().AsQueryable();

            query = query.IncludeMultiple(inclusoes);

            if (ascending)
            {
                return query
                .Where(especificacao.Satisfeita())
                .OrderBy(orderByExpression)
                .Skip(pageCount * pageIndex)
                .Take(pageCount);
            }
            else
            {
                return query
                .Where(especificacao.Satisfeita())
                .OrderByDescending(orderByExpression)
                .Skip(pageCount * pageIndex)
                .Take(pageCount);
            }
        }

        /// <summary>
        /// Returns IQueryable rather than IEnumerable, so callers can keep composing before
        /// execution.
        /// </summary>
        public IQueryable<TEntidade> CarregarPorODataQuery(ODataQueryOptions queryOptions, params Expression<Func<TEntidade, object>>[] inclusoes)
        {
            IQueryable<TEntidade> query = GetSet().AsQueryable().IncludeMultiple(inclusoes);

            // When no $orderby is given, results are sorted by the first reflected property, which
            // keeps Skip valid but depends on property declaration order.
            string ordenacaoDefault = NomePrimeiraPropriedade<TEntidade>();

            // The as cast yields null rather than throwing if the composed query is not an
            // IQueryable of the entity type.
            return MontaQueryComOData(query, queryOptions, ordenacaoDefault) as IQueryable<TEntidade>;
        }

        public IQueryable<TEntidade> CarregarPorODataQuery(ODataQueryOptions queryOptions, params string[] inclusoes)
        {
            IQueryable<TEntidade> query = GetSet().AsQueryable().IncludeMultiple(inclusoes);

            string ordenacaoDefault = NomePrimeiraPropriedade<TEntidade>();

            return MontaQueryComOData(query, queryOptions, ordenacaoDefault) as IQueryable<TEntidade>;
        }

        /// <summary>
        /// Each option is rebuilt from its raw value and applied in a fixed order: filter, orderby,
        /// skip, then top.
        /// </summary>
        public IQueryable MontaQueryComOData(IQueryable odata, ODataQueryOptions queryOptions, string ordenacaoPadrao)
        {
            // One default settings object is shared by the filter, skip and top steps. The orderby
            // steps are applied without it.
            var querySettings = new ODataQuerySettings();
            if (queryOptions.Filter != null)
            {
                // The Context carries the model and element type that the raw $filter text is
                // parsed against.
                FilterQueryOption filtra = new FilterQueryOption(queryOptions.Filter.RawValue, queryOptions.Context);
                odata = filtra.ApplyTo(odata, querySettings);
            }

            if (queryOptions.OrderBy != null)
            {
                OrderByQueryOption orderBy = new OrderByQueryOption(queryOptions.OrderBy.RawValue, queryOptions.Context);
                // Ordering is applied after the filter and before skip and top, so the page is
                // taken from the ordered rows.
                odata = orderBy.ApplyTo(odata);
            }
            else
            {
                // The fallback ordering is applied only when a query object is present.
                if (odata != null)
                {
                    // The default sort name is parsed as if it were an $orderby value.
                    var orderByPadrao = new OrderByQueryOption(ordenacaoPadrao, queryOptions.Context);
                    odata = orderByPadrao.ApplyTo(odata);
                }
            }

            if (queryOptions.Skip != null)
            {
                // Example: $skip=40 with $top=20 after ordering returns rows 41 to 60 of the
                // filtered result.
                SkipQueryOption skip = new SkipQueryOption(queryOptions.Skip.RawValue, queryOptions.Context);
                odata = skip.ApplyTo(odata, querySettings);
            }

            // $top is applied last, so it limits the size of the returned page, not the rows
            // seen before filtering.
            if (queryOptions.Top != null)
            {
                TopQueryOption top = new TopQueryOption(queryOptions.Top.RawValue, queryOptions.Context);
                odata = top.ApplyTo(odata, querySettings);
            }
            // The result is still deferred; nothing has run against the database yet.
            return odata;
        }

        private string NomePrimeiraPropriedade<T>()
        {
            // GetProperties returns public properties, inherited ones included. FirstOrDefault
            // takes whichever comes first in the returned array.
            var prop = typeof(T).GetProperties().FirstOrDefault();

            // An entity with no public properties yields an empty sort name.
            if (prop != null)
                return prop.Name;
            else
                return string.Empty;
        }

        private DbSet<TEntidade> GetSet()
        {
            // Every query method starts here, so all of them read through the same context
            // instance.
            return contextoAtual.CreateSet<TEntidade>();
        }

        /// <summary>
        /// Returns only the keys of the requested page, without AsNoTracking, sorted descending.
        /// </summary>
        public IEnumerable<int> PaginarCarregamentoPorChaveDescendente<Propriedade>(IEspecificacao<TEntidade> especificacao, int pageIndex, int pageCount, Expression<Func<TEntidade, Propriedade>> orderByExpression, Expression<Func<TEntidade, int>> chaveExpression, params Expression<Func<TEntidade, object>>[] inclusoes)
        {
            // Include is called once per expression here instead of going through IncludeMultiple.
            var set = GetSet();
            IQueryable<TEntidade> query = set.AsQueryable();
            // Each Include wraps the previous query. Zero expressions leave the set unchanged.
            foreach (var item in inclusoes)
            {
                query = query.Include(item);
            }

            // Because the query ends in a Select of int keys, the included navigations do not
            // shape what is returned. Example: pageIndex 1 and pageCount 25 skips the 25
            // highest-ordered matches and returns the keys of the next 25.
            return query
                .Where(especificacao.Satisfeita())
                .OrderByDescending(orderByExpression)
                .Skip(pageCount * pageIndex)
                .Take(pageCount)
                .Select(chaveExpression);
        }

        /// <summary>
        /// Mirrors the descending variant, with the smallest ordering values first.
        /// </summary>
        public IEnumerable<int> PaginarCarregamentoPorChaveAscendente<Propriedade>(IEspecificacao<TEntidade> especificacao, int pageIndex, int pageCount, Expression<Func<TEntidade, Propriedade>> orderByExpression, Expression<Func<TEntidade, int>> chaveExpression, params Expression<Func<TEntidade, object>>[] inclusoes)
        {
            var set = GetSet();
            IQueryable<TEntidade> query = set.AsQueryable();
            foreach (var item in inclusoes)
            {
                query = query.Include(item);
            }

            return query
                .Where(especificacao.Satisfeita())
                .OrderBy(orderByExpression)
                .Skip(pageCount * pageIndex)
                .Take(pageCount)
                .Select(chaveExpression);
        }

        /// <summary>
        /// Unlike the other methods, this one runs raw SQL and materialises the rows immediately.
        /// </summary>
        public IList<TEntidade> CarregarTabelaVerticalAgrupada(int codigo, string separador = "|")
        {
            // Single quotes are doubled because the separator is formatted straight into the SQL
            // text; a null separator becomes empty.
            string separadorSeguro = (separador ?? string.Empty).Replace("'", "''");
            // The escaped separator fills placeholder 0 and the code fills placeholder 1 of the
            // SQL template. ToList executes the query and returns the rows as entities of this
            // set.
            return GetSet()
                .SqlQuery(string.Format(SqlPadroes.SQL_SELECT_TABELA_VERTICAL, separadorSeguro, codigo))
                .ToList();
        }
    }
}
