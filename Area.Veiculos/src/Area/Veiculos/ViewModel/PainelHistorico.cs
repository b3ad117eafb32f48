/*
 * Turns one HistoricoModel into display strings for a history panel. Date-times become dd/MM
 * HH:mm:ss, the GMT offset becomes a label, distance is shown in metres or kilometres and
 * durations in compact h/m/s form. Speed, stop and door flags, odometer and driver are copied as
 * they are.
 */
using System;
using Area.Veiculos.Models;

namespace Area.Veiculos.ViewModel
{
    public class PainelHistorico
    {
        private HistoricoModel historico;

        public PainelHistorico()
        {
        }

        public PainelHistorico(HistoricoModel historico)
        {
            this.historico = historico;

            var formatoFuso = " {0}{1} horas";
            var formatoDataHora = "{0:dd/MM HH:mm:ss}";
            // With no GMT time the label is empty. Otherwise, GMT ahead of local time gives a
            // negative sign: local 08:00 with GMT 11:00 gives " -3 horas", using only the Hours
            // part of the gap.
            if (historico.DataHoraGMT.HasValue)
            {
                if (historico.DataHoraGMT > historico.DataHora)
                    formatoFuso = string.Format(formatoFuso, "-", (historico.DataHoraGMT.Value - historico.DataHora).Hours);
                else
                    formatoFuso = string.Format(formatoFuso, "+", (historico.DataHora - historico.DataHoraGMT.Value).Hours);
                FusoHorario = formatoFuso;
            }
            else
                FusoHorario = "";
            DataHora = string.Format(formatoDataHora, historico.DataHora);
            Velocidade = historico.Velocidade;

            // Rounds to two decimals and then casts to int, which drops the fraction: 1234.567
            // becomes 1234.
            Distancia = getFormatoDistancia((int)Math.Round(historico.Distancia,2));
            Duracao = getFormatoHora(historico.Duracao);
            TempoParado = getFormatoHora(historico.TempoParado);

            DataHoraInicio = string.Format(formatoDataHora, historico.DataHoraInicio);
            DataHoraFim = string.Format(formatoDataHora, historico.DataHoraFim);
            Parado = historico.Parado;
            AbriuPorta = historico.AbriuPorta;
            Hodometro = historico.Hodometro;
            Motorista = historico.Motorista;
        }

        public string FusoHorario { get; set; }
        public string DataHora { get; set; }
        public int Velocidade { get; set; }
        public string Distancia { get; set; }
        public string TempoParado { get; set; }
        public string Duracao { get; set; }
        public string DataHoraInicio { get; set; }
        public string DataHoraFim { get; set; }
        public bool Parado { get; set; }
        public bool AbriuPorta { get; set; }
        public string Motorista { get; set; }
        public double? Hodometro { get; set; }

        
        /// <summary>
        /// Picks the largest non-zero unit from the span's Hours, Minutes and Seconds components:
        /// 1h02m03s gives "1h2m3s", 5m07s gives "5m7s" and 45s gives "45s".
        /// </summary>
        private string getFormatoHora(TimeSpan hora)
        {
            if (hora.Hours != 0)
            {
                return string.Format("{0}h{1}m{2}s", hora.Hours, hora.Minutes, hora.Seconds);
            }
            if (hora.Minutes > 0)
            {
                return string.Format("{0}m{1}s", hora.Minutes, hora.Seconds);
            }
            return string.Format("{0}s", hora.Seconds);
        }
        
        /// <summary>
        /// Values below 1000 are shown in metres. From 1000 up, integer division truncates to whole
        /// kilometres, so 1999 gives "1 Km".
        /// </summary>
        private string getFormatoDistancia(int distancia)
        {
            if (distancia < 1000)
                return distancia.ToString() + " m";
            return (distancia/1000).ToString() + " Km";
        }
       
    }
}
