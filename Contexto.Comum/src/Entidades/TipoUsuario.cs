/*
 * Serializable user type with a description, string Apagado flag, access level and its virtual
 * Usuarios collection.
 */
using System;
using System.Collections.Generic;

namespace Contexto.Comum.Entidades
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
