/*
 * Builds the cache key strings for per-company vertical driver tables and for the company list.
 */
using System;

namespace Dominio.Motoristas.Especificacao
{
    public static class GerarChaveCache
    {
        #region Constantes

        private static string _chaveMotoristasTabelaVertical = "MOT_TAB_VER_{0}";
        private static string _chaveEmpresasConvocacao = "MOT_EMPRESAS";

        #endregion 

        #region Métodos públicos

        /// <summary>
        /// Fills the company code into the template, so company 12 gives MOT_TAB_VER_12, one key
        /// per company.
        /// </summary>
        public static string GetKeyMotoristasTabelaVertical(int codigoEmpresa)
        {
            return String.Format(_chaveMotoristasTabelaVertical, codigoEmpresa);
        }

        /// <summary>
        /// Cache key of the company list that the summons processes go through.
        /// </summary>
        public static string GetKeyEmpresas()
        {
            return _chaveEmpresasConvocacao;
        }

        #endregion
    }
}
