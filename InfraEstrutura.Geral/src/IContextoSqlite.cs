/*
 * Context that saves changes and runs a raw SQL command with positional parameters.
 */
using System;

namespace InfraEstrutura.Geral
{
    public interface IContextoSqlite : IDisposable
    {
        void SaveChanges();
        void ExecuteSqlCommand(string comando, params object[] paramentros);
    }
}
