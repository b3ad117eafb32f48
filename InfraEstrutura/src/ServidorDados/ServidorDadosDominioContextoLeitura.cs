using EntityFramework.BulkInsert.Extensions;
using FirebirdSql.Data.FirebirdClient;
using InfraEstrutura.Geral.Dominio.Contexto;
using System.Data.Entity;

namespace InfraEstrutura.ServidorDados
{
    /// <summary>
    /// EF caches one model per closed generic type, so each TContexto gets its own mapping, built
    /// from the first instance's map.
    /// </summary>
    public class ServidorDadosDominioContextoLeitura<TContexto> : DbContext, IContextoLeituraDominio<TContexto> where TContexto : class
    {
        // this field is required in order to extend the context
        private readonly IContextoDominioMap<TContexto> _contexto;

        public ServidorDadosDominioContextoLeitura(IContextoDominioMap<TContexto> contexto)
            : base("Name=ServidorDadosContexto")
        {
            _contexto = contexto;

            Database.SetInitializer<ServidorDadosDominioContextoLeitura<TContexto>>(null);

            Configuration.LazyLoadingEnabled = false;
            Configuration.ProxyCreationEnabled = false;

            // this is an optional setting the enables null-semantics in Entity Framework
            Configuration.UseDatabaseNullSemantics = true;

            // The reads stay out of a command's transaction: the Firebird client returns a connection
            // closed while enlisted to the pool with the scope's transaction still open.
            Database.Connection.ConnectionString = new FbConnectionStringBuilder(Database.Connection.ConnectionString) { Enlist = false }.ToString();
        }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            base.OnModelCreating(modelBuilder);

            // configure all maps
            _contexto.Configurar(modelBuilder);
        }

        public DbSet<TEntity> CreateSet<TEntity>() where TEntity : class
        {
            return Set<TEntity>();
        }

        /// <summary>
        /// Returns the connection string held by the context's underlying connection.
        /// </summary>
        public string ConnectionString()
        {
            return Database.Connection.ConnectionString;
        }
    }
}
