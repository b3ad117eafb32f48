using System;
using System.Collections.Generic;
using System.Data;

namespace InfraEstrutura.Dapper
{
    /// <summary>
    /// This is the data-access contract over one IDbConnection. The multi-type GetList overloads
    /// split each row into F, S, T and FO at the columns named by splitOn, which defaults to
    /// CODIGO. Every part after the first must therefore start with a column of that name. For
    /// example, with three types the SELECT needs a CODIGO column at the head of both the second
    /// and third column groups. map returns one F per row, so a parent repeated across rows comes
    /// back repeated unless map merges it. With buffer false, Dapper reads rows lazily, so the
    /// connection must stay open until the sequence has been fully read.
    /// </summary>
    public interface IRepositoryDapper
    {
        /// <summary>
        /// Retorna uma instance de IDbConnection
        /// </summary>
        IDbConnection Connection { get; }

        #region Dapper

        /// <summary>
        /// Executa um comando, NUNCA USAR EM PRODUÇÃO. <c>USAR SOMENTE QUANDO NECESSÁRIO</c>
        /// </summary>
        /// <param name="sql">SQL executado</param>
        void Execute(string sql);

        /// <summary>
        /// Executa um comando, NUNCA USAR EM PRODUÇÃO. <c>USAR SOMENTE QUANDO NECESSÁRIO</c>
        /// </summary>
        /// <param name="sql">SQL executado</param>
        /// <param name="param">Parametro do comando sql</param>
        void Execute(string sql, object param);

        /// <summary>
        /// Retorna uma instância de IEnumerable
        /// </summary>
        /// <param name="sql">SQL executado</param>
        /// <param name="param">Parametro do comando sql</param>
        /// <param name="buffer">Armazena em buffer</param>
        IEnumerable<dynamic> GetList(string sql, object param = null, bool buffer = true);

        /// <summary>
        /// Retorna uma instância de IEnumerable
        /// </summary>
        /// <typeparam name="T">Classe que representa o SQL</typeparam>
        /// <param name="sql">SQL executado</param>
        /// <param name="param">Parametro do comando sql</param>
        /// <param name="buffer">Armazena em buffer</param>
        IEnumerable<T> GetList<T>(string sql, object param = null, bool buffer = true);

        /// <summary>
        /// Retorna uma lista com dois tipos
        /// </summary>
        /// <typeparam name="F">Primeira parte da lista</typeparam>
        /// <typeparam name="S">Segunda parte da lista</typeparam>
        /// <param name="sql">SQL executado</param>
        /// <param name="map">Mapeamento da lista</param>
        /// <param name="param">Parametro do comando sql</param>
        /// <param name="splitOn">Parametro de separação</param>
        IEnumerable<F> GetList<F, S>(string sql, Func<F, S, F> map, object param = null, string splitOn = "CODIGO");

        /// <summary>
        /// Retorna uma lista com três tipos
        /// </summary>
        /// <typeparam name="F">Primeira parte da lista</typeparam>
        /// <typeparam name="S">Segunda parte da lista</typeparam>
        /// <typeparam name="T">Terceira parte da lista</typeparam>
        /// <param name="sql">SQL executado</param>
        /// <param name="map">Mapeamento da lista</param>
        /// <param name="param">Parametro do comando sql</param>
        /// <param name="splitOn">Parametro de separação</param>
        IEnumerable<F> GetList<F, S, T>(string sql, Func<F, S, T, F> map, object param = null, string splitOn = "CODIGO");

        /// <summary>
        /// Retorna uma lista com 4 tipos
        /// </summary>
        /// <typeparam name="F">Primeira parte da lista</typeparam>
        /// <typeparam name="S">Segunda parte da lista</typeparam>
        /// <typeparam name="T">Terceira parte da lista</typeparam>
        /// <typeparam name="FO">Quarta da lista</typeparam>
        /// <param name="sql">SQL executado</param>
        /// <param name="map">Mapeamento da lista</param>
        /// <param name="param">Parametro do comando sql</param>
        /// <param name="splitOn">Parametro de separação</param>
        IEnumerable<F> GetList<F, S, T, FO>(string sql, Func<F, S, T, FO, F> map, object param = null, string splitOn = "CODIGO");

        /// <summary>
        /// Retorna uma única instância de T
        /// </summary>
        /// <typeparam name="T">Classe que representa o SQL</typeparam>
        /// <param name="sql">SQL executado</param>
        T GetOne<T>(string sql);

        #endregion Dapper

        /// <summary>
        /// Abre conexão com TRANSACTION
        /// </summary>
        /// <param name="sql">SQL executado</param>
        void ExecuteWithTransaction(string sql, IDbConnection connection, IDbTransaction transaction);
        /// <summary>
        /// This runs several statements in one call. Unlike ExecuteWithTransaction, it takes no
        /// connection or transaction, so any transaction is created inside the implementation.
        /// parametros is optional and may be null.
        /// </summary>
        void ExecutaMultiplosSqlTransaction(string[] sqls, object[] parametros = null);
    }
}
