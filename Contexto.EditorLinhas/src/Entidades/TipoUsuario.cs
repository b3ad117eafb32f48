using System;
using System.Collections.Generic;

namespace Contexto.EditorLinhas.Entidades
{
    [Serializable]
    public class TipoUsuario
    {
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public string Apagado { get; set; }

        public virtual ICollection<Usuario> Usuarios { get; set; }
        /// <summary>
        /// Usuario has its own NivelAcesso, and nothing here keeps the two equal.
        /// </summary>
        public int NivelAcesso { get; set; }
    }
}
