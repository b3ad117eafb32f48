using System;

namespace Contexto.EditorLinhas.Entidades
{
    /// <summary>
    /// Link row. The codes and the references are set independently, and nothing here keeps them in
    /// step.
    /// </summary>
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
