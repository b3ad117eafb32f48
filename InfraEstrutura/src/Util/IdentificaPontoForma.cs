/*
 * Point-in-polygon tests by ray casting, for double coordinates (optionally stored as degrees
 * times 1,000,000) and for float coordinates. The list variants report whether the point falls in
 * any polygon of a set. Each test counts how many polygon edges a ray from the point crosses and
 * flips a flag per crossing.
 */
using System.Collections.Generic;

namespace InfraEstrutura.Util
{
    public static class IdentificaPontoForma
    {
        /// <summary>
        /// The point itself is never scaled, so with transformarLatLong true it must already be in
        /// plain degrees while the polygon is in units times 1,000,000.
        /// </summary>
        public static bool IsPointInPolygon(List<Posicao> poly, Posicao point, bool transformarLatLong = true)
        {
            // This divides the caller's list in place for the test and restores the original
            // values before returning.
            var originais = poly.ConvertAll(c => (c.Latitude, c.Longitude));
            if (transformarLatLong)
            {
                foreach (Posicao coord in poly)
                {
                    // Example: 23550000 becomes 23.55.
                    coord.Latitude /= 1000000;
                    coord.Longitude /= 1000000;
                }
            }

            bool result = false;
            int i = 0;
            // j starts at the last vertex so the first edge checked is the one closing the
            // polygon; with an empty list the loop never runs and the result is false.
            int j = poly.Count - 1;

            for (; i < poly.Count; j = i++)
            {
                // An edge counts when the point's latitude lies in its half-open latitude span and
                // the point is west of the edge at that latitude. For an edge with equal latitudes
                // the span test fails both ways, so short-circuiting skips the division by zero.
                if (((poly[i].Latitude <= point.Latitude && point.Latitude < poly[j].Latitude) || (poly[j].Latitude <= point.Latitude && point.Latitude < poly[i].Latitude)) && (point.Longitude < (poly[j].Longitude - poly[i].Longitude) * (point.Latitude - poly[i].Latitude) / (poly[j].Latitude - poly[i].Latitude) + poly[i].Longitude))
                {
                    // An odd number of crossings leaves the flag true, meaning inside.
                    result = !result;
                }
            }

            if (transformarLatLong)
            {
                // Puts back the values saved before scaling, so the caller's Posicao objects end
                // as they were passed in.
                for (int k = 0; k < poly.Count; k++)
                {
                    poly[k].Latitude = originais[k].Item1;
                    poly[k].Longitude = originais[k].Item2;
                }
            }

            return result;
        }

        /// <summary>
        /// Checks every polygon without stopping at the first hit; an empty set gives false.
        /// </summary>
        public static bool IsPointInListPolygon(List<List<Posicao>> poly, Posicao point, bool transformarLatLong = true)
        {
            bool retorno = false;
            poly.ForEach(p =>
            {
                if (IsPointInPolygon(p, point, transformarLatLong))
                {
                    retorno = true;
                }
            });

            return retorno;
        }

        /// <summary>
        /// Same crossing test with no scaling and no change to the list; PosicaoFloat divides out
        /// large values in its constructor.
        /// </summary>
        public static bool IsPointInPolygonFloat(List<PosicaoFloat> poly, PosicaoFloat point)
        {
            bool result = false;
            int i = 0;
            int j = poly.Count - 1;

            for (; i < poly.Count; j = i++)
            {
                if (((poly[i].Latitude <= point.Latitude && point.Latitude < poly[j].Latitude) || (poly[j].Latitude <= point.Latitude && point.Latitude < poly[i].Latitude)) && (point.Longitude < (poly[j].Longitude - poly[i].Longitude) * (point.Latitude - poly[i].Latitude) / (poly[j].Latitude - poly[i].Latitude) + poly[i].Longitude))
                {
                    result = !result;
                }
            }

            return result;
        }

        /// <summary>
        /// True if any polygon contains the point; evaluates all of them.
        /// </summary>
        public static bool IsPointInListPolygonFloat(List<List<PosicaoFloat>> poly, PosicaoFloat point)
        {
            bool retorno = false;
            poly.ForEach(p =>
            {
                if (IsPointInPolygonFloat(p, point))
                {
                    retorno = true;
                }
            });

            return retorno;
        }
    }
}
