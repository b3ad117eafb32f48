using System;
using System.Collections.Generic;
using Area.EditorLinhas.ViewModel.Configuracao;

namespace Area.EditorLinhas.ViewModel.Entidades
{
    /// <summary>
    /// Representação do enlace da Linha, com seu itinerário, desvios e rotogramas
    /// </summary>
    public class EnlaceViewModel
    {
        #region Propriedades

        public int Codigo { get; set; }
        public int? CodigoLinha { get; set; }
        public int CodigoGrupoEntidadeIni { get; set; }
        public int CodigoGrupoEntidadeFim { get; set; }
        public string Identificador { get; set; }
        public string Descricao { get; set; }
        public string Apagado { get; set; }
        public string Ativo { get; set; }
        /// <summary>
        /// These distances and compression values are nullable, so any of them can be absent on an
        /// enlace.
        /// </summary>
        public int? DistanciaTotal { get; set; }
        public int? DistanciaAfastamento { get; set; }
        public int? CompressaoEntradaAtiva { get; set; }
        public int? CompressaoEntradaInativa { get; set; }
        public int? CompressaoSaida { get; set; }
        public int? TerminalSaida { get; set; }

        /// <summary>
        /// Tolerâncias como hora do dia (horas e minutos).
        /// </summary>
        public TimeSpan? ToleranciaChegadaAdiantada { get; set; }
        public TimeSpan? ToleranciaChegadaAtrasada { get; set; }
        public TimeSpan? ToleranciaSaidaAdiantada { get; set; }
        public TimeSpan? ToleranciaSaidaAtrasada { get; set; }

        /// <summary>
        /// Itinerarios and Desvios are read-only sequences here, while Rotogramas is a List, so
        /// only Rotogramas can be added to in place.
        /// </summary>
        public IEnumerable<LinhaItinerarioViewModel> Itinerarios { get; set; }
        public IEnumerable<DesvioViewModel> Desvios { get; set; }
        public List<LinhaRotogramaViewModel> Rotogramas { get; set; }

        #endregion
    }
}
