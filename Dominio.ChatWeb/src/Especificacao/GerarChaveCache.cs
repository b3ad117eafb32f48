/*
 * Builds per-company cache key strings by putting the numeric company code into fixed templates,
 * so every caller gets the same key for the same company.
 */
namespace Dominio.ChatWeb.Especificacao
{
    public static class GerarChaveCache
    {
        /// <summary>
        /// Each template has one {0} slot, and string.Format puts the company code there; for
        /// example, GetKeyMotoristasOnline(15) yields "MOT_ON_15".
        /// </summary>
        private static string _chaveMotoristasTabelaVertical = "MOT_TAB_VER_CHAT_{0}";
        private static string _chaveMotoristasOnline = "MOT_ON_{0}";
        private static string _chaveMotoristasInvalidos = "MOT_IN_{0}";

        public static string GetKeyMotoristasTabelaVertical(int codigoEmpresa)
        {
            return string.Format(_chaveMotoristasTabelaVertical, codigoEmpresa);
        }
        public static string GetKeyMotoristasOnline(int codigoEmpresa)
        {
            return string.Format(_chaveMotoristasOnline, codigoEmpresa);
        }
        public static string GetKeyMotoristasInvalidos(int codigoEmpresa)
        {
            return string.Format(_chaveMotoristasInvalidos, codigoEmpresa);
        }
    }
}
