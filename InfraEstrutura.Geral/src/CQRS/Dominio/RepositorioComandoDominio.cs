/*
 * Command-side repository over a domain context. Its write methods skip null input and hand each
 * entity to the context's tracking calls (attach, delete, unchanged, modified, add range). Nothing
 * reaches the database until SaveChanges or Commit is called on the same context. Reads start from
 * the DbSet the context creates for the entity type.
 */
using Dominio.Geral.Especificacoes;
using InfraEstrutura.Geral.Dominio.Contexto;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;

namespace InfraEstrutura.Geral.CQRS.Dominio
{
    /// <summary>
    /// Classe que execulta ações relacionadas ao repositorio de dominio.
    /// </summary>
    public class RepositorioComandoDominio<TEntidade, TContexto>: IRepositorioComando<TEntidade>
        where TEntidade : class
        where TContexto : class
    {
        /// <summary>
        /// Shared with whoever created it, so tracking done here and the later SaveChanges or
        /// Commit act on the same unit of work.
        /// </summary>
        IContextoComandoDominio<TContexto> contextoAtual = null;

        public RepositorioComandoDominio(IContextoComandoDominio<TContexto> _contextoAtual) {
            contextoAtual = _contextoAtual;
        }

        public TEntidade Adicionar(TEntidade item)
        {
            // A null item returns null without touching the context.
            if (item != null)
                return this.contextoAtual.Attach(item);

            return default(TEntidade);
        }

        public void Remover(TEntidade item)
        {
            if (item != null) {
                this.contextoAtual.Delete(item);
            }
        }

        public void NaoModificado(TEntidade item)
        {
            if (item != null) {
                this.contextoAtual.Unchanged(item);
            }
        }

        public void Atualizar(TEntidade item)
        {
            if (item != null)
                this.contextoAtual.SetModified(item);
        }

        public void Commit(Boolean saveChanges)
        {
            this.contextoAtual.Commit(saveChanges);
        }

        public void SaveChanges()
        {
            this.contextoAtual.SaveChanges();
        }


        public TEntidade CarregarPorCodigo(int codigo)
        {
            // Codes of zero or below return null with no lookup. Otherwise Find checks entities
            // already tracked by the context before querying.
            if (codigo > 0)
                return GetSet().Find(codigo);

            return default(TEntidade);
        }

        public virtual IEnumerable<TEntidade> CarregarPorEspecificacoes(IEspecificacao<TEntidade> especificacao, params Expression<Func<TEntidade, object>>[] inclusoes)
        {
            // Builds a deferred query: includes, then the specification's expression as a filter.
            // The database is hit only when the result is enumerated.
            IQueryable<TEntidade> query = GetSet().AsQueryable();
            query = query.IncludeMultiple(inclusoes);
            query = query.Where(especificacao.Satisfeita()).AsQueryable();
            return query.AsEnumerable();
        }

        private DbSet<TEntidade> GetSet()
        {
            return this.contextoAtual.CreateSet<TEntidade>();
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

        /// <summary>
        /// Generic over any entity class, not just TEntidade, and passes the sequence to the
        /// context without a null check.
        /// </summary>
        public void RemoverRange<TEntity>(IEnumerable<TEntity> remover) where TEntity : class
        {
            contextoAtual.RemoverRange(remover);
        }
    }
}
