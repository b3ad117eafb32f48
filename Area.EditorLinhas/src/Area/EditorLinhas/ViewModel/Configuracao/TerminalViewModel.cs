/*
 * Describes a terminal: a deleted flag, its description and type, a color, its integer center and
 * radius, and the coordinates of its shape.
 */
using System;
using System.Collections.Generic;

namespace Area.EditorLinhas.ViewModel.Configuracao
{
    /// <summary>
    /// Representação da entidade Terminal
    /// </summary>
    public class TerminalViewModel
    {
        #region Propriedades
        /// <summary>
        /// Apagado is a real boolean here, not a "T" string flag as in LinhaEntidadeViewModel.
        /// </summary>
        public Boolean Apagado { get; set; }
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public int CodigoGrupoEntidade { get; set; }
        public int Tipo { get; set; }
        public string Cor { get; set; }
        /// <summary>
        /// The center and radius are not nullable and default to 0 when unset.
        /// </summary>
        public int CentroLatitude { get; set; }
        public int CentroLongitude { get; set; }
        public int Raio { get; set; }
        public int CodigoTipoTabela { get; set; }
        /// <summary>
        /// The list is not initialized here, so it is null until assigned.
        /// </summary>
        public List<FormaCoordenadaViewModel> Coordenadas { get; set; }
        #endregion
    }
}
