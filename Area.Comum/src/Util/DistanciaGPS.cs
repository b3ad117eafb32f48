/*
 * Computes distances in meters between IPosicao points given in degrees. Vincenty iterates on the
 * WGS84 ellipsoid, while LeiCosenos uses the spherical law of cosines with a 6371 km radius.
 * DistanciaRetaPonto and EncontraPontoMaisProximo project a point onto segments by treating
 * latitude and longitude as flat coordinates. They clamp that projection to the segment ends and
 * then measure with LeiCosenos. The private PontoAux type holds the projected points.
 */
using InfraEstrutura;
using System;
using System.Collections.Generic;

namespace Area.Comum.Util
{
    public static class DistanciaGPS
    {
        #region Class Variables

        // Ellipsoid model constants (actual values here are for WGS84)
        private const double a = 6378137.0;
        /// <summary>
        /// Semi-minor axis in meters. Vincenty's final distance is scaled by it, which is why the
        /// result is in meters.
        /// </summary>
        private const double b = 6356752.3142;
        private const double e_Sqr = 0.006694379991013;
        /// <summary>
        /// Used only in the closing series of Vincenty, where it is multiplied by B.
        /// </summary>
        private const double ep_Sqr = .00673949674227;
        /// <summary>
        /// Used in each update of ʎ and in factorC.
        /// </summary>
        private const double F = .00335281066474;
        /// <summary>
        /// Vincenty stops once ʎ changes by at most this many radians between passes.
        /// </summary>
        private const double epsilon = 1e-12;
        /// <summary>
        /// Guards the division by B, which falls to zero when both points lie on the equator.
        /// </summary>
        private const double MinNumber = 1E-50;
        /// <summary>
        /// Caps the Vincenty loop. The counter starts at 1 and is checked after each increment, so
        /// at most 99 passes run.
        /// </summary>
        private const int MaxI = 100;

        #endregion

        //implementação do método de Vincenty
        private static void SinCos(double Theta, ref double Sin, ref double Cos)
        {
            Sin = Math.Sin(Theta);
            Cos = Math.Cos(Theta);
        }

        private static double DegToRad(double degrees) { return (degrees / 180) * Math.PI; }

        public static double Hypot(double a, double b)
        {
            return System.Math.Sqrt(System.Math.Pow(a, 2) + System.Math.Pow(b, 2));
        }

        public static double Vincenty(InfraEstrutura.IPosicao posicaoPacman, InfraEstrutura.IPosicao posicaoVeiculo)
        {
            /// <summary>
            /// Calcula a distância de dois pontos no planeta Terra.
            /// Calcula com uma precisão de 0,5 mm.
            /// Para distâncias de 1km, o erro nos cálculos é de aproximadamente 30cm.
            /// </summary>
            /// <param name="posicaoPacman">Posição A</param>
            /// <param name="posicaoVeiculo">Posição B</param>
            /// <returns>Distância em metros</returns>
            double f, r, u1, u2, L, ʎ, B, sinU1, cosU1,
                   sΘ, cΘ, sσ, cσ, Θ, C,
                   y, z, OmegaSq, Movimento, factorC, DistMetros;
            double sinU2 = 0;
            double lambdaAnterior = 0;
            double cosU2 = 0;
            double sinLambda = 0;
            double cosLambda = 0;

            double lat1 = posicaoPacman.Latitude;
            double lon1 = posicaoPacman.Longitude;
            double lat2 = posicaoVeiculo.Latitude;
            double lon2 = posicaoVeiculo.Longitude;

            // Identical points return early. Otherwise y would be 0 and the division that computes
            // sΘ would fail.
            if (lon1 == lon2 && lat1 == lat2)
                return 0;

            lon1 = DegToRad(lon1); lon2 = DegToRad(lon2);
            lat1 = DegToRad(lat1);
            lat2 = DegToRad(lat2);

            f = 1.0 / 298.257223563;
            r = 1.0 - f;

            L = lon2 - lon1;

            // Turns each latitude into a reduced latitude using r = 1 - f.
            u1 = Math.Atan(r * Math.Tan(lat1));
            u2 = Math.Atan(r * Math.Tan(lat2));

            ʎ = L;
            // From here on r is reused as the loop's iteration counter.
            r = 1;
            // The 1e-15 offsets keep cosU1 and sinU1 from being exactly zero, for example at a
            // pole or on the equator.
            cosU1 = Math.Cos(u1) + 1e-15;
            sinU1 = Math.Sin(u1) + 1e-15;

            SinCos(u2, ref sinU2, ref cosU2);

            do
            {
                lambdaAnterior = ʎ;
                SinCos(lambdaAnterior, ref sinLambda, ref cosLambda);
                y = Hypot(cosU2 * sinLambda, cosU1 * sinU2 - sinU1 * cosU2 * cosLambda);
                cσ = sinU1 * sinU2 + cosU1 * cosU2 * cosLambda;
                z = Math.Atan2(y, cσ);
                sΘ = cosU1 * cosU2 * sinLambda / y;
                // B equals 1 - sΘ².
                B = (1 + sΘ) * (1 - sΘ);
                if (Math.Abs(B) < MinNumber)
                    C = 0;
                else
                    C = cσ - 2 * sinU1 * sinU2 / B;
                // factorC is recomputed from B on each pass and feeds the next estimate of ʎ.
                factorC = B * 2.09550666546246773E-4 * (4 + F * (4 - 3 * B));
                sσ = C * C;
                ʎ = L + (1 - factorC) * F * sΘ * (
                        z + factorC * y * (
                            C + factorC * cσ * (
                                -1 + 2 * sσ)));
                r++;
                if (r >= MaxI || Math.Abs(ʎ - lambdaAnterior) <= epsilon)
                    break;
            } while (true);
            // After the loop, the final B, y, z, C, cσ and sσ from the last pass feed the distance
            // series.
            OmegaSq = ep_Sqr * B;
            Θ = 1 + OmegaSq / 16384 * (4096 + OmegaSq * (-768 + OmegaSq * (320 - 175 * OmegaSq)));
            cΘ = OmegaSq / 1024 * (256 + OmegaSq * (-128 + OmegaSq * (74 - 47 * OmegaSq)));
            Movimento = cΘ * y * (C + cΘ / 4 * ((-1 + 2 * sσ) * cσ - cΘ / 6 * (-3 + 4 * y * y) * (-3 + 4 * sσ) * C));
            DistMetros = b * Θ * (z - Movimento);

            return DistMetros;
        }


        public static double LeiCosenos(IPosicao ptr1, IPosicao ptr2)
        {
            // A null point gives NaN rather than an exception. Identical points give 0.
            if (ptr1 == null || ptr2 == null) return double.NaN;

            double lat1 = DegToRad(ptr1.Latitude);
            double lon1 = DegToRad(ptr1.Longitude);
            double lat2 = DegToRad(ptr2.Latitude);
            double lon2 = DegToRad(ptr2.Longitude);

            if (lat1 == lat2 && lon1 == lon2)
                return 0;

            // The cosine is clamped to [-1, 1] because rounding can push it just outside that
            // range, and Acos would then return NaN. For example, two equator points 1° of
            // longitude apart give acos(cos 1°) = 0.017453 rad, times 6,371,000 ≈ 111,195 m.
            return System.Math.Acos(Math.Max(-1.0, Math.Min(1.0, System.Math.Sin(lat1) * Math.Sin(lat2) + Math.Cos(lat1) * Math.Cos(lat2) * Math.Cos(lon2 - lon1)))) * 6371 * 1000;
        }


        /// <summary>
        /// Returns whether pontoComparacao lies within distMax meters of the segment from ptr1 to
        /// ptr2. auxT is the projection of the point onto the segment in degree space. For ptr1
        /// (0,0), ptr2 (0,2) and a point at (1,1) as latitude and longitude, auxT = 2 / 4 = 0.5, so
        /// the foot is at (0,1) and the distance is about 111 km.
        /// </summary>
        public static bool DistanciaRetaPonto(IPosicao ptr1, IPosicao ptr2, IPosicao pontoComparacao, double distMax)
        {
            double LongDelta, LatDelta, auxT;
            IPosicao ptrAux = new PontoAux();
            LongDelta = ptr2.Longitude - ptr1.Longitude;
            LatDelta = ptr2.Latitude - ptr1.Latitude;

            auxT = (pontoComparacao.Longitude - ptr1.Longitude) * LongDelta;
            auxT += (pontoComparacao.Latitude - ptr1.Latitude) * LatDelta;


            // A zero-length segment forces auxT to -1, so the distance is measured to ptr1.
            if ((LongDelta * LongDelta + LatDelta * LatDelta) > 0) auxT /= LongDelta * LongDelta + LatDelta * LatDelta;
            else auxT = -1d;

            double d3;
            if (auxT < 0)
            {
                d3 = DistanciaGPS.LeiCosenos(ptr1, pontoComparacao);
            }
            else
            {
                if (auxT > 1)
                {
                    d3 = DistanciaGPS.LeiCosenos(ptr2, pontoComparacao);
                }
                else
                {
                    // Interpolates in raw degrees before the spherical distance is taken.
                    ptrAux.Longitude = ptr1.Longitude + auxT * LongDelta;
                    ptrAux.Latitude = ptr1.Latitude + auxT * LatDelta;
                    d3 = DistanciaGPS.LeiCosenos(ptrAux, pontoComparacao);
                }
            }
            return d3 <= distMax;
        }

        /// <summary>
        /// Retorna o index do ponto mais próximo
        /// </summary>
        /// <param name="arrayPontos">Array dos pontos que formam as rotas</param>
        /// <param name="pontoComparacao">Ponto, do objeto correspondente, a ser comparado</param>
        /// <returns>Index do ponto reta, ponto da rota, mais próximo do ponto de comparação </returns>
        public static int EncontraPontoMaisProximo(List<IPosicao> arrayPontos, IPosicao pontoComparacao)
        {
            double lonDelta, latDelta, auxT;
            // define o ptDMin pro maior ponto do mundo
            double ptDMin = System.Math.Pow(2, 32) / 2;
            int ptInd = 0;
            IPosicao aux = new PontoAux();
            IPosicao ptrAnt = arrayPontos[0];

            for (int i = 1; i < arrayPontos.Count; i++)
            {
                IPosicao ptrCur = arrayPontos[i];
                lonDelta = ptrCur.Longitude - ptrAnt.Longitude;
                latDelta = ptrCur.Latitude - ptrAnt.Latitude;

                auxT = (pontoComparacao.Longitude - ptrAnt.Longitude) * lonDelta + (pontoComparacao.Latitude - ptrAnt.Latitude) * latDelta;

                if ((lonDelta * lonDelta + latDelta * latDelta) > 0) auxT /= lonDelta * lonDelta + latDelta * latDelta;
                else auxT = -1d;

                // If auxT < 0, the foot is the anchor, so d1 is 0 and the anchor never moves. If
                // auxT > 1, the foot is the current vertex, so d2 is 0 and the anchor moves
                // whenever d1 > 0.
                if (auxT < 0) aux = ptrAnt;
                else if (auxT > 1) aux = ptrCur;
                else aux = new PontoAux(ptrAnt.Latitude + auxT * latDelta, ptrAnt.Longitude + auxT * lonDelta);

                double d1 = DistanciaGPS.LeiCosenos(aux, ptrAnt);//d1 é a distância do ponto origem 
                double d2 = DistanciaGPS.LeiCosenos(aux, ptrCur);//d2 é a distância do ponto destino 
                double d3 = DistanciaGPS.LeiCosenos(aux, pontoComparacao);
                if (d3 < ptDMin)
                    ptDMin = d3;

                if (d1 > d2)
                {
                    d1 = d2;
                    ptrAnt = ptrCur;
                    ptInd = i;
                }
            }

            return ptInd;
        }

        /// <summary>
        /// Mutable IPosicao holder for projected feet. The two-argument constructor takes latitude
        /// first, then longitude.
        /// </summary>
        private class PontoAux : IPosicao
        {
            private double latitude = 0;
            private double longitude = 0;
            public PontoAux() { }

            public PontoAux(double p1, double p2)
            {
                this.latitude = p1;
                this.longitude = p2;
            }

            public double Latitude { get { return this.latitude; } set { this.latitude = value; } }

            public double Longitude { get { return this.longitude; } set { this.longitude = value; } }
        }
    }
}
