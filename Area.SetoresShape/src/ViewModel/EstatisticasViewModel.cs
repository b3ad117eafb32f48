/*
 * Holds aggregate figures: total distance, total, stopped and moving time, average speed and stop
 * count. It also holds the considered stopped time, moving time and average speed.
 */
using System;

namespace Area.SetoresShape.ViewModel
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
        /// Picks the largest nonzero unit; for example, 3725 s gives 1h2m5s, 125 s gives 2m5s and
        /// 45 s gives 45s. Only the within-day hour part is shown.
        /// </summary>
        private string getFormatoHora(TimeSpan hora)
        {
            if (hora.Hours != 0)
            {
                return string.Format("{0}h{1}m{2}s", hora.Hours, hora.Minutes, hora.Seconds);
            }
            else if (hora.Minutes > 0)
            {
                return string.Format("{0}m{1}s", hora.Minutes, hora.Seconds);
            }
            else
            {
                return string.Format("{0}s", hora.Seconds);
            }
        }
    }
}
