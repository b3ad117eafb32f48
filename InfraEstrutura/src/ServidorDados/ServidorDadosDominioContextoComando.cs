using EntityFramework.BulkInsert.Extensions;
using FirebirdSql.Data.FirebirdClient;
using InfraEstrutura.Geral.Dominio.Contexto;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Entity;
using System.Transactions;

namespace InfraEstrutura.ServidorDados
{
    /// <summary>
    /// Each closed generic type is its own context type, so EF builds and caches a separate model
    /// for each TContexto.
    /// </summary>
    public class ServidorDadosDominioContextoComando<TContexto> : DbContext, IContextoComandoDominio<TContexto> where TContexto : class
    {
        // this field is required in order to extend the context
        private readonly IContextoDominioMap<TContexto> _contexto;

        public ServidorDadosDominioContextoComando(IContextoDominioMap<TContexto> contexto)
            : base("Name=ServidorDadosContexto")
        {
            _contexto = contexto;

            // Null initializer: no creation or migration, so the schema must already exist.
            Database.SetInitializer<ServidorDadosDominioContextoComando<TContexto>>(null);

            Configuration.LazyLoadingEnabled = false;
            Configuration.ProxyCreationEnabled = false;

            // this is an optional setting the enables null-semantics in Entity Framework
            Configuration.UseDatabaseNullSemantics = true;

        }

        /// <summary>
        /// This runs only on the first model build for this TContexto; later instances reuse that
        /// model.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {

            base.OnModelCreating(modelBuilder);

            // configure all maps
            _contexto.Configurar(modelBuilder);

        }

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
        /// Modified flags every property, so the update writes all mapped columns.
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

        public void AdicionarTodos<TEntity>(IEnumerable<TEntity> list) where TEntity : class
        {
            // BulkInsert goes to the database directly, bypassing the change tracker.
            this.BulkInsert(list);
        }

        public void RemoverRange<TEntity>(IEnumerable<TEntity> remover) where TEntity : class
        {
            // Rows are removed only on the next SaveChanges.
            this.Set<TEntity>().RemoveRange(remover);
        }

        /// <summary>
        /// Executar a chamada da Procedure no Banco Firebird
        /// </summary>
        /// <typeparam name="T">Type do retorno</typeparam>
        /// <param name="SPName">Nome da procedure do banco de dados</param>
        /// <param name="parametros">Parametros da procedure</param>
        public T ExecutarProcedure<T>(string SPName, params Object[] parametros)
        {
            T scalar;

            // Inside a transaction the procedure runs on the context's own connection, which the
            // scope opened and enlisted, so it takes part in the command's work and the context
            // sees what it writes. Outside one it opens a Firebird connection of its own.
            bool conexaoPropria = Transaction.Current == null;
            DbConnection connection = conexaoPropria ? new FbConnection(this.Database.Connection.ConnectionString) : this.Database.Connection;
            try
            {
                if (connection.State != ConnectionState.Open)
                    connection.Open();
                using (DbCommand myCommand = connection.CreateCommand())
                {
                    myCommand.CommandText = SPName;
                    myCommand.CommandType = CommandType.StoredProcedure;
                    // Each element of parametros must be an FbParameter.
                    myCommand.Parameters.AddRange(parametros);
                    // ExecuteScalar returns the first column of the first row. The cast unboxes,
                    // so T must match the returned type exactly (an Int64 result cannot be read as
                    // int), and a DBNull value fails unless T is object.
                    scalar = (T)myCommand.ExecuteScalar();
                }
            }
            finally
            {
                if (conexaoPropria)
                    connection.Dispose();
            }

            return scalar;
        }
    }
}
