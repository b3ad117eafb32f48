/*
 * Write-side Entity Framework unit of work for a context type parameter. Entities are attached,
 * deleted, marked modified or unchanged, or bulk added and removed, and then SaveChanges or
 * Commit(bool) is called. CreateSet exposes the DbSet for an entity type.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;

namespace InfraEstrutura.Geral.Dominio.Contexto
{
    public interface IContextoComandoDominio<TContexto> : IDisposable
            where TContexto : class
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
        /// <summary>
        /// R has no constraint, so the result can be a scalar, a list or an entity; parametros are
        /// positional values, not named ones.
        /// </summary>
        R ExecutarProcedure<R>(string SPName, params object[] parametros);

    }
}
