/*
 * A folder owned by a UsuarioAutenticador that forms a tree through CodigoPastaPai and PastaPai,
 * with child folders in Pastas and the UsuarioAplicativos placed in it.
 */
using System.Collections.Generic;

namespace Contexto.CadastroFormas.Entidades
{
    public class PastaAutenticador
    {
        public int Codigo { get; set; }
        public int CodigoUsuarioAutenticador { get; set; }
        public int? CodigoPastaPai { get; set; }
        public string Descricao { get; set; }

        public PastaAutenticador PastaPai { get; set; }
        public virtual ICollection<PastaAutenticador> Pastas { get; set; }
        public virtual UsuarioAutenticador UsuarioAutenticador { get; set; }
        public virtual ICollection<UsuarioAplicativos> UsuarioAplicativos { get; set; }
    }
}
