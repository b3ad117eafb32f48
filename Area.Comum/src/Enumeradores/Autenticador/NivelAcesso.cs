namespace Area.Comum.Enumeradores.Autenticador
{
    /// <summary>
    /// Níveis de acesso (UsuarioMembership.NivelAcesso, TIPOS_USUARIOS.NIVEL_ACESSO): quanto menor o
    /// valor, maior o acesso. Constantes inteiras para serem comparadas com o nível do usuário e
    /// usadas em atributos.
    /// </summary>
    public static class NivelAcesso
    {
        public const int AdministradorGeral = 1;
        public const int Administrador = 10;
        public const int Gestor = 20;
        public const int Supervisor = 30;
    }
}
