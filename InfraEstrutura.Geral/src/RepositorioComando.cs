/*
 * Generic repository that passes writes and queries for one entity type to the IContextoComando it
 * is given at construction. Adds, removals, state changes and commits are forwarded, and null
 * items are ignored. Reads go through the context's DbSet, either by key or by a specification
 * with eager loads. Specification queries come back untracked because IncludeMultiple applies
 * AsNoTracking.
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
    public class RepositorioComando<TEntidade> : IRepositorioComando<TEntidade>
       where TEntidade : class
    {
        private IContextoComando contextoAtual = null;

        public RepositorioComando(IContextoComando _contextoAtual)
        {
            contextoAtual = _contextoAtual;
        }
        /// <summary>
        /// A null item returns null without touching the context; otherwise the value returned by
        /// the context's Attach is passed back.
        /// </summary>
        public TEntidade Adicionar(TEntidade item)
        {
            if (item != null)
                return contextoAtual.Attach<TEntidade>(item);
            else
                return default(TEntidade);
        }
        public void Remover(TEntidade item)
        {
            if (item != null)
            {
                this.contextoAtual.Delete<TEntidade>(item);
            }
        }
        public void NaoModificado(TEntidade item)
        {
            if (item != null)
            {
                this.contextoAtual.Unchanged<TEntidade>(item);
            }
        }
        public void Atualizar(TEntidade item)
        {
            if (item != null)
                contextoAtual.SetModified<TEntidade>(item);
        }
        public void Commit(bool saveChanges)
        {
            contextoAtual.Commit(saveChanges);
        }
        public void SaveChanges()
        {
            contextoAtual.SaveChanges();
        }

        /// <summary>
        /// Keys of zero or below return null without a query. Otherwise DbSet.Find looks the key
        /// up, and its result is not made untracked.
        /// </summary>
        public TEntidade CarregarPorCodigo(int codigo)
        {
            if (codigo > 0)
                return (GetSet().Find(codigo));
            else
                return default(TEntidade);
        }

        public virtual IEnumerable<TEntidade> CarregarPorEspecificacoes(IEspecificacao<TEntidade> especificacao, params Expression<Func<TEntidade, object>>[] inclusoes)
        {
            IQueryable<TEntidade> query = GetSet().AsQueryable();
            // Includes are added before the filter is applied. The query only runs when the caller
            // enumerates the result.
            query = query.IncludeMultiple(inclusoes).Where(especificacao.Satisfeita()).AsQueryable();

            return query.AsEnumerable();
        }

        private DbSet<TEntidade> GetSet()
        {
            return contextoAtual.CreateSet<TEntidade>();
        }

        public void AdicionarTodos(IEnumerable<TEntidade> list)
        {
            if (list != null)
            {
                this.contextoAtual.AdicionarTodos(list);
            }
        }

        /// <summary>
        /// Its type parameter does not depend on TEntidade, so entities of any class can be passed
        /// through to the context.
        /// </summary>
        public void RemoverRange<TEntity>(IEnumerable<TEntity> remover) where TEntity : class
        {
            contextoAtual.RemoverRange(remover);
        }
    }
}
