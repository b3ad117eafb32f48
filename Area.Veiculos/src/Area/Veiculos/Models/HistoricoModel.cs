/*
 * Display model for one vehicle history point, filled by
 * HelperDetalhes.ProcessaListaHistorico2Model with position (Ponto), timestamps, speed, stop data,
 * arrival/departure status and the segment (Trecho) from its neighbouring point. Latitude,
 * Longitude, Distancia, Duracao and DataHoraIniFim are not set by that method.
 */
namespace Area.Veiculos.Models
{
    using Area.Comum.Util;
    using Area.Veiculos.ViewModel;
    using System;
    using System.Xml.Serialization;
    using Dominio.Comum.Enumeradores;

    public class HistoricoModel
    {
        public double Latitude
        {
            get;
            set;
        }
        public double Longitude
        {
            get;
            set;
        }
        public DateTime DataHora
        {
            get;
            set;
        }

        public DateTime DataHoraCompleta
        {
            get;
            set;
        }

        public DateTime DataHoraInicio
        {
            get;
            set;
        }
        public DateTime DataHoraFim
        {
            get;
            set;
        }
        public int Velocidade
        {
            get;
            set;
        }
        public bool Parado
        {
            get;
            set;
        }
        /// <summary>
        /// Span from this point's time to the next point in walk order, or zero at the list edge.
        /// </summary>
        public TimeSpan TempoParado
        {
            get;
            set;
        }
        public DateTime DataHoraIniFim
        {
            get;
            set;
        }
        /// <summary>
        /// Empty without a link configuration; otherwise the arrival or departure label, the
        /// formatted difference and the early/late label.
        /// </summary>
        public string Situacao
        {
            get;
            set;
        }
        /// <summary>
        /// True when the difference strictly exceeds the matching tolerance.
        /// </summary>
        public bool SituacaoForaPadrao
        {
            get;
            set;
        }
        public bool isSaidaRealizada
        {
            get;
            set;
        }
        public bool isMaxTempoDistancia
        {
            get;
            set;
        }

        public double Distancia { get; set; }
        public TimeSpan Duracao { get; set; }

        /// <summary>
        /// Excluded from XML serialization, so the panel never appears in serialized output.
        /// </summary>
        [XmlIgnore]
        public PainelHistorico InfoWindow
        {
            get;
            set;
        }

        public Posicao Ponto
        {
            get;
            set;
        }

        public Trecho Trecho
        {
            get;
            set;
        }

        public bool AbriuPorta
        {
            get;
            set;
        }

        public string PathImg { get; set; }

        public DateTime? DataHoraGMT { get; set; }

        public double? Hodometro { get; set; }
        public string Motorista { get; set; }
    }

    public class Trecho
    {
        public double Distancia { get; set; }
        /// <summary>
        /// Milliseconds, computed as this point's time minus the neighbour's, so it can be
        /// negative.
        /// </summary>
        public double Duracao { get; set; }
    }
}
