/*
 * Builds the cache key strings for logged-in users, login companies, user blocks, applications,
 * companies and user-type permissions. Each method puts its argument into a fixed prefix, so the
 * same argument always yields the same key.
 */
namespace Dominio.Autenticador.Especificacao
{
    public static class GerarChaveCache
    {
        public static string ChaveUsuarioMembership(string usuario)
        {
            return string.Format("Usuarios_Logados_{0}", usuario);
        }

        private const string _chave_id_empresa_login = "ID_EMPRESA_LOGIN";
        private static string _chaveCodUsuariosBloqueio = "KEY_COD_USUARIOS_BLOQUEIO_{0}";

        /// <summary>
        /// There is no separator between prefix and argument, so "42" gives "ID_EMPRESA_LOGIN42".
        /// </summary>
        public static string ChaveIdEmpresaLogin(string chave)
        {
            return string.Format("{0}{1}", _chave_id_empresa_login, chave);
        }

        /// <summary>
        /// The {0} in _chaveCodUsuariosBloqueio takes the code, so 7 gives
        /// "KEY_COD_USUARIOS_BLOQUEIO_7".
        /// </summary>
        public static string ChaveCodUsuariosBloqueio(int codigo)
        {
            return string.Format(_chaveCodUsuariosBloqueio, codigo);
        }

        public const string ChaveAplicativos = "Autenticador_Aplicativos";

        public static string ChaveAplicativoPorCodigo(int codigo)
        {
            return string.Format("Autenticador_Aplicativo_{0}", codigo);
        }

        /// <summary>
        /// For company 5 this gives "Autenticador_Aplicativos_Empresa_5", which differs from the
        /// ChaveAplicativos constant.
        /// </summary>
        public static string ChaveAplicativosPorEmpresa(int codigoEmpresa)
        {
            return string.Format("Autenticador_Aplicativos_Empresa_{0}", codigoEmpresa);
        }

        public const string ChaveEmpresas = "Autenticador_Empresas";

        public static string ChaveEmpresaPorCodigo(int codigo)
        {
            return string.Format("Autenticador_Empresa_{0}", codigo);
        }

        public static string ChavePermissoesPorTipoUsuario(int codigoTipoUsuario)
        {
            return string.Format("Autenticador_Permissoes_TipoUsuario_{0}", codigoTipoUsuario);
        }
    }
}
