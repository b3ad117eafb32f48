/*
 * Formats one history point for display, turning its time, distance and step duration into text in
 * the constructor.
 */
using Aplicacao.Geral.Enumerado;
using System;
using System.Web;
using Area.Setores.Models;

namespace Area.Setores.ViewModel
{
    public class PainelHistorico
    {
        private readonly HistoricoModel historico;

        public PainelHistorico(HistoricoModel historico)
        {
            this.historico = historico;            
            this.DataHora = historico.DataHora.ToString("dd/MM HH:mm:ss");
            this.Velocidade = historico.Velocidade;

            // Rounding to two places and then casting drops the fraction, so 1534.567 becomes
            // 1534. That value is shown as "1 Km" because the division is integer.
            this.Distancia = GetFormatoDistancia((int)Math.Round(historico.Distancia, 2));

            this.Duracao = GetFormatoHora(historico.Duracao);
        }

        public string DataHora { get; set; }

        public int Velocidade { get; set; }

        public string Distancia { get; set; }

        /// <summary>
        /// The constructor does not set TempoParado, DataHoraInicio or DataHoraFim.
        /// </summary>
        public string TempoParado { get; set; }

        public string Duracao { get; set; }

        public string DataHoraInicio { get; set; }

        public string DataHoraFim { get; set; }

        private string GetFormatoHora(TimeSpan hora)
        {
            // Hours is the 0 to 23 part of the span. 1h5m3s gives "1h5m3s", four minutes gives
            // "4m0s", and 45 seconds gives "45s".
            return hora.Hours != 0 ? string.Format("{0}h{1}m{2}s", hora.Hours, hora.Minutes, hora.Seconds) : GetFormatedHour(hora);
        }

        private string GetFormatedHour(TimeSpan hora)
        {
            return hora.Minutes > 0 ? string.Format("{0}m{1}s", hora.Minutes, hora.Seconds) : string.Format("{0}s", hora.Seconds);
        }

        private string GetFormatoDistancia(int distancia)
        {
            return distancia >= 1000 ? (distancia / 1000).ToString() + " Km" : distancia.ToString() + " m";
        }
    }
}
