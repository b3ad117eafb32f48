/*
 * Describes one point of a segment with integer coordinates and the street data of that segment.
 * It can be cloned, and it exposes its coordinates as degrees.
 */
#region using directives

using System;

#endregion

namespace Dominio.EditorRotas.ObjetoValor
{
    public class PontosTrecho : ICloneable
    {
        #region Properties

        public int Distancia { get; set; }
        public int? Trecho { get; set; }

        public string Tipo { get; set; }

        public int Latitude { get; set; }

        public int Longitude { get; set; }

        public string PacmanAtivo { get; set; }

        public string TransversalInicio { get; set; }

        public string TransversalFim { get; set; }

        public string Rua { get; set; }

        public bool DentroSetor { get; set; }

        public int Instrucao { get; set; }

        public int Sequencia { get; set; }

        public string PossuiGeocode { get; set; }

        public object Clone()
        {
            // The copy is shallow, but every member is a value type or an immutable string, so
            // clone and source share nothing mutable.
            return this.MemberwiseClone();
        }

        /// <summary>
        /// Coordinates are integers scaled by one million, e.g. -23550000 gives -23.55.
        /// </summary>
        public double LatitudeDouble { get { return Latitude / 1000000.0; } }
        public double LongitudeDouble { get { return Longitude / 1000000.0; } }

        #endregion
    }
}
