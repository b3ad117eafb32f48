/*
 * Plain data holders for a history entry: HistoricoModel carries a position, timestamps, speed,
 * stop state and a leg of travel, and Trecho holds that leg's distance and duration as numbers.
 */
using System;
using System.Xml.Serialization;
using Area.DemandaTarefa.ViewModel;
using Dominio.DemandaTarefa.ObjetoValor;

namespace Area.DemandaTarefa.Models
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
        /// XmlIgnore keeps the view-model panel out of XmlSerializer output, so only the data
        /// properties are written or read.
        /// </summary>
        [XmlIgnore]
        public PainelHistorico InfoWindow { get; set; }
        
        public Posicao Ponto { get; set; }

        public Trecho Trecho { get; set; }
    }

    public class Trecho
    {
        /// <summary>
        /// Unlike in HistoricoModel, Duracao here is a double rather than a TimeSpan.
        /// </summary>
        public double Distancia { get; set; }
        public double Duracao { get; set; }
    }
}
