/*
 * Read-only context that exposes an Entity Framework DbSet for each entity type.
 */
using System;
using System.Data.Entity;

namespace InfraEstrutura.Geral
{
    public interface IContextoLeitura : IDisposable
    {
        DbSet<TEntity> CreateSet<TEntity>()
            where TEntity : class;
    }
}
