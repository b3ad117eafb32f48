/*
 * Treats two PontosRota as equal when their latitude and longitude are equal, so points with the
 * same coordinates count as duplicates. The shared Instance can be reused instead of creating new
 * comparers.
 */
#region Imports

using Dominio.EditorRotas.ObjetoValor;
using System.Collections.Generic;

#endregion Imports

namespace Dominio.EditorRotas.Comparer
{
    public class ComparerPontoRota : IEqualityComparer<PontosRota>
    {
        public static readonly ComparerPontoRota Instance = new ComparerPontoRota();

        #region Métodos

        public bool Equals(PontosRota x, PontosRota y)
        {
            return x.Latitude.Equals(y.Latitude) && x.Longitude.Equals(y.Longitude);
        }

        public int GetHashCode(PontosRota obj)
        {
            // Hashes the same two fields that Equals compares, through an anonymous type, so equal
            // points get equal hash codes.
            return new { obj.Latitude, obj.Longitude }.GetHashCode();
        }

        #endregion Métodos
    }
}
