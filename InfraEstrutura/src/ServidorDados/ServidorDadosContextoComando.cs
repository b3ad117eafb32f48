using EntityFramework.BulkInsert.Extensions;
using InfraEstrutura.Geral;
using System.Collections.Generic;
using System.Data.Entity;

namespace InfraEstrutura.ServidorDados
{
    /// <summary>
    /// Write-side EF context over the "ServidorDadosContexto" connection string. Entity mappings
    /// come from the injected IContextoMap.
    /// </summary>
    public class ServidorDadosContextoComando : DbContext, IContextoComando
    {
        // this field is required in order to extend the context
        private readonly IContextoMap _contexto;

        public ServidorDadosContextoComando(IContextoMap contexto)
            : base("Name=ServidorDadosContexto")
        {
            _contexto = contexto;

            // A null initializer stops EF from creating or migrating the database, so the schema
            // must already exist.
            Database.SetInitializer<ServidorDadosContextoComando>(null);

            // With lazy loading and proxies off, navigation properties are filled only through
            // explicit includes, and loaded entities are plain instances of the mapped types.
            Configuration.LazyLoadingEnabled = false;
            Configuration.ProxyCreationEnabled = false;

            // this is an optional setting the enables null-semantics in Entity Framework
            Configuration.UseDatabaseNullSemantics = true;

        }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {

            // EF builds the model once per context type and caches it, so the map given to the
            // first instance defines the model for every later one.
            base.OnModelCreating(modelBuilder);

            // configure all maps
            _contexto.Configurar(modelBuilder);

        }

        /// <summary>
        /// Copies scalar values from current onto original's entry by property name. Navigation
        /// properties are not copied.
        /// </summary>
        public void ApplyCurrentValues<TEntity>(TEntity original, TEntity current) where TEntity : class
        {
            // if it is not attached, attach original and set current values
            Entry<TEntity>(original).CurrentValues.SetValues(current);
        }

        public TEntity Attach<TEntity>(TEntity item) where TEntity : class
        {
            //attach as added, so SaveChanges inserts it (the repositories' Adicionar calls this)
            Entry<TEntity>(item).State = EntityState.Added;
            return item;
        }

        public TEntity Delete<TEntity>(TEntity item) where TEntity : class
        {
            //this needs to be attached to context or no error nor delete happening
            Entry<TEntity>(item).State = EntityState.Deleted;
            return item;
        }

        public void Commit(bool saveChanges)
        {
            if (!saveChanges)
                SaveChanges();
        }

        public DbSet<TEntity> CreateSet<TEntity>() where TEntity : class
        {
            return Set<TEntity>();
        }

        public void SaveChanges()
        {
            base.SaveChanges();
        }

        /// <summary>
        /// Modified flags every property, so SaveChanges writes all mapped columns, not only the
        /// changed ones.
        /// </summary>
        public void SetModified<TEntity>(TEntity item) where TEntity : class
        {
            //this operation also attach item in object state manager
            Entry<TEntity>(item).State = EntityState.Modified;
        }

        public void Unchanged<TEntity>(TEntity item) where TEntity : class
        {
            Entry<TEntity>(item).State = EntityState.Unchanged;
        }

        /// <summary>
        /// BulkInsert writes straight to the database outside the change tracker, so these rows do
        /// not wait for SaveChanges.
        /// </summary>
        public void AdicionarTodos<TEntity>(IEnumerable<TEntity> list) where TEntity : class
        {
            this.BulkInsert(list);
        }

        /// <summary>
        /// Rows are removed only on the next SaveChanges.
        /// </summary>
        public void RemoverRange<TEntity>(IEnumerable<TEntity> remover) where TEntity : class
        {
            this.Set<TEntity>().RemoveRange(remover);
        }
    }
}
