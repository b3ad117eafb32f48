/*
 * Formats one history entry as the display strings for a map info window: dates as dd/MM/yy
 * HH:mm:ss, distance in m or Km, and times as compact h/m/s text. The parameterless constructor
 * leaves every property at its default value.
 */
using Area.Comum.Util;
using Area.VeiculosGenerico.Controllers;
using Area.VeiculosGenerico.Models;
using InfraEstrutura;
using System;
using System.Web;

namespace Area.VeiculosGenerico.ViewModel
{
    public class PainelHistorico
    {
        private readonly HistoricoModel historico;

        public PainelHistorico()
        {

        }
        public PainelHistorico(HistoricoModel historico)
        {
            this.historico = historico;
            DataHora = historico.DataHora.ToString("dd/MM/yy HH:mm:ss");
            Velocidade = historico.Velocidade;
            // The distance is rounded to two decimals and then cast to int, which cuts off the
            // fraction. For example, 1534.7 becomes 1534, and GetFormatoDistancia then shows it as
            // "1 Km".
            Distancia = GetFormatoDistancia((int)Math.Round(historico.Distancia, 2));
            Duracao = GetFormatoHora(historico.Duracao);
            TempoParado = GetFormatoHora(historico.TempoParado);
            DataHoraInicio = historico.DataHoraInicio.ToString("dd/MM/yy HH:mm:ss");
            DataHoraFim = historico.DataHoraFim.ToString("dd/MM/yy HH:mm:ss");
            Hodometro = historico.Hodometro;
            Horimetro = historico.Horimetro;
        }

        public string DataHora { get; set; }

        public int Velocidade { get; set; }

        public string Distancia { get; set; }

        public string TempoParado { get; set; }

        public string Duracao { get; set; }

        public string DataHoraInicio { get; set; }

        public string DataHoraFim { get; set; }

        public double? Hodometro { get; set; }

        public string Horimetro { get; set; }

        private String GetFormatoHora(TimeSpan hora)
        {
            // Whole hours come from TotalHours, so a span of 1 day, 2 h, 3 min and 4 s gives
            // "26h3m4s". With no whole hours, 5 min 7 s gives "5m7s", and 45 s gives "45s".
            if ((int)hora.TotalHours != 0)
            {
                return String.Format("{0}h{1}m{2}s", (int)hora.TotalHours, hora.Minutes, hora.Seconds);
            }
            else if (hora.Minutes > 0)
            {
                return String.Format("{0}m{1}s", hora.Minutes, hora.Seconds);
            }
            return String.Format("{0}s", hora.Seconds);
        }

        private String GetFormatoDistancia(int distancia)
        {
            // Integer division drops the remainder, so 1999 shows as "1 Km" while 999 shows as
            // "999 m".
            if (distancia >= 1000)
                return (distancia / 1000 ).ToString() + " Km";
            return distancia.ToString() + " m";
        }
    }
}
