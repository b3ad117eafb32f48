/*
 * Records a LinhaTerminal's pass by a LinhaEnlacePontoOnibus, with a required pass time, an
 * optional stop time and the RFID readings gathered there.
 */
using System;
using System.Collections.Generic;

namespace Contexto.CadastroFormas.Entidades
{
    [Serializable]
    public class LinhaTerminalPontoOnibus
    {
        public int Codigo { get; set; }
        public int CodigoLinhaEnlacePontoOnibus { get; set; }
        public int CodigoLinhaTerminal { get; set; }
        public DateTime DataHoraRealizadaPassagem { get; set; }
        /// <summary>
        /// Nullable, unlike the pass time, so a row can exist without a stop time.
        /// </summary>
        public DateTime? DataHoraRealizadaParada { get; set; }
        public ICollection<LinhaTerminalPontoOnibusRFID> RFIDs { get; set; }
        public LinhaEnlacePontoOnibus LinhaEnlacePontoOnibus { get; set; }
    }
}
