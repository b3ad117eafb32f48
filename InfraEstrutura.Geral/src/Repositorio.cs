/*
 * Generic Entity Framework repository over an IContexto. Write methods forward each non-null
 * entity to the context's tracking calls. Read methods start from the context's DbSet, add
 * includes, a specification filter, ordering and paging, and return deferred queries that run when
 * enumerated. The OData overloads apply $filter, $orderby, $skip and $top from the request
 * options, falling back to the entity's first reflected property as the sort. Changes reach the
 * database only through SaveChanges or Commit on the context.
 */
using Dominio.Geral.Especificacoes;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using System.Web.Http.OData.Query;

namespace InfraEstrutura.Geral
{
    public class Repositorio<TEntidade> : IRepositorio<TEntidade> where TEntidade : class
    {
        /// <summary>
        /// Public, so callers can reach the same context whose changes SaveChanges and Commit
        /// persist.
        /// </summary>
        public IContexto contextoAtual;

        public Repositorio(IContexto contexto)
        {
            contextoAtual = contexto;
        }

        public TEntidade Adicionar(TEntidade item)
        {
            // Null input returns null and attaches nothing.
            if (item != null)
                return this.contextoAtual.Attach(item);

            return default(TEntidade);
        }

        public void Remover(TEntidade item)
        {
            if (item != null)
            {
                this.contextoAtual.Delete(item);
            }
        }

        public void NaoModificado(TEntidade item)
        {
            if (item != null)
                this.contextoAtual.Unchanged(item);
        }

        public void Atualizar(TEntidade item)
        {
            if (item != null)
                this.contextoAtual.SetModified(item);
        }

        public virtual TEntidade CarregarPorCodigo(int codigo)
        {
            // Virtual so a subclass can change the lookup. Codes of zero or below return null
            // without a query, and Find first checks entities the context already tracks.
            if (codigo > 0)
                return GetSet().Find(codigo);

            return default(TEntidade);
        }

        /// <summary>
        /// Includes here are lambda navigation paths; the next overload takes them as string paths.
        /// </summary>
        public virtual IEnumerable<TEntidade> CarregarTodos(params Expression<Func<TEntidade, object>>[] inclusoes)
        {
            IQueryable<TEntidade> query = GetSet().AsQueryable();
            query = query.IncludeMultiple(inclusoes);
            // AsEnumerable keeps execution deferred: the whole set is read when the caller
            // enumerates.
            return query.AsEnumerable();
        }

        public virtual IEnumerable<TEntidade> CarregarTodos(params String[] inclusoes)
        {
            IQueryable<TEntidade> query = GetSet().AsQueryable();
            query = query.IncludeMultiple(inclusoes);
            return query.AsEnumerable();            
        }


        /// <summary>
        /// pageIndex is zero-based. For example, pageIndex 2 with pageCount 10 skips 20 rows and
        /// returns rows 21 to 30 in the chosen order.
        /// </summary>
        public virtual IEnumerable<TEntidade> CarregarTodosComPaginacao<TPropriedade>(int pageIndex, int pageCount,
            Expression<Func<TEntidade, TPropriedade>> orderByExpression, Boolean ascending,
            params Expression<Func<TEntidade, object>>[] inclusoes)
        {
            IQueryable<TEntidade> query = GetSet().AsQueryable();
            query = query.IncludeMultiple(inclusoes);
            if (ascending) {
                // The ordering comes before Skip and Take so each page is a stable slice of the
                // sorted rows.
                return query
                    .OrderBy(orderByExpression)
                    .Skip(pageCount * pageIndex)
                    .Take(pageCount);
            }
            else {
                return query
                        .OrderByDescending(orderByExpression)
                        .Skip(pageCount * pageIndex)
                        .Take(pageCount);
            }            
        }


        public virtual IEnumerable<TEntidade> CarregarTodosComPaginacao<TPropriedade>(int pageIndex, int pageCount,
            Expression<Func<TEntidade, TPropriedade>> orderByExpression, Boolean ascending,
            params String[] inclusoes)
        {
            IQueryable<TEntidade> query = GetSet().AsQueryable();
            query = query.IncludeMultiple(inclusoes);
            if (ascending)
            {
                return query
                    .OrderBy(orderByExpression)                    
                    .Skip(pageCount * pageIndex)
                    .Take(pageCount);
            }
            else
            {
                return query
                        .OrderByDescending(orderByExpression)                        
                        .Skip(pageCount * pageIndex)
                        .Take(pageCount);
            }
        }


        /// <summary>
        /// The specification supplies an expression, so the filter is translated to SQL rather than
        /// run in memory.
        /// </summary>
        public virtual IEnumerable<TEntidade> CarregarPorEspecificacoes(IEspecificacao<TEntidade> especificacao, params Expression<Func<TEntidade, object>>[] inclusoes)
        {
            IQueryable<TEntidade> query = GetSet().AsQueryable();
            query = query.IncludeMultiple(inclusoes);
            query = query.Where(especificacao.Satisfeita()).AsQueryable();
            return query.AsEnumerable();
        }

        public virtual IEnumerable<TEntidade> CarregarPorEspecificacoes(IEspecificacao<TEntidade> especificacao, params String[] inclusoes)
        {
            IQueryable<TEntidade> query = GetSet().AsQueryable();
            query = query.IncludeMultiple(inclusoes);
            query = query.Where(especificacao.Satisfeita());
            return query.AsEnumerable();
        }
        /// <summary>
        /// The filter is applied before ordering and paging, so pages count only matching rows.
        /// </summary>
        public virtual IEnumerable<TEntidade> CarregarPorEspecificacoesComPaginacao<Propriedade>(IEspecificacao<TEntidade> especificacao, int pageIndex, int pageCount, Expression<Func<TEntidade, Propriedade>> orderByExpression, Boolean ascending, params Expression<Func<TEntidade, object>>[] inclusoes)
        {
            IQueryable<TEntidade> query = GetSet().AsQueryable();
            query = query.IncludeMultiple(inclusoes);
            if (ascending) {
                // For example, pageIndex 0 with pageCount 25 returns the first 25 matching rows by
                // ascending orderByExpression.
                return query.Where(especificacao.Satisfeita())
                    .OrderBy(orderByExpression)
                    .Skip(pageCount * pageIndex)
                    .Take(pageCount);
            }
            else {
                return query.Where(especificacao.Satisfeita())
                        .OrderByDescending(orderByExpression)
                        .Skip(pageCount * pageIndex)
                        .Take(pageCount);
            }


            
        }


        public virtual IEnumerable<TEntidade> CarregarPorEspecificacoesComPaginacao<Propriedade>(IEspecificacao<TEntidade> especificacao, int pageIndex, int pageCount, Expression<Func<TEntidade, Propriedade>> orderByExpression, Boolean ascending, params String[] inclusoes)
        {
            IQueryable<TEntidade> query = GetSet().AsQueryable();
            query = query.IncludeMultiple(inclusoes);

            if (ascending)
            {
                return query.Where(especificacao.Satisfeita())
                    .OrderBy(orderByExpression)
                    .Skip(pageCount * pageIndex)
                    .Take(pageCount);
            }
            else
            {
                return query.Where(especificacao.Satisfeita())
                        .OrderByDescending(orderByExpression)
                        .Skip(pageCount * pageIndex)
                        .Take(pageCount);
            }

            
        }

        /// <summary>
        /// Carrega dados aplicando  as regras do OData
        /// </summary>
        public IQueryable<TEntidade> CarregarPorODataQuery(ODataQueryOptions queryOptions, params Expression<Func<TEntidade, object>>[] inclusoes)
        {
            // Includes are added before the OData options so filtered and paged entities still
            // carry their navigation data.
            IQueryable<TEntidade> query = GetSet().AsQueryable().IncludeMultiple(inclusoes);

            // Used only when the request has no $orderby.
            string orderby = NomePrimeiraPropriedade<TEntidade>();

            // The as cast returns null if the composed query is not an IQueryable of TEntidade.
            return MontaQueryComOData(query, queryOptions, orderby) as IQueryable<TEntidade>;
        }

        /// <summary>
        /// Metodo que carrega todos do contexto dependendo do parametro enviado com os Includes enviados 
        /// </summary>
        public IQueryable<TEntidade> CarregarPorODataQuery(ODataQueryOptions queryOptions, params String[] inclusoes)
        {
            IQueryable<TEntidade> query = GetSet().AsQueryable().IncludeMultiple(inclusoes);

            string orderby = NomePrimeiraPropriedade<TEntidade>();

            return MontaQueryComOData(query, queryOptions, orderby) as IQueryable<TEntidade>;
        }


        /// <summary>
        /// Applies $filter, $orderby, $skip and $top in this order; when no $orderby is given, the
        /// ordenacaoPadrao name is used as the sort.
        /// </summary>
        public IQueryable MontaQueryComOData(IQueryable odata, ODataQueryOptions queryOptions, string ordenacaoPadrao) {
            // Default settings are passed to the filter, skip and top options.
            ODataQuerySettings settings = new ODataQuerySettings();
            //Aplica regras do Filter
            if (queryOptions.Filter != null)
            {
                // Each option is rebuilt from its raw text and the request context, then applied
                // to the running query.
                FilterQueryOption filterOption = new FilterQueryOption(queryOptions.Filter.RawValue, queryOptions.Context);
                odata = filterOption.ApplyTo(odata, settings);
            }
            //Aplica regras de Order By
            if (queryOptions.OrderBy != null)
            {
                OrderByQueryOption orderBy = new OrderByQueryOption(queryOptions.OrderBy.RawValue, queryOptions.Context);
                odata = orderBy.ApplyTo(odata);                
            }
            else if (odata != null)
            {
                // With no $orderby, the query is sorted by ordenacaoPadrao so that $skip and $top
                // act on an ordered sequence.
                OrderByQueryOption orderBy = new OrderByQueryOption(ordenacaoPadrao, queryOptions.Context);
                odata = orderBy.ApplyTo(odata);
            }
            //Aplica regras do Skip
            if (queryOptions.Skip != null)
            {
                // Skip runs before Top. For example, $skip=20 with $top=10 yields items 21 to 30
                // of the ordered result.
                SkipQueryOption skipQuery = new SkipQueryOption(queryOptions.Skip.RawValue, queryOptions.Context);
                odata = skipQuery.ApplyTo(odata, settings);
            }
            //Aplica regras de Pagine
            if (queryOptions.Top != null)
            {
                TopQueryOption topOption = new TopQueryOption(queryOptions.Top.RawValue, queryOptions.Context);
                odata = topOption.ApplyTo(odata, settings);
            }
                    

            return odata;
        }

        private string NomePrimeiraPropriedade<T>()
        {
            // Takes whatever property reflection lists first. A type with no public properties
            // yields an empty string.
            var firstProperty = typeof(T).GetProperties().FirstOrDefault();
            if (firstProperty != null)
                return firstProperty.Name;
            else
                return string.Empty;
        }

        private DbSet<TEntidade> GetSet()
        {
            return this.contextoAtual.CreateSet<TEntidade>();
        }

        public void Commit(Boolean saveChanges)
        {
            this.contextoAtual.Commit(saveChanges);
        }

        public void SaveChanges()
        {
            this.contextoAtual.SaveChanges();
        }

        /// <summary>
        /// Não devolve os itens na interface.
        /// </summary>
        public void AdicionarTodos(IEnumerable<TEntidade> list)
        {
            if(list != null) {
                this.contextoAtual.AdicionarTodos(list);
            }
        }

        public IEnumerable<int> CarregarCodigosParaConsulta(int skip, int take, IEspecificacao<TEntidade> espec) {
            var objectSet = contextoAtual.CreateObjectSet<TEntidade>();

            var tabela = objectSet.Table;
            var primeiraChave = objectSet.ElementType.KeyMembers.First().Name;

            var where = this.contextoAtual.CreateSet<TEntidade>().Where(espec.Satisfeita()).Select(t => t).ToString();
            where = where.Replace("\\", "");

            var sql = String.Format("SELECT FIRST ({0}) SKIP({1}) {2} FROM {3} ", take, skip, primeiraChave, tabela);
            Console.WriteLine(sql);
            return new List<int>();
        }


        /// <summary>
        /// Returns only the key values of one page in descending order. For example, pageIndex 1
        /// with pageCount 50 gives the keys of matching rows 51 to 100.
        /// </summary>
        public IEnumerable<int> PaginarCarregamentoPorChaveDescendente<Propriedade>(IEspecificacao<TEntidade> especificacao, int pageIndex, int pageCount, Expression<Func<TEntidade, Propriedade>> orderByExpression, Expression<Func<TEntidade, int>> chaveExpression, params Expression<Func<TEntidade, object>>[] inclusoes) {
            var set = GetSet();
            IQueryable<TEntidade> query = set.AsQueryable();
            // Each navigation path is added with its own Include call.
            foreach (var inclusao in inclusoes) {
                query = query.Include(inclusao);
            }
            return query
                    .Where(especificacao.Satisfeita())
                    .OrderByDescending(orderByExpression)
                    .Skip(pageCount * pageIndex)
                    .Take(pageCount)
                    .Select(chaveExpression);
        }

        /// <summary>
        /// Ascending counterpart of the method above, with the same paging arithmetic and key
        /// projection.
        /// </summary>
        public IEnumerable<int> PaginarCarregamentoPorChaveAscendente<Propriedade>(IEspecificacao<TEntidade> especificacao, int pageIndex, int pageCount, Expression<Func<TEntidade, Propriedade>> orderByExpression, Expression<Func<TEntidade, int>> chaveExpression, params Expression<Func<TEntidade, object>>[] inclusoes)
        {
            var set = GetSet();
            IQueryable<TEntidade> query = set.AsQueryable();
            foreach (var inclusao in inclusoes)
            {
                query = query.Include(inclusao);
            }
            return query
                    .Where(especificacao.Satisfeita())
                    .OrderBy(orderByExpression)
                    .Skip(pageCount * pageIndex)
                    .Take(pageCount)
                    .Select(chaveExpression);
        }
    }
}
