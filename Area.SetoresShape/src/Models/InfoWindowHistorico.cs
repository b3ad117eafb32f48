/*
 * Turns a HistoricoModel and a VeiculoItemGrid into display strings. Dates are shown as day/month
 * plus time, distance in metres or whole kilometres, and durations in the largest nonzero unit.
 * All values are computed once in the constructor, so later changes to the source objects do not
 * show here.
 */
using System;
using Dominio.SetoresShape.ObjetoValor;

namespace Area.SetoresShape.Models
{
    public class InfoWindowHistorico
    {
        public InfoWindowHistorico()
        {
        }

        /// <summary>
        /// Both arguments must be non-null; a null one throws NullReferenceException on the first
        /// member read.
        /// </summary>
        public InfoWindowHistorico(HistoricoModel historico, VeiculoItemGrid veiculo)
        {
            this.historico = historico;
            DataHora = historico.DataHora.ToString("dd/MM HH:mm:ss");
            Velocidade = historico.Velocidade;
            // Rounding to two decimals and then casting to int drops the fraction. For example,
            // 1534.567 becomes 1534.57, then 1534, which getFormatoDistancia shows as 1 Km.
            Distancia = getFormatoDistancia((int)Math.Round(historico.Distancia, 2));
            Duracao = getFormatoHora(historico.Duracao);
            TempoParado = getFormatoHora(historico.TempoParado);
            DataHoraInicio = historico.DataHoraInicio.ToString("dd/MM HH:mm:ss");
            DataHoraFim = historico.DataHoraFim.ToString("dd/MM HH:mm:ss");
            Placa = veiculo.Placa;
            Identificacao = veiculo.Identificador;
            Descricao = veiculo.Descricao;
        }

        public string Identificacao { get; set; }
        public string Descricao { get; set; }
        public string Placa { get; set; }
        public string DataHora { get; set; }
        public int Velocidade { get; set; }
        public string Distancia { get; set; }
        public string TempoParado { get; set; }
        public string Duracao { get; set; }
        public string DataHoraInicio { get; set; }
        public string DataHoraFim { get; set; }

        private HistoricoModel historico;

        private string getFormatoHora(TimeSpan hora)
        {
            // TimeSpan.Hours is only the 0–23 hour part within a day. For example, 3725 s gives
            // 1h2m5s, 125 s gives 2m5s and 45 s gives 45s.
            if (hora.Hours != 0)
            {
                return string.Format("{0}h{1}m{2}s", hora.Hours, hora.Minutes, hora.Seconds);
            }
            else if (hora.Minutes > 0)
            {
                return string.Format("{0}m{1}s", hora.Minutes, hora.Seconds);
            }
            return string.Format("{0}s", hora.Seconds);
        }

        private string getFormatoDistancia(int distancia)
        {
            // Integer division truncates, so 1999 shows as 1 Km and 999 shows as 999 m.
            if (distancia >= 1000)
                return (distancia / 1000).ToString() + " Km";

            return distancia.ToString() + " m";
        }
    }
}
