namespace Contexto.Veiculos.Entidades
{
    /// <summary>
    /// Pairs an authenticator user with a GIS user, along with a token and an active flag.
    /// </summary>
    public class VinculoUsuarios
    {
        /// <summary>
        /// Propriedades
        /// </summary>
        public int Codigo { get; set; }
        public int CodigoUsuarioAutenticador { get; set; }
        public int CodigoUsuarioGis { get; set; }
        public string Token { get; set; }
        public string Ativo { get; set; }
        public virtual UsuarioAutenticador UsuarioAutenticador { get; set; }
        public virtual Usuario UsuarioGis { get; set; }
    }
}
