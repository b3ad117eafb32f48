/*
 * Carries one itinerary point of a line: its integer coordinates, order, optional rotograma code
 * and registration and finalization dates.
 */
using System;

namespace Area.EditorLinhas.ViewModel.Configuracao
{
    /// <summary>
    /// Representação do itinerário da Linha
    /// </summary>
    public class LinhaItinerarioViewModel
    {
        #region Propriedades
        public int Codigo { get; set; }
        public int? CodigoRotograma { get; set; }
        public DateTime? DataCadastro { get; set; }
        public DateTime? DataFinalizacao { get; set; }
        /// <summary>
        /// Latitude and Longitude are nullable integers, not floating-point values. Nothing here
        /// sets or converts their scale.
        /// </summary>
        public int? Latitude { get; set; }
        public int? Longitude { get; set; }
        public int? Sequencia { get; set; }
        #endregion
    }
}
