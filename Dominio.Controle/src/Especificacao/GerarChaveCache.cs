/*
 * Builds per-user cache keys by formatting the user code into a fixed template, e.g. user 42 gives
 * KEY_FILTRO_USUARIO_COD_42.
 */
using Dominio.Geral.Especificacoes;
using System.Linq.Expressions;

namespace Dominio.Controle.Especificacao
{
    public static class GerarChaveCache
    {
        private static string KEY_FILTRO_USUARIO = "KEY_FILTRO_USUARIO_COD_{0}";
         
        public static string ChaveFiltroUsuarioCodigo(int codigoUsuario)
        {
            return string.Format(KEY_FILTRO_USUARIO, codigoUsuario);
        }        
    }
}
