/*
 * Position update for one CodigoFCV: a timestamp, an optional predicted arrival, a terminal record
 * code, and the distance as a percentage and in metres.
 */
using System;

namespace Dominio.Terminais.ObjetoValor.NewTerminal
{
    public class PosicaoAtualizacao
    {
        public int CodigoFCV { get; set; }

        public DateTime DataHora { get; set; }

        public DateTime? PrevisaoChegada { get; set; }

        public int CodigoRegistroTerminal { get; set; }

        public double DistanciaPercentualBus { get; set; }

        public double DistanciaPercorridaMetros { get; set; }
    }
}
