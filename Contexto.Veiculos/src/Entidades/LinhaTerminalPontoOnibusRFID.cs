using System;

namespace Contexto.Veiculos.Entidades
{
    /// <summary>
    /// Both foreign keys are nullable, so an RFID read can exist without a stop pass.
    /// </summary>
    [Serializable]
    public class LinhaTerminalPontoOnibusRFID
    {
        public int Codigo { get; set; }
        public int? CodigoLinhaTerminal { get; set; }
        public int? CodigoLinhaTerminalPontoOnibus { get; set; }
        public string RFID { get; set; }

        public virtual LinhaTerminalPontoOnibus LinhaTerminalPontoOnibus { get; set; }
    }
}
