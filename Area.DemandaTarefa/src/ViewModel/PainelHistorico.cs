using System;
using Area.DemandaTarefa.Models;

namespace Area.DemandaTarefa.ViewModel
{
    /// <summary>
    /// Textos da janela de informação de um ponto do histórico do veículo no mapa.
    /// </summary>
    public class PainelHistorico
    {
        public PainelHistorico(HistoricoModel historico)
        {
            DataHora = historico.DataHora.ToString("dd/MM/yy HH:mm:ss");
            Velocidade = historico.Velocidade;
            // Rounding to two places and then casting truncates. For example, 1234.567 becomes
            // 1234, which is shown as "1 Km".
            Distancia = GetFormatoDistancia((int)Math.Round(historico.Distancia, 2));
            Duracao = GetFormatoHora(historico.Duracao);

            // The stop fields stay null unless the point is a stop.
            if (historico.Parado)
            {
                TempoParado = GetFormatoHora(historico.TempoParado);
                DataHoraInicio = historico.DataHoraInicio.ToString("dd/MM/yy HH:mm:ss");
                DataHoraFim = historico.DataHoraFim.ToString("dd/MM/yy HH:mm:ss");
            }
        }

        public string DataHora { get; set; }

        public int Velocidade { get; set; }

        public string Distancia { get; set; }

        public string TempoParado { get; set; }

        public string Duracao { get; set; }

        public string DataHoraInicio { get; set; }

        public string DataHoraFim { get; set; }

        private string GetFormatoHora(TimeSpan hora)
        {
            // TotalHours is used rather than Hours so durations over a day keep counting: 26h5m0s,
            // not 2h5m0s.
            if ((int)hora.TotalHours != 0)
                return string.Format("{0}h{1}m{2}s", (int)hora.TotalHours, hora.Minutes, hora.Seconds);
            if (hora.Minutes > 0)
                return string.Format("{0}m{1}s", hora.Minutes, hora.Seconds);
            return string.Format("{0}s", hora.Seconds);
        }

        private string GetFormatoDistancia(int distancia)
        {
            // Integer division drops the remainder, so 1999 shows as "1 Km".
            return distancia >= 1000 ? (distancia / 1000).ToString() + " Km" : distancia.ToString() + " m";
        }
    }
}
