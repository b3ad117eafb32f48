using Area.Comum.Util;
using InfraEstrutura;
using System;
using System.Collections.Generic;

namespace Area.Comum.Util
{
    public static class IdentificaPontoForma
    {
        /// <summary>
        /// Even-odd test: toggles for each edge crossed by a ray from the point toward larger
        /// longitude; an empty polygon returns false.
        /// </summary>
        public static bool IsPointInPolygon(List<Posicao> poly, Posicao point, bool transformarLatLong = true)
        {
            var j = poly.Count - 1;
            var oddNodes = false;

            // Scales the caller's polygon objects in place, e.g. 23550000 to 23.55, for the test,
            // and restores the original values before returning; the point is not scaled.
            var originais = poly.ConvertAll(c => (c.Latitude, c.Longitude));
            if (transformarLatLong == true)
            {
                //transforma as coordenadas em x = longitude e y = latitude
                foreach (Posicao ponto in poly)
                {
                    ponto.Latitude = ponto.Latitude / 1000000;
                    ponto.Longitude = ponto.Longitude / 1000000;
                }
            }

            for (int i = 0; i < poly.Count; j = i++)
            {
                //verifica se o ponto em análise está dentro de duas extremidades (em X ou Y) analisando
                //assim a localização dele em relação a diferenciação se os dois pontos de comparação tem
                //valores maiores ou menores do que a extremidade do loop
                //verificar se o eixo X do ponto é maior que o minimo local
                if (poly[i].Latitude <= point.Latitude && point.Latitude < poly[j].Latitude || poly[j].Latitude <= point.Latitude && point.Latitude < poly[i].Latitude)
                {
                    //verifica se o ponto em X está fora da ponta da reta formada por poly[j] e poly[i]
                    if (point.Longitude < (poly[j].Longitude - poly[i].Longitude) * (point.Latitude - poly[i].Latitude) / (poly[j].Latitude - poly[i].Latitude) + poly[i].Longitude)
                    {
                        oddNodes = !oddNodes;
                    }
                }
            }

            if (transformarLatLong == true)
            {
                for (int k = 0; k < poly.Count; k++)
                {
                    poly[k].Latitude = originais[k].Item1;
                    poly[k].Longitude = originais[k].Item2;
                }
            }

            return oddNodes;
        }

        /// <summary>
        /// a sums twice the signed area, so dividing by 3a gives the centroid; the square
        /// (0,0),(0,2),(2,2),(2,0) yields (1,1).
        /// </summary>
        public static Posicao GetCentroid(List<Posicao> poly)
        {
            // Calculate area of the polygon 
            double a = 0;
            double gx = 0, gy = 0;
            double fac = 0;

            for (int i = 0, j = poly.Count - 1; i < poly.Count; j = i++)
            {
                fac = (poly[i].Latitude * poly[j].Longitude - poly[j].Latitude * poly[i].Longitude);
                a = a + fac;
                gx = gx + (poly[i].Latitude + poly[j].Latitude) * fac;
                gy = gy + (poly[i].Longitude + poly[j].Longitude) * fac;
            }

            // Zero-area, collinear or empty polygons return null.
            if (Math.Abs(a) < 0.0000001000f) return null;

            a = 3.0 * a;

            return new Posicao(gx / a, gy / a);
        }

        public static double GetBiggestDistance(List<Posicao> coordenadas, Posicao centro)
        {
            double biggest = 0;
            coordenadas.ForEach(ponto =>
            {
                double distance = DistanciaGPS.LeiCosenos(ponto, centro);
                if (distance > biggest)
                    biggest = distance;
            });

            return biggest;
        }

        /// <summary>
        /// Radius in meters; a point on the boundary counts as inside.
        /// </summary>
        public static bool IsPointInCircle(double raio, Posicao center, Posicao point)
        {
            double distance = DistanciaGPS.LeiCosenos(point, center);
            if (distance <= raio)
                return true;
            return false;
        }
    }

    public class Posicao : InfraEstrutura.IPosicao
    {
        double _latitude = 0;
        double _longitude = 0;

        public Posicao()
        { }

        public Posicao(double pLat, double pLong)
        {
            this._latitude = pLat;
            this._longitude = pLong;
        }

        /// <summary>
        /// Integers are millionths of a degree: -23550000 becomes -23.55.
        /// </summary>
        public Posicao(int pLat, int pLong)
        {
            this._latitude = (double)pLat / 1000000;
            this._longitude = (double)pLong / 1000000;
        }

        public double Latitude { get { return this._latitude; } set { this._latitude = value; } }
        public double Longitude { get { return this._longitude; } set { this._longitude = value; } }
    }
}
