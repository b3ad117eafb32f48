/*
 * Names a user type with an access level and a string Apagado flag, and lists the Usuario rows of
 * that type.
 */
using System.Collections.Generic;

namespace Contexto.DemandaTarefa.Entidades
{
    public class TipoUsuario
    {
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public string Apagado { get; set; }
        public virtual ICollection<Usuario> Usuarios { get; set; }
        public int NivelAcesso { get; set; }
    }
}
