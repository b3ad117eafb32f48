/*
 * Describes one point of a route with integer coordinates, its sequence and segment, street and
 * cross-street names, and sector and route descriptions. The point can also be tagged with a new
 * route code.
 */
using Dominio.EditorRotas.Enumeradores;
#region using directives

using System;

#endregion

namespace Dominio.EditorRotas.ObjetoValor
{
    public class PontosRota
    {
        #region Construtor

        /// <summary>
        /// Leaves every property at its default.
        /// </summary>
        public PontosRota()
        {
        }

        /// <summary>
        /// Sets only the route, position and coordinate fields. Street names, distances,
        /// descriptions and flags keep their defaults.
        /// </summary>
        public PontosRota(int codigo, int codigoRota, int? codigoNovaRota, int? sequencia, int? latitude, int? longitude, int index)
        {
            this.Codigo = codigo;
            this.CodigoRota = codigoRota;
            this.CodigoNovaRota = codigoNovaRota;
            this.Sequencia = sequencia;
            this.Latitude = latitude;
            this.Longitude = longitude;
            this.Index = index;
            // Trecho starts as a copy of the sequence number; later changes to Sequencia do not
            // update it.
            this.Trecho = sequencia;
        }

        #endregion

        #region Properties

        public int Codigo { get; set; }
        
        public int? CodigoRota { get; set; }

        public int? CodigoTrecho {get; set;}

        public int? Latitude { get; set; }

        public int? Longitude { get; set; }

        public int? Sequencia { get; set; }
        
        public int Distancia { get; set; }
        
        public int DistanciaSetor { get; set; }

        public string TipoClassificacao { get; set; }

        public int Index { get; set; }
        
        public int? Trecho { get; set; }

        public string PossuiGeocode { get; set; }

        public string Rua { get; set; }

        public string TransversalFim { get; set; }

        public string TransversalInicio { get; set; }

        public string PacmanAtivo { get; set; }

        public bool DentroSetor { get; set; }

        public int? CodigoNovaRota { get; set; }

        public string ApelidoRota { get; set; }

        public string DescricaoRota { get; set; }

        public string DescricaoMacroSetor { get; set; }

        public string DescricaoSetor { get; set; }

        public int? PtInicio { get; set; }
        
        public int? PtFim { get; set; }
        #endregion
    }
}
