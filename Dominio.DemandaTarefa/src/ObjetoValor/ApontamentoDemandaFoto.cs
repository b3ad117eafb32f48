/*
 * Describes one photo of a demand, with its status, link and status name, and splits the optional
 * capture time into date and time strings for display.
 */
using System;
using Contexto.DemandaTarefa.Entidades;

namespace Dominio.DemandaTarefa.ObjetoValor
{
    public class ApontamentoDemandaFoto
    {
        public int Codigo { get; set; }
        public int CodigoDemanda { get; set; }
        public Contexto.DemandaTarefa.Tipos.StatusDemanda Status { get; set; }
        public DateTime? Data { get; set; }
        /// <summary>
        /// A null Data gives the underscore mask so the layout holds; otherwise the day prints as
        /// dd/MM/yyyy with a four-digit year.
        /// </summary>
        public string DataFotoDisplay
        {
            get
            {
                return Data.HasValue ?
                    Data.Value.ToString("dd/MM/yyyy") :
                    "__/__/____";
            }
        }
        /// <summary>
        /// Uses the 24-hour clock, so a photo taken at 9:05 PM shows "21:05".
        /// </summary>
        public string HoraFotoDisplay
        {
            get
            {
                return Data.HasValue ?
                    Data.Value.ToString("HH:mm") :
                    "__:__";
            }
        }
        public string Url { get; set; }
        public string NomeStatus { get; set; }
    }
}
