using System;

namespace Dominio.EditorLinhas.Enumeradores
{
    public class GerarChaveCache
    {
        /// <summary>
        /// Gives a key for each company and line. For example, company 3 and line 42 give
        /// "GESTAO_LINHAS_3_42".
        /// </summary>
        public static string GestaoLinhasGerarChaveLinha(int codigoEmpresa, int codigoLinha)
        {
            return String.Format("GESTAO_LINHAS_{0}_{1}", codigoEmpresa, codigoLinha);
        }

        /// <summary>
        /// One fixed key, shared by every company.
        /// </summary>
        private static string _chaveCacheTerminaisGestaoLinhas = "KEY_TERMIMAIS_GEST_LINHAS";

        public static string GetKeyCacheTermaisGestaoLinhas()
        {
            return _chaveCacheTerminaisGestaoLinhas;
        }
    }
}
