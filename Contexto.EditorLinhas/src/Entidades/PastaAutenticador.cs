using System.Collections.Generic;

namespace Contexto.EditorLinhas.Entidades
{
    public class PastaAutenticador
    {
        public int Codigo { get; set; }
        public int CodigoUsuarioAutenticador { get; set; }
        /// <summary>
        /// Folders form a tree: null marks a top-level folder. Nothing here prevents a cycle.
        /// </summary>
        public int? CodigoPastaPai { get; set; }
        public string Descricao { get; set; }

        /// <summary>
        /// Not virtual, unlike Pastas, so it is not lazy-loaded.
        /// </summary>
        public PastaAutenticador PastaPai { get; set; }
        public virtual ICollection<PastaAutenticador> Pastas { get; set; }
        public virtual UsuarioAutenticador UsuarioAutenticador { get; set; }
        public virtual ICollection<UsuarioAplicativos> UsuarioAplicativos { get; set; }
    }
}
