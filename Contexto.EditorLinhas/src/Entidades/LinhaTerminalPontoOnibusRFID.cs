using System;

namespace Contexto.EditorLinhas.Entidades
{
    [Serializable]
    public class LinhaTerminalPontoOnibusRFID
    {
        public int Codigo { get; set; }
        /// <summary>
        /// Both owner codes are nullable, so a tag may hang off either parent, both or neither.
        /// </summary>
        public int? CodigoLinhaTerminal { get; set; }
        public int? CodigoLinhaTerminalPontoOnibus { get; set; }
        public string RFID { get; set; }

        public virtual LinhaTerminalPontoOnibus LinhaTerminalPontoOnibus { get; set; }
    }
}
