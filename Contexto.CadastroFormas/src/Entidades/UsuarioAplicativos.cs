/*
 * Assigns an AplicativoDalnolia to a UsuarioAutenticador, optionally inside a PastaAutenticador,
 * with the Favorito and VisivelHome string flags.
 */
namespace Contexto.CadastroFormas.Entidades
{
    public class UsuarioAplicativos
    {
        public int Codigo { get; set; }
        public int CodigoUsuario { get; set; }
        public int CodigoAplicativo { get; set; }
        public int? CodigoPastaAutenticador { get; set; }
        public string Favorito { get; set; }
        public string VisivelHome { get; set; }
        public UsuarioAutenticador UsuarioAutenticador { get; set; }
        public AplicativoDalnolia AplicativoDalnolia { get; set; }
        public PastaAutenticador PastaAutenticador { get; set; }
    }
}
