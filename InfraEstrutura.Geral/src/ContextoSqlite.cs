using Mono.Data.Sqlite;
using System.Data;
using System.Data.Common;

namespace InfraEstrutura.Geral
{
    /// <summary>
    /// The SQLite store of its connection string (the data server gives the error log's,
    /// App_Data/Elmah.Errors/Elmah.db), through Mono's SQLite client on the system's libsqlite3.
    /// The commands run in one transaction of the context: SaveChanges commits them, and Dispose
    /// commits those still pending, so a command needs no SaveChanges, as with a DbContext.
    /// </summary>
    public class ContextoSqlite : IContextoSqlite
    {
        private readonly SqliteConnection _conexao;
        private SqliteTransaction _transacao;

        public ContextoSqlite(string stringConexao)
        {
            _conexao = new SqliteConnection(stringConexao);
        }

        /// <summary>
        /// Each parameter is a DbParameter (as System.Data.SQLite's SQLiteParameter), taken by its
        /// name and value.
        /// </summary>
        public void ExecuteSqlCommand(string comando, params object[] paramentros)
        {
            if (_conexao.State != ConnectionState.Open)
                _conexao.Open();
            if (_transacao == null)
                _transacao = _conexao.BeginTransaction();

            using (var sql = new SqliteCommand(comando, _conexao, _transacao))
            {
                foreach (DbParameter parametro in paramentros)
                    sql.Parameters.Add(new SqliteParameter(parametro.ParameterName, parametro.Value));
                sql.ExecuteNonQuery();
            }
        }

        public void SaveChanges()
        {
            _transacao?.Commit();
            _transacao = null;
        }

        public void Dispose()
        {
            SaveChanges();
            _conexao.Dispose();
        }
    }
}
