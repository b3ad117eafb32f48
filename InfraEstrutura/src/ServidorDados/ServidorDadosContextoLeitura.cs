using InfraEstrutura.Geral;
using System.Data.Entity;

namespace InfraEstrutura.ServidorDados
{
    /// <summary>
    /// Read-side context on the same connection string, with the same initializer, loading and
    /// null-semantics settings. It has no write operations.
    /// </summary>
    public class ServidorDadosContextoLeitura : DbContext, IContextoLeitura
    {
        // this field is required in order to extend the context
        private readonly IContextoMap _contexto;

        public ServidorDadosContextoLeitura(IContextoMap contexto)
            : base("Name=ServidorDadosContexto")
        {
            _contexto = contexto;

            Database.SetInitializer<ServidorDadosContextoLeitura>(null);

            Configuration.LazyLoadingEnabled = false;
            Configuration.ProxyCreationEnabled = false;

            // this is an optional setting the enables null-semantics in Entity Framework
            Configuration.UseDatabaseNullSemantics = true;

        }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // After the first build the model is cached per context type, so the map from the
            // first instance is the one in use.
            base.OnModelCreating(modelBuilder);

            // configure all maps
            _contexto.Configurar(modelBuilder);
        }

        public DbSet<TEntity> CreateSet<TEntity>() where TEntity : class
        {
            return Set<TEntity>();
        }
    }
}
