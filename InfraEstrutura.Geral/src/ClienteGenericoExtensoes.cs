using System.Collections.Generic;

namespace InfraEstrutura.Geral
{
    public static class ClienteGenericoExtensoes
    {
        /// <summary>
        /// Lista de uma ação chamada sem parâmetros.
        /// </summary>
        public static IEnumerable<T> GetListaObjeto<T>(this IClienteGenerico cliente, string action)
        {
            return cliente.GetListaObjeto<T>(action, new Dictionary<string, string>());
        }
    }
}
