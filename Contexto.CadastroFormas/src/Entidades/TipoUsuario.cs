/*
 * A user type with an access level and its Usuario members, which point back to it through
 * CodigoTipoUsuario.
 */
using System;
using System.Collections.Generic;

namespace Contexto.CadastroFormas.Entidades
{
    [Serializable]
    public class TipoUsuario
    {
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public string Apagado { get; set; }

        public virtual ICollection<Usuario> Usuarios { get; set; }
        public int NivelAcesso { get; set; }
    }
}
