using System;

namespace Area.VeiculosGenerico.ViewModel
{
    /// <summary>
    /// Totais e médias do histórico de um veículo, com os valores brutos e os "considerados".
    /// </summary>
    [Serializable]
    public class EstatisticasViewModel
    {
        public double DistanciaTotal { get; set; }
        public TimeSpan TempoTotal { get; set; }
        public TimeSpan TempoParadoTotal { get; set; }
        public TimeSpan TempoMovimentoTotal { get; set; }
        public int VelocidadeMedia { get; set; }
        public int? VelocidadeMaxima { get; set; }
        public int NumeroParadas { get; set; }

        public TimeSpan TempoParadoConsiderado { get; set; }
        public TimeSpan TempoMovimentoConsiderado { get; set; }
        public double VelocidadeMediaConsiderada { get; set; }
    }
}
