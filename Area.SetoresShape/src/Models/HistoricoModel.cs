/*
 * Carries one HistoricoModel entry: coordinates, several timestamps, speed, stop flags and
 * durations, distance, a Posicao, a Trecho and a display InfoWindowHistorico. InfoWindowHistorico
 * reads DataHora, Velocidade, Distancia, Duracao, TempoParado, DataHoraInicio and DataHoraFim from
 * it.
 */
using Dominio.SetoresShape.ObjetoValor;
using System;
using System.Xml.Serialization;

namespace Area.SetoresShape.Models
{
    public class HistoricoModel
    {
        public double Latitude { get; set; }

        public double Longitude { get; set; }

        public DateTime DataHora { get; set; }

        public DateTime DataHoraCompleta { get; set; }

        public DateTime DataHoraInicio { get; set; }

        public DateTime DataHoraFim { get; set; }

        public int Velocidade { get; set; }

        public bool Parado { get; set; }

        public TimeSpan TempoParado { get; set; }

        public DateTime DataHoraIniFim { get; set; }

        public string Situacao { get; set; }

        public bool SituacaoForaPadrao { get; set; }

        public bool isSaidaRealizada { get; set; }

        public bool isMaxTempoDistancia { get; set; }

        public double Distancia { get; set; }

        public TimeSpan Duracao { get; set; }

        /// <summary>
        /// XmlSerializer skips this property, so XML output never contains the info window.
        /// </summary>
        [XmlIgnore]
        public InfoWindowHistorico InfoWindow { get; set; }

        public Posicao Ponto { get; set; }

        public Trecho Trecho { get; set; }
    }
}
