using System;
using System.Collections.Generic;

namespace Contexto.Operacao.Entidades
{
    [Serializable]
    public partial class LinhaTerminalPontoOnibus
    {
        public int Codigo { get; set; }
        public int CodigoLinhaEnlacePontoOnibus { get; set; }
        public int CodigoLinhaTerminal { get; set; }
        /// <summary>
        /// The passage time is required and reads DateTime.MinValue if never set. The stop time may
        /// be null.
        /// </summary>
        public DateTime DataHoraRealizadaPassagem { get; set; }
        public DateTime? DataHoraRealizadaParada { get; set; }

        public virtual LinhaEnlacePontoOnibus LinhaEnlacePontoOnibus { get; set; }
        public virtual ICollection<LinhaTerminalPontoOnibusRFID> RFIDs { get; set; }
    }
}
