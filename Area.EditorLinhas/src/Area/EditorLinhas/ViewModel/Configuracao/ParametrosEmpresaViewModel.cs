/*
 * Holds company parameters used by the line editor: compression values, arrival and departure
 * tolerances, terminal and distance settings.
 */
using System;

namespace Area.EditorLinhas.ViewModel.Configuracao
{
    /// <summary>
    /// Representação dos parâmetros da empresa
    /// </summary>
    public class ParametrosEmpresaViewModel
    {
        #region Propriedades
        /// <summary>
        /// These values are nullable, so an unset value can be told apart from zero.
        /// </summary>
        public int? BusCompressaoEntlinhaAtiva { get; set; }
        public int? BusCompressaoEntlinhaInativa { get; set; }
        public int? BusCompressaoSaida { get; set; }
        /// <summary>
        /// Tolerances are kept as strings. Nothing here parses or validates their format.
        /// </summary>
        public String BusToleranciaChegAtrasada { get; set; }
        public String BusToleranciaSaidaAdiantada { get; set; }
        public String BusToleranciaSaidaAtrasada { get; set; }
        public String BusToleranciaChegAdiantada { get; set; }
        public int? BusTerminalSaida { get; set; }
        public int? BusDistanciaAfastamento { get; set; }
        #endregion
    }
}
