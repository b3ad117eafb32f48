using System;

namespace Contexto.Veiculos.Entidades
{
    [Serializable]
    public partial class LinhaTerminalForma
    {
        public int Codigo { get; set; }
        public int CodigoTerminal { get; set; }
        public int CodigoForma { get; set; }

        /// <summary>
        /// The navigation properties are virtual so Entity Framework can lazy-load them through
        /// proxies.
        /// </summary>
        public virtual LinhaTerminal LinhaTerminal { get; set; }
        public virtual Forma Forma { get; set; }
    }
}
