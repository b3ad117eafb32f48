namespace Contexto.EditorLinhas.Entidades
{
    public class VinculoUsuarios
    {
        public int Codigo { get; set; }
        public int CodigoUsuarioAutenticador { get; set; }
        /// <summary>
        /// Points at Usuario through UsuarioGis, while CodigoUsuarioAutenticador points at
        /// UsuarioAutenticador.
        /// </summary>
        public int CodigoUsuarioGis { get; set; }
        public string Token { get; set; }
        public string Ativo { get; set; }
        public virtual UsuarioAutenticador UsuarioAutenticador { get; set; }
        public virtual Usuario UsuarioGis { get; set; }
    }
}
