/*
 * Links one LinhaTerminal to one Forma through their codes, and carries a navigation reference to
 * each.
 */
using System;

namespace Contexto.CadastroFormas.Entidades
{
    [Serializable]
    public class LinhaTerminalForma
    {
        public int Codigo { get; set; }

        public int CodigoTerminal { get; set; }

        public int CodigoForma { get; set; }

        public LinhaTerminal LinhaTerminal { get; set; }

        public Forma Forma { get; set; }
    }
}
