/*
 * Plain data holders for an alarm: AlarmeContextoModel pairs a VeiculoAlarme with a position, text
 * fields and two lists of HistoricoModel entries. Each HistoricoModel holds one history point's
 * times, speed, stop state, distance and map position. Trecho holds a distance and a duration as
 * bare doubles.
 */
using System;
using System.Collections.Generic;
using Contexto.Setores.Entidades;

namespace Area.Setores.Models
{
    public class AlarmeContextoModel
    {
        public AlarmeContextoModel()
        {
            VeiculoAlarme = null;
            Menores = null;
            Maiores = null;
        }

        public VeiculoAlarme VeiculoAlarme { get; set; }
        public int TEMPO { get; set; }
        public List<HistoricoModel> Menores { get; set; }
        public List<HistoricoModel> Maiores { get; set; }
        public double Longitude { get; set; }
        public double Latitude { get; set; }
        public string Descricao { get; set; }
        public string InformacoesAdicionais { get; set; }
        public string DataHora { get; set; }
    }

    public class HistoricoModel
    {
        /// <summary>
        /// These coordinates are nullable ints, unlike the double coordinates of
        /// AlarmeContextoModel, so a history point may have no position.
        /// </summary>
        public int? Latitude { get; set; }
        public int? Longitude { get; set; }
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
        /// XmlSerializer skips InfoWindow, so XML written from a HistoricoModel leaves out the
        /// panel, and a deserialized instance has this property null.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public ViewModel.PainelHistorico InfoWindow { get; set; }
        public Comum.Util.Posicao Ponto { get; set; }
        public DateTime DataHoraGMT { get; set; }
    }

    public class Trecho
    {
        public double Distancia { get; set; }
        public double Duracao {get; set;}
    }
}
