/*
 * Measures distances in meters between positions given in degrees of latitude and longitude,
 * either on the ellipsoid through Vincenty's iterative inverse formula or on a sphere of radius
 * 6371 km through the law of cosines. The segment helpers project a point onto straight lines
 * between positions in raw degree space, then measure the result with the spherical distance. The
 * class holds no state, and its methods share only the constants.
 */
using System;
using System.Collections.Generic;
using System.Web;

namespace Area.Operacao.Helpers.Detalhes
{
    public static class DistanciaGPS
    {
        #region Constants

        private const Double a = 6378137.0;// radius at equator
        private const Double b = 6356752.3142;//  radius at poles, semi-minor axis
        private const Double e_Sqr = 0.006694379991013;//eccentricity squared
        private const Double ep_Sqr = 0.00673949674227;//e prime squared (just e squared / 1 -e squared)
        /// <summary>
        /// Used by Vincenty both to reduce latitudes and in the λ update; b and ep_Sqr enter only
        /// the final series, so the result comes out in the units of b, meters.
        /// </summary>
        private const Double F = 0.00335281066474;// flattening of the ellipse
        /// <summary>
        /// Convergence is tested on how far λ, in radians, moves between two passes.
        /// </summary>
        private const Double epsilon = 1e-12;// algorithm iteration accuracy
        private const Double MinNumber = 1E-50;//minimum number allowed
        /// <summary>
        /// Because i starts at 1 and the test comes after the increment, the loop runs at most 99
        /// passes.
        /// </summary>
        private const Int32 MaxI = 100;// number of iterations before giving up

        #endregion

        #region Methodos

        #region Dodecimal
        private static void SinCos(Double Theta, ref Double Sin, ref Double Cos)
        {
            Sin = Math.Sin(Theta);
            Cos = Math.Cos(Theta);
        }

        /// <summary>
        /// For example, 180 becomes π and 90 becomes π/2.
        /// </summary>
        private static Double DegToRad(Double degrees)
        {
            return (degrees / 180.0 * Math.PI);
        }

        /// <summary>
        /// Squares each argument with Math.Pow before taking the root, so Hypot(3, 4) gives 5.
        /// </summary>
        public static Double Hypot(Double a, Double b)
        {
            return (Math.Sqrt(Math.Pow(a, 2) + Math.Pow(b, 2)));
        }

        /// <summary>
        /// Returns the ellipsoid distance in meters from posicaoPacman to posicaoVeiculo; identical
        /// coordinates return 0 before any trigonometry is done.
        /// </summary>
        public static Double Vincenty(Dominio.Operacao.ObjetoValor.Posicao posicaoPacman, Dominio.Operacao.ObjetoValor.Posicao posicaoVeiculo)
        {
            Double U1 = 0.0, U2 = 0.0, CosU1 = 0.0, CosU2 = 0.0, SinU1 = 0.0, SinU2 = 0.0;
            Double SinSigma, SinLambda = 0.0, CosLambda = 0.0, CosSqAlpha, x, y;
            Double CosSigma, Lambda, temp, CosSigmaSM, SinAlpha, uSq, CosSq2SigmaSM;
            Double Sigma = 0.0;
            Double C, LambdaCalc, deltaSigma;
            int i;
            Double s = 0.0;
            Double Latitude1 = posicaoPacman.Latitude;
            Double Longitude1 = posicaoPacman.Longitude;
            Double Latitude2 = posicaoVeiculo.Latitude;
            Double Longitude2 = posicaoVeiculo.Longitude;

            if (Longitude1 == Longitude2 && Latitude1 == Latitude2)
                return 0;

            Longitude1 = DegToRad(Longitude1);
            Longitude2 = DegToRad(Longitude2);
            Latitude1 = DegToRad(Latitude1);
            Latitude2 = DegToRad(Latitude2);

            x = Longitude2 - Longitude1;

            // Reduced latitudes on the auxiliary sphere: tan U = (1 − F)·tan φ.
            U1 = Math.Atan((1.0 - F) * Math.Tan(Latitude1));
            U2 = Math.Atan((1.0 - F) * Math.Tan(Latitude2));
            LambdaCalc = x;
            i = 1;

            // Only the first point's sine and cosine get the 1e-15 offset; the second point's come
            // straight from SinCos.
            CosU1 = Math.Cos(U1) + 1e-15;
            SinU1 = Math.Sin(U1) + 1e-15;
            SinCos(U2, ref SinU2, ref CosU2);
            Lambda = LambdaCalc;


            do
            {
                // y keeps the previous λ so the loop test can measure how far this pass moved it,
                // while Lambda stays the fixed longitude difference x throughout.
                y = LambdaCalc;
                SinCos(y, ref SinLambda, ref CosLambda);
                SinSigma = Hypot(CosU2 * SinLambda, CosU1 * SinU2 - SinU1 * CosU2 * CosLambda);
                CosSigma = SinU1 * SinU2 + CosU1 * CosU2 * CosLambda;
                Sigma = Math.Atan2(SinSigma, CosSigma);
                SinAlpha = CosU1 * CosU2 * SinLambda / SinSigma;
                // temp is cos²α; when it falls below MinNumber the line runs along the equator,
                // and cos 2σm is set to 0 rather than dividing by almost zero.
                temp = (1 + SinAlpha) * (1 - SinAlpha);
                if (Math.Abs(temp) < MinNumber)
                    CosSq2SigmaSM = 0;
                else
                    CosSq2SigmaSM = CosSigma - 2.0 * SinU1 * SinU2 / temp;

                CosSqAlpha = temp;
                C = F / 16 * CosSqAlpha * (4.0 + F * (4.0 - 3 * CosSqAlpha));
                // Inside the loop uSq holds cos² 2σm; after the loop the same variable is reused
                // for u².
                uSq = CosSq2SigmaSM * CosSq2SigmaSM;
                LambdaCalc = Lambda + (1 - C) * F * SinAlpha * (Sigma + C * SinSigma * (CosSq2SigmaSM + C * CosSigma * (-1 + 2.0 * uSq)));
                i++;
            }

            while (((i < MaxI) && ((Math.Abs(LambdaCalc - y)) > epsilon)));

            // After the loop, C and Lambda are reused for Vincenty's A and B coefficients, built
            // from u² = ep_Sqr·cos²α; if the loop stopped at MaxI without converging, the last
            // pass's values are used and the caller gets no signal.
            uSq = ep_Sqr * temp;
            C = 1 + uSq / 16384 * (4096 + uSq * (-768 + uSq * (320 - 175 * uSq)));
            Lambda = uSq / 1024 * (256 + uSq * (-128 + uSq * (74 - 47 * uSq)));
            deltaSigma = Lambda * SinSigma * (CosSq2SigmaSM + Lambda / 4 * ((-1 + 2.0 * uSq) * CosSigma - Lambda / 6 * (-3.0 + 4 * SinSigma * SinSigma) * (-3.0 + 4 * uSq) * CosSq2SigmaSM));
            // Scaling by b, in meters, gives s = b·A·(σ − Δσ).
            s = b * C * (Sigma - deltaSigma);
            return s;
        }
        #endregion
        #region Outras Funcoes

        /// <summary>
        /// Returns NaN when either position is null. The cosine is clamped to [−1, 1] because
        /// rounding can push it just outside that range, where Math.Acos would give NaN. Example:
        /// two equator points 1° of longitude apart give acos(cos 1°) = 0.017453 rad, and times
        /// 6371000 m that is about 111195 m.
        /// </summary>
        public static Double LeiCosenos(Dominio.Operacao.ObjetoValor.Posicao ptr1, Dominio.Operacao.ObjetoValor.Posicao ptr2)
        {
            if (ptr1 == null || ptr2 == null)
                return Double.NaN;

            Double lat1r = DegToRad(ptr1.Latitude);
            Double lon1r = DegToRad(ptr1.Longitude);
            Double lat2r = DegToRad(ptr2.Latitude);
            Double lon2r = DegToRad(ptr2.Longitude);

            if (lat1r == lat2r && lon1r == lon2r)
                return 0;

            return Math.Acos(Math.Min(1.0, Math.Max(-1.0, Math.Sin(lat1r) * Math.Sin(lat2r) + Math.Cos(lat1r) * Math.Cos(lat2r) * Math.Cos(lon2r - lon1r)))) * 6371.0 * 1000.0;
        }

        /// <summary>
        /// Projects pontoComparacao onto segment ptr1→ptr2 with longitude and latitude used as
        /// plain x and y, so the foot point is nearest in degrees, with no scaling by latitude.
        /// param is the fraction along the segment: below 0 it clamps to ptr1, above 1 to ptr2, and
        /// a zero-length segment forces −1 so ptr1 is used. Example: ptr1 (lat 0, lon 0), ptr2 (0,
        /// 2), point (1, 1) give param = 2/4 = 0.5, foot (0, 1), distance about 111195 m.
        /// </summary>
        public static bool DistanciaRetaPonto(Dominio.Operacao.ObjetoValor.Posicao ptr1, Dominio.Operacao.ObjetoValor.Posicao ptr2, Dominio.Operacao.ObjetoValor.Posicao pontoComparacao, Double distMax)
        {
            Double a, b, param;
            Dominio.Operacao.ObjetoValor.Posicao ex_pnt = new Dominio.Operacao.ObjetoValor.Posicao();

            a = ptr2.Longitude - ptr1.Longitude;
            b = ptr2.Latitude - ptr1.Latitude;

            param = (pontoComparacao.Longitude - ptr1.Longitude) * a;
            param += (pontoComparacao.Latitude - ptr1.Latitude) * b;

            if (a * a + b * b > 0.0)
                param /= a * a + b * b;
            else
                param = -1.0;

            Double dist;

            if (param < 0.0)
                dist = DistanciaGPS.LeiCosenos(ptr1, pontoComparacao);
            else if (param > 1.0)
                dist = DistanciaGPS.LeiCosenos(ptr2, pontoComparacao);
            else
            {
                ex_pnt.Longitude = ptr1.Longitude + param * a;
                ex_pnt.Latitude = ptr1.Latitude + param * b;
                dist = DistanciaGPS.LeiCosenos(ex_pnt, pontoComparacao);
            }

            // The test is inclusive, so a distance exactly equal to distMax counts as within
            // range.
            return dist <= distMax;
        }

        /// <summary>
        /// Walks the polyline segment by segment, projects pontoComparacao onto each segment and
        /// keeps the segment whose foot point is nearest, then returns the index of that segment's
        /// end nearer the foot. An empty list throws at arrayPontos[0], and a single point returns
        /// 0 because the loop never runs.
        /// </summary>
        public static int EncontraPontoMaisProximo(List<Dominio.Operacao.ObjetoValor.Posicao> arrayPontos, Dominio.Operacao.ObjetoValor.Posicao pontoComparacao)
        {
            Double a, b, param;
            // The starting best distance is 2^31 = 2147483648 m, larger than any distance
            // LeiCosenos can return on a 6371 km sphere (at most about 20015087 m).
            Double separation_distance = Math.Pow(2, 32) / 2;
            Double p1_dist, p2_dist;
            int indice = 0;
            int indiceAtual = 0;


            Dominio.Operacao.ObjetoValor.Posicao ex_pnt = new Dominio.Operacao.ObjetoValor.Posicao();
            Dominio.Operacao.ObjetoValor.Posicao currentPoint = arrayPontos[0];

            for (int c = 1; c < arrayPontos.Count; c++)
            {
                Dominio.Operacao.ObjetoValor.Posicao pnt = arrayPontos[c];

                a = pnt.Longitude - currentPoint.Longitude;
                b = pnt.Latitude - currentPoint.Latitude;

                param = (pontoComparacao.Longitude - currentPoint.Longitude) * a +
                        (pontoComparacao.Latitude - currentPoint.Latitude) * b;

                if (a * a + b * b > 0.0)
                    param /= a * a + b * b;
                else
                    param = -1.0;

                if (param < 0.0)
                    ex_pnt = currentPoint;
                else if (param > 1.0)
                    ex_pnt = pnt;
                else
                    ex_pnt = new Dominio.Operacao.ObjetoValor.Posicao(currentPoint.Latitude + param * b, currentPoint.Longitude + param * a);

                p1_dist = DistanciaGPS.LeiCosenos(ex_pnt, currentPoint);
                p2_dist = DistanciaGPS.LeiCosenos(ex_pnt, pnt);

                Double tstdist = DistanciaGPS.LeiCosenos(ex_pnt, pontoComparacao);

                // The strict comparison keeps the earliest segment on ties. The recorded index is
                // c when the foot lies farther from currentPoint than from pnt; otherwise it is
                // indiceAtual, the index of currentPoint.
                if (tstdist < separation_distance)
                {
                    separation_distance = tstdist;
                    indice = (p1_dist > p2_dist) ? c : indiceAtual;
                }

                // Advances to pnt only when the projection lies closer to pnt than to
                // currentPoint; otherwise currentPoint and indiceAtual stay, and the next segment
                // starts from the same point.
                if (p1_dist > p2_dist)
                {
                    p1_dist = p2_dist;
                    currentPoint = pnt;
                    indiceAtual = c;
                }
            }

            return indice;
        }

        #endregion

        #endregion
    }
}
