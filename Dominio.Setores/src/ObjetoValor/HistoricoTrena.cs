/*
 * Holds one timed Trena reading with TrenaDelta and TrenaDeltaAbs. These are set by the caller,
 * not computed here.
 */
using System;

namespace Dominio.Setores.ObjetoValor
{
    public class HistoricoTrena
    {
        public int Codigo { get; set; }
        public DateTime DataHora { get; set; }
        public int Trena { get; set; }
        public int TrenaDelta { get; set; }
        public int TrenaDeltaAbs { get; set; }
    }
}
