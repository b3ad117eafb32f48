using System.Linq;

namespace InfraEstrutura.Dapper
{
    public static class RepositoryDapperExtensoes
    {
        /// <summary>
        /// Retorna a primeira linha do SQL com parâmetros, ou default(T) quando não há linha.
        /// </summary>
        /// <typeparam name="T">Classe que representa o SQL</typeparam>
        /// <param name="repositorio">Repositório</param>
        /// <param name="sql">SQL executado</param>
        /// <param name="param">Parametro do comando sql</param>
        public static T GetOne<T>(this IRepositoryDapper repositorio, string sql, object param)
        {
            return repositorio.GetList<T>(sql, param).FirstOrDefault();
        }
    }
}
