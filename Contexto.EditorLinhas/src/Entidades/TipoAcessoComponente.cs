using System.Collections.Generic;

namespace Contexto.EditorLinhas.Entidades
{
    public class TipoAcessoComponente
    {
        public int Codigo { get; set; }
        public string Tipo { get; set; }

        /// <summary>
        /// Not virtual, so Entity Framework does not lazy-load it.
        /// </summary>
        public ICollection<UsuarioComponente> UsuariosComponentes { get; set; }
    }
}
