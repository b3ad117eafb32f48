using System;

namespace RalriLio.TerminaisEntidade
{
    /// <summary>
    /// Última posição da FCV no sinótico de terminais: o percurso restante e a previsão de chegada.
    /// </summary>
    [Serializable]
    public class PosicaoOPTerminais
    {
        public int CodigoRegistroTerminal { get; set; }
        public DateTime DataHora { get; set; }
        public double DistanciaPercentualBus { get; set; }
        public double DistanciaPercorridaMetros { get; set; }
        public DateTime? PrevisaoChegada { get; set; }
    }
}
