/*
 * Read-side context for one context type, exposing a DbSet per entity and its connection string.
 */
using System;
using System.Data.Entity;

namespace InfraEstrutura.Geral.Dominio.Contexto
{
    public interface IContextoLeituraDominio<TContexto> : IDisposable
        where TContexto : class
    {
        DbSet<TEntity> CreateSet<TEntity>()
            where TEntity : class;

        string ConnectionString();
    }
}
