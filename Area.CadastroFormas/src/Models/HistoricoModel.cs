/*
 * Holds one point of a recorded route: position, timestamps, speed, stop state, and distance and
 * duration values. PainelHistoricoViewModel turns one of these points into display strings.
 * HistoricoViewModel picks out the points with Parado set as stop points.
 */
using Area.CadastroFormas.ViewModel;
using Dominio.CadastroFormas.ObjetoValor;
using System;
using System.Xml.Serialization;

namespace Area.CadastroFormas.Models
{
    public class HistoricoModel
    {
        public Double Latitude { get; set; }
        public Double Longitude { get; set; }
        public DateTime DataHora { get; set; }
        public DateTime DataHoraCompleta { get; set; }
        public DateTime DataHoraInicio { get; set; }
        public DateTime DataHoraFim { get; set; }
        public int Velocidade { get; set; }
        /// <summary>
        /// Parado being true is what places a point in HistoricoViewModel.PontosParada.
        /// </summary>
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
        /// XmlSerializer skips this panel object, so XML output carries only the raw values.
        /// </summary>
        [XmlIgnore]
        public PainelHistoricoViewModel InfoWindow { get; set; }

        public PosicaoOV Ponto { get; set; }

        public Trecho Trecho { get; set; }
    }

    public class Trecho
    {
        public double Distancia { get; set; }
        public double Duracao { get; set; }
    }
}
