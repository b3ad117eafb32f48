// Stand-in for EntityFramework.BulkInsert (not served here): inserts a list of entities in one
// SaveChanges with change detection off, and leaves them detached from the context afterwards.
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace EntityFramework.BulkInsert.Extensions
{
    public static class BulkInsertExtension
    {
        public static void BulkInsert<T>(this DbContext context, IEnumerable<T> entities) where T : class
        {
            var lista = entities.ToList();
            var detectar = context.Configuration.AutoDetectChangesEnabled;
            context.Configuration.AutoDetectChangesEnabled = false;
            try
            {
                context.Set<T>().AddRange(lista);
                context.SaveChanges();
                foreach (var entidade in lista)
                    context.Entry(entidade).State = EntityState.Detached;
            }
            finally
            {
                context.Configuration.AutoDetectChangesEnabled = detectar;
            }
        }
    }
}
