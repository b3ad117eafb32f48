/*
 * Entity Framework context covering both sides: it creates a DbSet for reads, and it attaches,
 * deletes, marks modified or unchanged, applies current values, and bulk adds or removes entities
 * for writes, followed by SaveChanges or Commit. It declares every member of IContextoLeitura and
 * IContextoComando without inheriting them, plus CreateObjectSet and ExecutarProcedure.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Metadata.Edm;

namespace InfraEstrutura.Geral
{
    public interface IContexto : IDisposable
    {
        DbSet<TEntity> CreateSet<TEntity>()
            where TEntity : class;

        /// <summary>
        /// Returns Entity Framework's EntitySetBase metadata for the entity type, not a queryable
        /// set.
        /// </summary>
        EntitySetBase CreateObjectSet<TEntity>() where TEntity : class;

        TEntity Attach<TEntity>(TEntity item)
            where TEntity : class;

        TEntity Delete<TEntity>(TEntity item)
            where TEntity : class;

        void SetModified<TEntity>(TEntity item)
            where TEntity : class;

        void ApplyCurrentValues<TEntity>(TEntity original, TEntity current)
            where TEntity : class;

        void Commit(bool saveChanges);

        void Unchanged<TEntity>(TEntity item)
            where TEntity : class;

        void SaveChanges();

        void AdicionarTodos<TEntity>(IEnumerable<TEntity> list)
            where TEntity : class;
        
        T ExecutarProcedure<T>(string SPName, params object[] parametros);

        void RemoverRange<TEntity>(IEnumerable<TEntity> remover) where TEntity : class;
    }
}
