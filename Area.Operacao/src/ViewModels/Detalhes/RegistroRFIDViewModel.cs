/*
 * Holds a passing time, a stopping time and the list of RFID strings.
 */
using System;
using System.Collections.Generic;
using System.Web;

namespace Area.Operacao.ViewModels.Detalhes
{
    public class RegistroRFIDViewModel
    {
        public DateTime DataHoraPassagem { get; set; }

        public DateTime DataHoraParada { get; set; }

        public List<string> RFIDs { get; set; }
    }
}
