using Dapper;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace InfraEstrutura.Dapper.EntityFramework
{
    public static class RepositoryDapperTransacaoExtensoes
    {
        /// <summary>
        /// Retorna as linhas do SQL; com executeTransaction a consulta roda numa transação própria
        /// da conexão do repositório, confirmada depois de lidas todas as linhas.
        /// </summary>
        /// <typeparam name="T">Classe que representa o SQL</typeparam>
        /// <param name="repositorio">Repositório</param>
        /// <param name="sql">SQL executado</param>
        /// <param name="param">Parametro do comando sql</param>
        /// <param name="executeTransaction">Executa a consulta dentro de uma transação</param>
        public static IEnumerable<T> GetList<T>(this IRepositoryDapper repositorio, string sql, object param = null, bool executeTransaction = false)
        {
            if (!executeTransaction)
                return repositorio.GetList<T>(sql, param);

            var conexao = repositorio.Connection;
            if (conexao.State != ConnectionState.Open)
                conexao.Open();

            using (var transacao = conexao.BeginTransaction())
            {
                var retorno = conexao.Query<T>(sql, param, transacao).ToList();
                transacao.Commit();
                return retorno;
            }
        }
    }
}
