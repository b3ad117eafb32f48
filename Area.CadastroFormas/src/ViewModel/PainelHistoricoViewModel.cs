/*
 * Turns one HistoricoModel into display strings for a panel: dates without a year, speed
 * unchanged, distance in m or Km, and durations such as 1h5m9s. The parameterless constructor
 * leaves every property at its default value.
 */
using System;

using Dominio.Comum.ObjetoValor;
using Dominio.Comum.Parametros;
using Area.CadastroFormas.Models;

namespace Area.CadastroFormas.ViewModel
{
    public class PainelHistoricoViewModel
    {
        HistoricoModel historico;
        public PainelHistoricoViewModel()
        {
            
        }
        public PainelHistoricoViewModel(HistoricoModel historico)
        {
            this.historico = historico;
            // The / in the pattern is replaced by the current culture's date separator, and the
            // year is never shown.
            DataHora = historico.DataHora.ToString("dd/MM HH:mm:ss");
            Velocidade = historico.Velocidade;
            // Rounds to two decimal places, then the int cast drops the fraction. Example: 999.999
            // rounds to 1000.00, becomes 1000 and shows 1 Km. 1999.4 becomes 1999 and, through
            // integer division, also shows 1 Km. 850.7 shows 850 m.
            Distancia = getFormatoDistancia((int)Math.Round(historico.Distancia,2));
            Duracao = getFormatoHora(historico.Duracao);
            TempoParado = getFormatoHora(historico.TempoParado);
            
            DataHoraInicio = historico.DataHoraInicio.ToString("dd/MM HH:mm:ss");
            DataHoraFim = historico.DataHoraFim.ToString("dd/MM HH:mm:ss");
        }

        public string DataHora { get; set; }
        public int Velocidade { get; set; }
        public string Distancia { get; set; }
        public string TempoParado { get; set; }
        public string Duracao { get; set; }
        public string DataHoraInicio { get; set; }
        public string DataHoraFim { get; set; }
        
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


        private string getFormatoDistancia(int distancia)
        {
            if (distancia >= 1000)
                return ((int)(distancia / 1000)).ToString() + " Km";
            else
                return distancia.ToString() + " m";
        }
    }
}
