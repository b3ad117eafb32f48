/*
 * Serializable record of one passage: when it happened, an optional stop time and the RFID tags
 * read.
 */
using System;
using System.Collections.Generic;

namespace Dominio.Operacao.ObjetoValor
{
    [Serializable]
    public class RegistroRFID
    {
        public DateTime HoraPassagem { get; set; }
        public DateTime? HoraParada { get; set; }
        public List<string> RFIDs { get; set; }
    }
}
