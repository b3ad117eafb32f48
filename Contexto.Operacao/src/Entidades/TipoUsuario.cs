using System;
using System.Collections.Generic;

namespace Contexto.Operacao.Entidades
{
    [Serializable]
    public partial class TipoUsuario
    {
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public string Apagado { get; set; }
        /// <summary>
        /// Usuario has its own NivelAcesso, and nothing here keeps the two equal.
        /// </summary>
        public int NivelAcesso { get; set; }

        public virtual ICollection<Usuario> Usuarios { get; set; }
        public virtual ICollection<AlarmeEvento> AlarmesEventos { get; set; }
    }
}
