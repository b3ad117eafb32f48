/*
 * Holds one point or segment of a vehicle's position history: coordinates, timestamps, speed, stop
 * state and duration, distance, and the odometer and hour meter readings. HistoricoViewModel
 * merges entries that are stopped, and PainelHistorico turns an entry into formatted info-window
 * text.
 */
using Area.Comum.Util;
using System;
using System.Web;
using System.Xml.Serialization;

namespace Area.VeiculosGenerico.ViewModel
{
    public class HistoricoModel
    {
        public double Latitude { get; set; }

        public double Longitude { get; set; }

        public DateTime DataHora { get; set; }

        public DateTime DataHoraGMT { get; set; }

        public DateTime DataHoraCompleta { get; set; }

        public DateTime DataHoraInicio { get; set; }

        public DateTime DataHoraFim { get; set; }

        /// <summary>
        /// Velocidade em Km/h
        /// </summary>
        public Int32 Velocidade { get; set; }

        public Boolean Parado { get; set; }

        /// <summary>
        /// Added together with the next entry's value when HistoricoViewModel merges back-to-back
        /// stops at one position.
        /// </summary>
        public TimeSpan TempoParado { get; set; }

        public DateTime DataHoraIniFim { get; set; }

        public String Situacao { get; set; }

        public Boolean SituacaoForaPadrao { get; set; }

        public Boolean isSaidaRealizada { get; set; }

        public Boolean isMaxTempoDistancia { get; set; }

        //Odometro em metros
        public double Distancia { get; set; }

        public TimeSpan Duracao { get; set; }

        /// <summary>
        /// XmlIgnore leaves the panel out of XmlSerializer output; it is derived text that can be
        /// rebuilt from this entry.
        /// </summary>
        [XmlIgnore]
        public PainelHistorico InfoWindow { get; set; }

        public Posicao Ponto { get; set; }

        public Trecho Trecho { get; set; }

        /// <summary>
        /// Nullable, so an entry can have no odometer reading.
        /// </summary>
        public double? Hodometro { get; set; }

        public string Horimetro { get; set; }
    }
}
