using Dapper;
using FirebirdSql.Data.FirebirdClient;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;

namespace InfraEstrutura.Dapper
{
    /// <summary>
    /// Consultas SQL pelo Dapper na conexão Firebird da string de conexão informada.
    /// </summary>
    public class RepositoryDapper : IRepositoryDapper, IDisposable
    {
        private readonly string _nomeConexao;
        private IDbConnection _connection;

        public RepositoryDapper() : this("ServidorDadosContexto")
        {
        }

        protected RepositoryDapper(string nomeConexao)
        {
            _nomeConexao = nomeConexao;
        }

        public IDbConnection Connection
        {
            get
            {
                // Outside the command's TransactionScope (Enlist false): the handlers open their own
                // transaction on it. A closed one is replaced, as a handler may have disposed it: a
                // disposed connection can still be opened, and disposing it again leaves it open.
                if (_connection == null || _connection.State == ConnectionState.Closed)
                    _connection = NovaConexao();
                return _connection;
            }
        }

        /// <summary>
        /// The queries below run each on a connection of their own, apart from the transaction a
        /// handler may hold on Connection.
        /// </summary>
        private IDbConnection NovaConexao()
        {
            return new FbConnection(new FbConnectionStringBuilder(ConfigurationManager.ConnectionStrings[_nomeConexao].ConnectionString) { Enlist = false }.ToString());
        }

        #region Dapper

        public void Execute(string sql)
        {
            NovaConexao().Execute(sql);
        }

        public void Execute(string sql, object param)
        {
            NovaConexao().Execute(sql, param);
        }

        public IEnumerable<dynamic> GetList(string sql, object param = null, bool buffer = true)
        {
            return NovaConexao().Query(sql, param, buffered: buffer);
        }

        public IEnumerable<T> GetList<T>(string sql, object param = null, bool buffer = true)
        {
            return NovaConexao().Query<T>(sql, param, buffered: buffer);
        }

        public IEnumerable<F> GetList<F, S>(string sql, Func<F, S, F> map, object param = null, string splitOn = "CODIGO")
        {
            return NovaConexao().Query(sql, map, param, splitOn: splitOn);
        }

        public IEnumerable<F> GetList<F, S, T>(string sql, Func<F, S, T, F> map, object param = null, string splitOn = "CODIGO")
        {
            return NovaConexao().Query(sql, map, param, splitOn: splitOn);
        }

        public IEnumerable<F> GetList<F, S, T, FO>(string sql, Func<F, S, T, FO, F> map, object param = null, string splitOn = "CODIGO")
        {
            return NovaConexao().Query(sql, map, param, splitOn: splitOn);
        }

        public T GetOne<T>(string sql)
        {
            return NovaConexao().Query<T>(sql).FirstOrDefault();
        }

        #endregion Dapper

        public void ExecuteWithTransaction(string sql, IDbConnection connection, IDbTransaction transaction)
        {
            connection.Execute(sql, transaction: transaction);
        }

        /// <summary>
        /// Executa os comandos numa só transação; parametros[i], quando houver, vai com sqls[i].
        /// </summary>
        public void ExecutaMultiplosSqlTransaction(string[] sqls, object[] parametros = null)
        {
            if (Connection.State != ConnectionState.Open)
                Connection.Open();
            using (var transacao = Connection.BeginTransaction())
            {
                for (int i = 0; i < sqls.Length; i++)
                {
                    var parametro = parametros != null && i < parametros.Length ? parametros[i] : null;
                    Connection.Execute(sqls[i], parametro, transacao);
                }
                transacao.Commit();
            }
        }

        public void Dispose()
        {
            if (_connection != null)
            {
                _connection.Dispose();
                _connection = null;
            }
        }
    }
}
