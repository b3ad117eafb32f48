/*
 * Carries summary figures for a route: total distance and times, the number of stops, and average
 * speeds, with separate considered values for stopped and moving time.
 */
using System;

namespace Area.CadastroFormas.ViewModel
{
    public class EstatisticasViewModel
    {
        public double DistanciaTotal { get; set; }
        public TimeSpan TempoTotal { get; set; }
        public TimeSpan TempoParadoTotal { get; set; }
        public TimeSpan TempoMovimentoTotal { get; set; }
        public int VelocidadeMedia { get; set; }

        public int NumeroParadas { get; set; }
        public TimeSpan TempoParadoConsiderado { get; set; }
        public TimeSpan TempoMovimentoConsiderado { get; set; }
        public double VelocidadeMediaConsiderada { get; set; }

        /// <summary>
        /// Reads only Hours, Minutes and Seconds, so whole days and milliseconds are dropped.
        /// Example: a span of 1:05:09 gives 1h5m9s, 0:04:00 gives 4m0s, and 0:00:45 gives 45s.
        /// </summary>
        private string getFormatoHora(TimeSpan hora)
        {
            if (hora.Hours != 0)
            {
                return String.Format("{0}h{1}m{2}s", hora.Hours, hora.Minutes, hora.Seconds);
            }
            else if (hora.Minutes > 0)
            {
                return String.Format("{0}m{1}s", hora.Minutes, hora.Seconds);
            }
            else
            {
                return String.Format("{0}s", hora.Seconds);
            }
        }
    }
}
