/*
 * Read repository for one entity type over a read context. Every query starts from the DbSet
 * returned by CreateSet, adds includes, and may then filter by specification, order and page. Most
 * methods return deferred sequences that reach the database only when enumerated. OData requests
 * are rebuilt option by option in MontaQueryComOData, ordering by the entity's first reflected
 * property when no $orderby is given. The key paging methods return only the int keys of a page,
 * and CarregarTabelaVerticalAgrupada runs raw SQL from a shared template.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Linq.Expressions;
using InfraEstrutura.Geral.CQRS.Dominio;
using System.Web.Http.OData.Query;
using System.Data.Entity;
using System.Reflection;
using Dominio.Geral.Utilitarios;
using Dominio.Geral.Especificacoes;
using InfraEstrutura.Geral.Dominio.Contexto;
using Dominio.Geral.Entidades;

namespace InfraEstrutura.Geral.CQRS.Dominio
{
    public class RepositorioLeituraDominio<TEntidade, TContexto> : IRepositorioLeitura<TEntidade> where TEntidade : class where TContexto : class
    {
        private IContextoLeituraDominio<TContexto> contextoAtual = null;
        #region Construtor
        public RepositorioLeituraDominio(IContextoLeituraDominio<TContexto> _contextoAtual)
        {
            contextoAtual = _contextoAtual;
        }



        #endregion
        #region Methods

        /// <summary>
        /// A codigo of zero or less returns null without querying. Find looks in the context's
        /// tracked entities before the database.
        /// </summary>
        public TEntidade CarregarPorCodigo(int codigo)
        {
            if (codigo > 0)
                return GetSet().Find(codigo);
            return default(TEntidade);
        }
        /// <summary>
        /// Includes are given as expressions. The table is read when the result is enumerated.
        /// </summary>
        public virtual IEnumerable<TEntidade> CarregarTodos(params Expression<Func<TEntidade, object>>[] inclusoes)
        {
            IQueryable<TEntidade> query = GetSet().AsQueryable();
            query = query.IncludeMultiple(inclusoes);
            return query.AsEnumerable();
        }
        /// <summary>
        /// Same as the overload above, but includes are given as navigation path strings.
        /// </summary>
        public virtual IEnumerable<TEntidade> CarregarTodos(params string[] inclusoes)
        {
            IQueryable<TEntidade> query = GetSet().AsQueryable();
            query = query.IncludeMultiple(inclusoes);

            return query.AsEnumerable();
        }
        /// <summary>
        /// pageIndex is zero-based. Skip(pageCount * pageIndex) with pageIndex 2 and pageCount 10
        /// skips 20 rows and returns rows 21–30 of the ordered result. Ordering comes before Skip
        /// because LINQ to Entities requires an ordered query to skip.
        /// </summary>
        public virtual IEnumerable<TEntidade> CarregarTodosComPaginacao<TPropriedade>(int pageIndex, int pageCount,
            Expression<Func<TEntidade, TPropriedade>> orderByExpression,
            bool ascending, params Expression<Func<TEntidade, object>>[] inclusoes)
        {
            IQueryable<TEntidade> query = GetSet().AsQueryable();
            query = query.IncludeMultiple(inclusoes);

            if (ascending)
            {
                return query.OrderBy(orderByExpression).Skip(pageCount * pageIndex).Take(pageCount);
            }

            return query.OrderByDescending(orderByExpression).Skip(pageCount * pageIndex).Take(pageCount);
        }
        /// <summary>
        /// String-include twin of the paging overload above, with the same arithmetic.
        /// </summary>
        public virtual IEnumerable<TEntidade> CarregarTodosComPaginacao<TPropriedade>(int pageIndex, int pageCount,
            Expression<Func<TEntidade, TPropriedade>> orderByExpression,
            bool ascending, params string[] inclusoes)
        {
            IQueryable<TEntidade> query = GetSet().AsQueryable();
            query = query.IncludeMultiple(inclusoes);
            if (ascending)
            {
                return query.OrderBy(orderByExpression).Skip(pageCount * pageIndex).Take(pageCount);
            }

            return query.OrderByDescending(orderByExpression).Skip(pageCount * pageIndex).Take(pageCount);
        }
        /// <summary>
        /// The specification's expression is applied after the includes. Execution waits until
        /// enumeration.
        /// </summary>
        public virtual IEnumerable<TEntidade> CarregarPorEspecificacoes(IEspecificacao<TEntidade> especificacao, params Expression<Func<TEntidade, object>>[] inclusoes)
        {
            IQueryable<TEntidade> query = GetSet().AsQueryable();
            query = query.IncludeMultiple(inclusoes);

            query = query.Where(especificacao.Satisfeita()).AsQueryable();

            return query.AsEnumerable();
        }
        public virtual IEnumerable<TEntidade> CarregarPorEspecificacoes(IEspecificacao<TEntidade> especificacao, params string[] inclusoes)
        {
            IQueryable<TEntidade> query = GetSet().AsQueryable();
            query = query.IncludeMultiple(inclusoes);

            query = query.Where(especificacao.Satisfeita());
            return query.AsEnumerable();
        }
        /// <summary>
        /// Filters first, then orders and pages, so page numbers count only matching rows. For
        /// example, pageIndex 1 with pageCount 5 returns matching rows 6–10.
        /// </summary>
        public virtual IEnumerable<TEntidade> CarregarPorEspecificacoesComPaginacao<Propriedade>(IEspecificacao<TEntidade> especificacao, int pageIndex, int pageCount,
            Expression<Func<TEntidade, Propriedade>> orderByExpression,
            bool ascending, params Expression<Func<TEntidade, object>>[] inclusoes)
        {
            IQueryable<TEntidade> query = GetSet().AsQueryable();
            query = query.IncludeMultiple(inclusoes);

            if (ascending)
            {
                return query.Where(especificacao.Satisfeita()).OrderBy(orderByExpression).Skip(pageCount * pageIndex).Take(pageCount);
            }

            return query.Where(especificacao.Satisfeita()).OrderByDescending(orderByExpression).Skip(pageCount * pageIndex).Take(pageCount);
        }
        public virtual IEnumerable<TEntidade> CarregarPorEspecificacoesComPaginacao<Propriedade>(IEspecificacao<TEntidade> especificacao, int pageIndex, int pageCount,
            Expression<Func<TEntidade, Propriedade>> orderByExpression,
            bool ascending, params string[] inclusoes)
        {
            IQueryable<TEntidade> query = GetSet().AsQueryable();
            query = query.IncludeMultiple(inclusoes);

            if (ascending)
            {
                return query.Where(especificacao.Satisfeita()).OrderBy(orderByExpression).Skip(pageCount * pageIndex).Take(pageCount);
            }

            return query.Where(especificacao.Satisfeita()).OrderByDescending(orderByExpression).Skip(pageCount * pageIndex).Take(pageCount);
        }
        /// <summary>
        /// The fallback ordering is the name of the first property that reflection reports for
        /// TEntidade.
        /// </summary>
        public IQueryable<TEntidade> CarregarPorODataQuery(ODataQueryOptions queryOptions, params Expression<Func<TEntidade, object>>[] inclusoes)
        {
            var query = GetSet().AsQueryable().IncludeMultiple(inclusoes);
            var nomePropriedade = this.NomePrimeiraPropriedade<TEntidade>();
            return MontaQueryComOData(query, queryOptions, nomePropriedade) as IQueryable<TEntidade>;
        }
        public IQueryable<TEntidade> CarregarPorODataQuery(ODataQueryOptions queryOptions, params string[] inclusoes)
        {
            var query = GetSet().AsQueryable().IncludeMultiple(inclusoes);
            var nomePropriedade = this.NomePrimeiraPropriedade<TEntidade>();
            return MontaQueryComOData(query, queryOptions, nomePropriedade) as IQueryable<TEntidade>;
        }
        /// <summary>
        /// Options are applied in a fixed order: filter, orderby, skip, then top; each is rebuilt
        /// from its raw text against the request context.
        /// </summary>
        public IQueryable MontaQueryComOData(IQueryable odata, ODataQueryOptions queryOptions, string ordenacaoPadrao)
        {
            var settings = new ODataQuerySettings()
            {

            };

            if (queryOptions.Filter != null)
            {
                // Each option is rebuilt from its raw text and parsed against the request context,
                // then applied to the query built so far.
                var filterOption = new FilterQueryOption(queryOptions.Filter.RawValue, queryOptions.Context);
                odata = filterOption.ApplyTo(odata, settings);
            }
            if (queryOptions.OrderBy != null)
            {
                var orderByQueryOption = new OrderByQueryOption(queryOptions.OrderBy.RawValue, queryOptions.Context);
                odata = orderByQueryOption.ApplyTo(odata);
            }
            else if (odata != null)
            {
                // With no $orderby, the default property name is used so that $skip and $top
                // always act on an ordered query.
                var orderByQueryOption = new OrderByQueryOption(ordenacaoPadrao, queryOptions.Context);
                odata = orderByQueryOption.ApplyTo(odata);
            }
            if (queryOptions.Skip != null)
            {
                var skipQueryOption = new SkipQueryOption(queryOptions.Skip.RawValue, queryOptions.Context);
                odata = skipQueryOption.ApplyTo(odata, settings);
            }
            if (queryOptions.Top != null)
            {
                var topQueryOption = new TopQueryOption(queryOptions.Top.RawValue, queryOptions.Context);
                odata = topQueryOption.ApplyTo(odata, settings);
            }
            return odata;
        }
        /// <summary>
        /// GetProperties is not guaranteed to return declaration order, so the default sort is
        /// whichever public property comes first in that array. A type with no public properties
        /// yields an empty string.
        /// </summary>
        private string NomePrimeiraPropriedade<T>()
        {

            PropertyInfo property = typeof(T).GetProperties().FirstOrDefault(props => props != null);
            if (property != null)
                return property.Name;
            return string.Empty;

        }
        private DbSet<TEntidade> GetSet()
        {
            return contextoAtual.CreateSet<TEntidade>();
        }
        /// <summary>
        /// Orders descending by orderByExpression, takes one page, then projects each row through
        /// chaveExpression so only int keys come back. Includes are added one by one with Include
        /// rather than IncludeMultiple.
        /// </summary>
        public IEnumerable<int> PaginarCarregamentoPorChaveDescendente<Propriedade>
            (IEspecificacao<TEntidade> especificacao, int pageIndex,
            int pageCount, Expression<Func<TEntidade, Propriedade>> orderByExpression, Expression<Func<TEntidade, int>> chaveExpression,
            params Expression<Func<TEntidade, object>>[] inclusoes)
        {
            var dbSetTable = GetSet();
            IQueryable<TEntidade> query = dbSetTable.AsQueryable();
            foreach (var inclusao in inclusoes)
            {
                query = query.Include(inclusao);
            }

            return query.Where(especificacao.Satisfeita()).OrderByDescending(orderByExpression).Skip(pageCount * pageIndex).Take(pageCount).Select(chaveExpression);

        }
        /// <summary>
        /// Ascending twin of the method above, with the same Skip(pageCount * pageIndex) paging.
        /// </summary>
        public IEnumerable<int> PaginarCarregamentoPorChaveAscendente<Propriedade>
            (IEspecificacao<TEntidade> especificacao, int pageIndex,
            int pageCount, Expression<Func<TEntidade, Propriedade>> orderByExpression, Expression<Func<TEntidade, int>> chaveExpression,
            params Expression<Func<TEntidade, object>>[] inclusoes)
        {
            var dbSetTable = GetSet();
            IQueryable<TEntidade> query = dbSetTable.AsQueryable();
            foreach (var inclusao in inclusoes)
            {
                query = query.Include(inclusao);

            }

            return query.Where(especificacao.Satisfeita()).OrderBy(orderByExpression).Skip(pageCount * pageIndex).Take(pageCount).Select(chaveExpression);

        }

        /// <summary>
        /// separador fills placeholder {0} and codigo fills {1} of
        /// SqlPadroes.SQL_SELECT_TABELA_VERTICAL, both inserted into the SQL text by string.Format.
        /// ToList runs the query at once.
        /// </summary>
        public IList<TEntidade> CarregarTabelaVerticalAgrupada(int codigo, string separador = "|")
        {
            var dbSetTable = GetSet();
            return dbSetTable.SqlQuery(string.Format(SqlPadroes.SQL_SELECT_TABELA_VERTICAL, separador, codigo)).ToList();

        }

        #endregion
    }

}
