using System;

namespace Contexto.Veiculos.Entidades
{
    /// <summary>
    /// Application assigned to a user; a null folder code leaves it outside any folder.
    /// </summary>
    public class UsuarioAplicativos
    {
        public int Codigo { get; set; }
        public int CodigoUsuario { get; set; }
        public int CodigoAplicativo { get; set; }
        public int? CodigoPastaAutenticador { get; set; }
        public String Favorito { get; set; }
        public String VisivelHome { get; set; }
        public UsuarioAutenticador UsuarioAutenticador { get; set; }
        public AplicativoDalnolia AplicativoDalnolia { get; set; }
        public PastaAutenticador PastaAutenticador { get; set; }
    }
}
