/*
 * Write-side Entity Framework context with no context type parameter. It declares the same members
 * as IContextoComandoDominio except ExecutarProcedure. Attach and Delete each return a TEntity,
 * and changes are followed by SaveChanges or Commit(bool).
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;

namespace InfraEstrutura.Geral
{
    public interface IContextoComando : IDisposable
    {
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

        DbSet<TEntity> CreateSet<TEntity>()
            where TEntity : class;

        void AdicionarTodos<TEntity>(IEnumerable<TEntity> list)
            where TEntity : class;
        void RemoverRange<TEntity>(IEnumerable<TEntity> remover) where TEntity : class;
    }
}
