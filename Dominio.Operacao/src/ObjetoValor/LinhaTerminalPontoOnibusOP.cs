using Contexto.Operacao.Entidades;
using System;
using System.Collections.Generic;

namespace Dominio.Operacao.ObjetoValor
{
    /// <summary>
    /// Serializable record of a vehicle passing a stop on a trip; the stop time stays null when the
    /// vehicle only passed.
    /// </summary>
    [Serializable]
    public class LinhaTerminalPontoOnibusOP
    {
        public int Codigo { set; get; }
        public int CodigoLinhaEnlacePontoOnibus { set; get; }
        public int CodigoLinhaTerminal { set; get; }
        public DateTime DataHoraRealizadaPassagem { set; get; }
        public DateTime? DataHoraRealizadaParada { set; get; }
        public ICollection<LinhaTerminalPontoOnibusRFID> RFIDs { set; get; }
    }
}
