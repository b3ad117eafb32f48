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

        public static string ChaveIdEmpresaLogin(string chave)
        {
            return string.Format("{0}{1}", _chave_id_empresa_login, chave);
        }

        public static string ChaveCodUsuariosBloqueio(int codigo)
        {
            return string.Format(_chaveCodUsuariosBloqueio, codigo);
        }
    }
}
