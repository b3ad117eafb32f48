/*
 * Turns one Historico point into display text: day/month timestamps, distance in m or whole Km,
 * durations as h/m/s, Trena as a percentage, and Horimetro minutes as hh:mm. All conversion
 * happens once in the Historico constructor, so later changes to the Historico are not reflected.
 * The parameterless constructor leaves every property at its default.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Dominio.Setores.ObjetoValor
{
    public class InfoWindowHistorico
    {
        private Historico historico;

        public InfoWindowHistorico() { }

        /// <summary>
        /// Needs DataHora and Velocidade to be set, since .Value on a null one throws
        /// InvalidOperationException.
        /// </summary>
        public InfoWindowHistorico(Historico historico)
        {
            this.historico = historico;

            DataHora = historico.DataHora.Value.ToString("dd/MM HH:mm:ss");
            Velocidade = historico.Velocidade.Value;
            // Rounds to two decimals, then the int cast drops the fraction and GetFormatoDistancia
            // divides as integers. So 1999.6 shows as "1 Km" and 999.6 as "999 m".
            Distancia = GetFormatoDistancia((int)Math.Round(historico.Distancia, 2));
            Duracao = GetFormatoHora(historico.Duracao);
            TempoParado = GetFormatoHora(historico.TempoParado);
            DataHoraInicio = historico.DataHoraInicio.ToString("dd/MM HH:mm:ss");
            DataHoraFim = historico.DataHoraFim.ToString("dd/MM HH:mm:ss");
            Trena = historico.Trena.HasValue ? string.Format("{0}%", historico.Trena.Value) : string.Empty;

            // Same integer-plus-thousandths layout as ApontamentosVeiculo.Hodometro, parsed
            // with pt-BR.
            if (historico.Hodometro != null || historico.HodometroSobra != null)            
                Hodometro = Convert.ToDouble(historico.Hodometro.GetValueOrDefault() + "," + historico.HodometroSobra.GetValueOrDefault().ToString().PadLeft(3, '0').Substring(0, 3), new CultureInfo("pt-BR"));
            else
                Hodometro = null;

            if (historico.Horimetro.HasValue)
            {
                // Horimetro is taken as whole minutes, so 125 gives "02:05". Hours are not capped,
                // so 6000 gives "100:00".
                int horas = (int)((Convert.ToDecimal((int)historico.Horimetro.Value) / 60));
                int minutos = (int)(Convert.ToDecimal((int)historico.Horimetro.Value) - (horas * 60));
                Horimetro = horas.ToString().PadLeft(2, '0') + ":" + minutos.ToString().PadLeft(2, '0');
            }
            else
                Horimetro = string.Empty;
        }

        public string DataHora { get; set; }

        public int Velocidade { get; set; }

        public string Distancia { get; set; }

        public string TempoParado { get; set; }

        public string Duracao { get; set; }

        public string DataHoraInicio { get; set; }

        public string DataHoraFim { get; set; }

        public double? Hodometro { get; private set; }

        public string Horimetro { get; set; }

        public string Trena { get; set; }

        /// <summary>
        /// Uses the Hours component, not TotalHours, so whole days are dropped: 1 day 2 h 5 min
        /// reads "2h5m0s". A zero span gives "0s".
        /// </summary>
        private string GetFormatoHora(TimeSpan hora)
        {
            if (hora.Hours != 0)
                return string.Format("{0}h{1}m{2}s", hora.Hours, hora.Minutes, hora.Seconds);
            else if (hora.Minutes > 0)
                return string.Format("{0}m{1}s", hora.Minutes, hora.Seconds);

            return string.Format("{0}s", hora.Seconds);
        }

        private string GetFormatoDistancia(int distancia)
        {
            if (distancia >= 1000)
                return (distancia / 1000).ToString() + " Km";

            return distancia.ToString() + " m";
        }
    }
}
