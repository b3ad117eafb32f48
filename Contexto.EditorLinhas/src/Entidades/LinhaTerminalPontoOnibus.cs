using System;
using System.Collections.Generic;

namespace Contexto.EditorLinhas.Entidades
{
    [Serializable]
    public class LinhaTerminalPontoOnibus
    {
        public int Codigo { get; set; }
        public int CodigoLinhaEnlacePontoOnibus { get; set; }
        public int CodigoLinhaTerminal { get; set; }
        /// <summary>
        /// Non-nullable, so an unset value reads as DateTime.MinValue. Only the stop time may be
        /// absent.
        /// </summary>
        public DateTime DataHoraRealizadaPassagem { get; set; }
        public DateTime? DataHoraRealizadaParada { get; set; }
        public ICollection<LinhaTerminalPontoOnibusRFID> RFIDs { get; set; }
        public LinhaEnlacePontoOnibus LinhaEnlacePontoOnibus { get; set; }
    }
}
