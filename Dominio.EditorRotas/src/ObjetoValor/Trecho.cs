/*
 * Describes one segment of a route: street and cross streets, type, distance, start and end
 * points, instruction and image codes, and its point list.
 */
#region using directives

using System.Collections.Generic;

#endregion

namespace Dominio.EditorRotas.ObjetoValor
{
    public class Trecho
    {
        #region Properties

        public int Codigo { get; set; }

        public int CodigoRota { get; set; }

        public string TransversalInicio { get; set; }

        public string TransversalFim { get; set; }

        public string Rua { get; set; }

        public string Tipo { get; set; }

        public int? Distancia { get; set; }

        public int? Sequencia { get; set; }

        /// <summary>
        /// Start and end point references of the segment.
        /// </summary>
        public int? PtInicio { get; set; }

        public int? PtFim { get; set; }

        public string PossuiGeocode { get; set; }

        public int? CodigoImagem { get; set; }

        public string Instrucao { get; set; }

        public string PacmanAtivo { get; set; }

        /// <summary>
        /// Text here, while PontosTrecho and PontosRota carry the same flag as bool.
        /// </summary>
        public string DentroSetor { get; set; }

        public int? CodigoInstrucao { get; set; }

        /// <summary>
        /// Points of this segment; it may be null when not loaded.
        /// </summary>
        public IEnumerable<PontosTrecho> Pontos { get; set; }

        #endregion       
    }
}
