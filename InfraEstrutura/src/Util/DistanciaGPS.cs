using System;
using System.Collections.Generic;

namespace InfraEstrutura.Util {
    /// <summary>
    /// Distances between GPS positions given in degrees, returned in metres unless stated
    /// otherwise.
    /// </summary>
    public static class DistanciaGPS {
        private const double a = 6378137;
        private const double b = 6356752.3142;
        private const double e_Sqr = 0.006694379991013;
        private const double ep_Sqr = 0.00673949674227;
        private const double F = 0.00335281066474;
        /// <summary>
        /// Threshold, in radians, for when lambda counts as converged.
        /// </summary>
        private const double epsilon = 1e-12;
        /// <summary>
        /// Below this, cosSqAlpha is treated as zero so it is never used as a divisor.
        /// </summary>
        private const double MinNumber = 1e-50;
        /// <summary>
        /// Caps the loop in Vincenty when lambda does not converge.
        /// </summary>
        private const int MaxI = 100;



        /// <summary>
        /// Holds a projected point that is not one of the caller's positions.
        /// </summary>
        private class PontoAux : IPosicao {
            private double latitude = 0.0;
            private double longitude = 0.0;

            public PontoAux() {
            }

            public PontoAux(double latitude, double longitude) {
                this.latitude = latitude;
                this.longitude = longitude;
            }

            public double Latitude {
                get { return latitude; }
                set { latitude = value; }
            }

            public double Longitude {
                get { return longitude; }
                set { longitude = value; }
            }
        }

        private static void SinCos(double Theta, ref double Sin, ref double Cos) {
            Sin = Math.Sin(Theta);
            Cos = Math.Cos(Theta);
        }

        /// <summary>
        /// Converts degrees to radians, so 180 becomes π.
        /// </summary>
        private static double DegToRad(double degrees) {
            return (degrees / 180.0 * Math.PI);
        }




        // http://www.onlinevsolver.com/cpp/cpp-simulation/distance-calculation-between-two-gps-co-ordinates.php
        public static double Hypot(double a, double b) {
            // Example: (3, 4) gives 5.
            return Math.Sqrt(Math.Pow(a, 2) + Math.Pow(b, 2));
        }

        // http://www.codeproject.com/Articles/78144/Latitude-Longitude-distance-calculator
        public static double Vincenty(IPosicao posicaoPacman,IPosicao posicaoVeiculo) {
            double L;                   // longitude difference
            double U1;                  // reduced latitude of point 1
            double U2;                  // reduced latitude of point 2
            double sinU1;               // sine of U1
            double cosU1;               // cosine of U1
            double sinU2 = 0;           // sine of U2
            double cosU2 = 0;           // cosine of U2
            double sinLambda = 0;       // sine of lambda
            double cosLambda = 0;       // cosine of lambda
            double lambda;              // lambda on the auxiliary sphere
            double llambda;             // lambda of the previous iteration
            double sinSigma;            // sine of Sigma
            double cosSigma;            // cosine of Sigma
            double Sigma;               // angular distance on the auxiliary sphere
            double sinAlpha;            // sine of alpha
            double cosSqAlpha;          // cosine squared of alpha
            double cos2SigmaM;          // cosine of twice the midpoint sigma
            double raizCos2SigmaM;      // square of cos2SigmaM
            double C;                   // Intermediate
            bool done;                  // Completion flag
            double u_sq;                // Intermediate for A, B
            double A;                   // Intermediate
            double B;                   // Intermediate
            double deltaSigma;          // Intermediate
            int i;                      // Number of iterations
            double result;              // Final result
            double lat1 = posicaoPacman.Latitude;  // Latitude of point 1 (degrees)
            double lon1 = posicaoPacman.Longitude; // Longitude of point 1 (degrees)
            double lat2 = posicaoVeiculo.Latitude;  // Latitude of point 2 (degrees)
            double lon2 = posicaoVeiculo.Longitude; // Longitude of point 2 (degrees)

            // Identical points return 0 early. Otherwise sinSigma would be 0, and the sinAlpha
            // division would give NaN.
            if ((lon1 == lon2) && (lat1 == lat2)) {
                return 0;
            } else {
                lon1 = DegToRad(lon1);
                lon2 = DegToRad(lon2);
                lat1 = DegToRad(lat1);
                lat2 = DegToRad(lat2);

                L = lon2 - lon1;
                
                U1 = Math.Atan((1 - F) * Math.Tan(lat1));
                U2 = Math.Atan((1 - F) * Math.Tan(lat2));

                lambda = L;
                i = 1;

                cosU1 = Math.Cos(U1) + 1e-15;
                sinU1 = Math.Sin(U1) + 1e-15;
                SinCos(U2, ref sinU2, ref cosU2);
                
                do {
                    llambda = lambda;
                    SinCos(llambda, ref sinLambda, ref cosLambda);
                    sinSigma = Hypot(cosU2 * sinLambda, cosU1 * sinU2 - sinU1 * cosU2 * cosLambda);
                    cosSigma = sinU1 * sinU2 + cosU1 * cosU2 * cosLambda;
                    Sigma = Math.Atan2(sinSigma, cosSigma);
                    sinAlpha = cosU1 * cosU2 * sinLambda / sinSigma;
                    cosSqAlpha = (1 + sinAlpha) * (1 - sinAlpha);
                    // cosSqAlpha near zero happens for a geodesic along the equator. cos2SigmaM is
                    // set to 0 there instead of dividing.
                    if (Math.Abs(cosSqAlpha) < MinNumber) {
                        cos2SigmaM = 0;
                    } else {
                        cos2SigmaM = cosSigma - 2 * sinU1 * sinU2 / cosSqAlpha;
                    }
                    C = F / 16 * cosSqAlpha * (4 + F * (4 - 3 * cosSqAlpha));
                    raizCos2SigmaM = cos2SigmaM * cos2SigmaM;
                    lambda = L + (1 - C) * F * sinAlpha * (Sigma + C * sinSigma * (cos2SigmaM + C * cosSigma * (-1 + 2 * raizCos2SigmaM)));
                    i = i + 1;
                    // Stops when lambda moves by no more than epsilon or the cap is reached. The
                    // last lambda is used either way.
                    done = (i < MaxI) && (Math.Abs(lambda - llambda) > epsilon);
                } while (done);

                u_sq = ep_Sqr * cosSqAlpha;
                A = 1 + u_sq / 16384 * (4096 + u_sq * (-768 + u_sq * (320 - 175 * u_sq)));
                B = u_sq / 1024 * (256 + u_sq * (-128 + u_sq * (74 - 47 * u_sq)));
                deltaSigma = B * sinSigma * (cos2SigmaM + B / 4 * ((-1 + 2 * raizCos2SigmaM) * cosSigma - B / 6 * (-3 + 4 * sinSigma * sinSigma) * (-3 + 4 * raizCos2SigmaM) * cos2SigmaM));
                
                // Result is in the units of b.
                result = b * A * (Sigma - deltaSigma);
                return result;
            }
        }




        /// <summary>
        /// Calcula a distancia entre 2 pontos geograficos
        /// </summary>
        public static double LeiCosenos(IPosicao ptr1,
            IPosicao ptr2) {
            // A null point gives NaN instead of throwing.
            if (ptr1 == null || ptr2 == null) {
                return double.NaN;
            } else {
                double lat1 = DegToRad(ptr1.Latitude);
                double lng1 = DegToRad(ptr1.Longitude);
                double lat2 = DegToRad(ptr2.Latitude);
                double lng2 = DegToRad(ptr2.Longitude);

                // Identical points return 0 directly. Rounding can push the Acos argument just
                // above 1, which would give NaN.
                if (lat1 == lat2 && lng1 == lng2) return 0;
                // The central angle in radians is scaled by 6371*1000, so the result is in metres.
                return Math.Acos(Math.Max(-1.0, Math.Min(1.0, Math.Sin(lat1)*Math.Sin(lat2) +
                                 Math.Cos(lat1)*Math.Cos(lat2)*Math.Cos(lng2 - lng1))))*6371*1000;
            }
        }

        /// <summary>
        /// Calcula a distancia entre 2 pontos geograficos
        /// </summary>
        /// <param name="lat">Latitude do Ponto 1</param>
        /// <param name="lng">Longitdude do Ponto 1</param>
        /// <param name="lat2">Latitude do Ponto 2</param>
        /// <param name="lng2">Longitude do Ponto 2</param>
        /// <returns>Distancia entre os 2 Pontos em Metros</returns>
        public static double LeiCosenos(double lat, double lng, double lat2, double lng2) {
            // This overload takes degrees times 1,000,000, so -23.550520° is passed as -23550520.
            lat = DegToRad(lat/1000000);
            lng = DegToRad(lng/1000000);
            lat2 = DegToRad(lat2/1000000);
            lng2 = DegToRad(lng2/1000000);

            if (lat == lat2 && lng == lng2) return 0;
            return Math.Acos(Math.Max(-1.0, Math.Min(1.0, Math.Sin(lat)*Math.Sin(lat2) +
                             Math.Cos(lat)*Math.Cos(lat2)*Math.Cos(lng2 - lng))))*6371*1000;
        }


        /// <summary>
        /// Caclula a distancia de uma reta ate um ponto;
        /// </summary>
        /// <param name="ptr1">Ponto 1 Que Define a reta </param>
        /// <param name="ptr2">Ponto 2 Que Define a reta</param>
        /// <param name="pontoComparacao">O Ponto p/ Comparação</param>
        /// <param name="distMax">Distancia Maxima para que o ponto 3 seja valido</param>
        /// <returns>Retorna true se o ponto esta dentro da reta </returns>
        public static bool DistanciaRetaPonto(IPosicao ptr1,
            IPosicao ptr2,
            IPosicao pontoComparacao, double distMax) {

            double px, py, u;
            IPosicao ptr = new PontoAux();
            // Projects the point onto segment ptr1–ptr2 in plain degree space. The distance is
            // then measured on the sphere. Example: ptr1 (0,0), ptr2 (0,2) as lat/long, and point
            // (1,1) give u = 0.5, with the foot at (0,1).
            px = ptr2.Longitude - ptr1.Longitude;
            py = ptr2.Latitude - ptr1.Latitude;
            
            u = (pontoComparacao.Longitude - ptr1.Longitude) * px;
            u += (pontoComparacao.Latitude - ptr1.Latitude) * py;
            
            // When both segment ends coincide, u = -1 makes ptr1 the reference point.
            if (px*px+py*py > 0) u /= (px*px+py*py);
            else u = -1;

            double dist;

            // u outside [0,1] means the nearest point of the segment is one of its ends.
            if (u < 0) {
                dist = LeiCosenos(ptr1, pontoComparacao);
            } else if (u > 1) {
                dist = LeiCosenos(ptr2, pontoComparacao);
            } else {
                ptr.Longitude = ptr1.Longitude + u*px;
                ptr.Latitude = ptr1.Latitude + u*py;

                dist = LeiCosenos(ptr, pontoComparacao);
            }

            return dist <= distMax;

        }

        /// <summary>
        /// Encontra o ponto mais proximo de uma reta passada em um array de pontos
        /// </summary>
        /// <param name="arrayPontos">Array de pontos que definem uma sequencia de retas</param>
        /// <param name="pontoComparacao">Ponto p/ comparação</param>
        /// <returns>retorn o indice do ponto mais proximo da reta</returns>
        public static int EncontraPontoMaisProximo(List<IPosicao> arrayPontos, IPosicao pontoComparacao) {
            // arrayPontos must hold at least one point, or reading index 0 throws. A single point
            // returns 0.
            double px, py, u;
            double distmin = (Math.Pow(2, 32)/2);
            double d1, d2;
            int ind = 0;

            IPosicao ptr = new PontoAux();
            
            IPosicao ptr1 = arrayPontos[0];

            for (int i = 1; i < arrayPontos.Count; i++) {
                var ptr2 = arrayPontos[i];
                px = ptr2.Longitude - ptr1.Longitude;
                py = ptr2.Latitude - ptr1.Latitude;

                u = (pontoComparacao.Longitude - ptr1.Longitude) * px;
                u += (pontoComparacao.Latitude - ptr1.Latitude) * py;

                if (px * px + py * py > 0) u /= (px * px + py * py);
                else u = -1;



                // u < 0 keeps ptr1 itself, which makes d1 zero, so the anchor does not move.
                if (u < 0) ptr = ptr1;
                else if (u > 1) ptr = ptr2;
                else ptr = new PontoAux(ptr1.Latitude + u*py, ptr1.Longitude + u*px);


                d1 = LeiCosenos(ptr, ptr1);
                d2 = LeiCosenos(ptr, ptr2);

                var dist = LeiCosenos(ptr, pontoComparacao);
                if (dist < distmin) distmin = dist;

                // The anchor ptr1 and ind move to point i only when the projection lies nearer to
                // point i than to the anchor. Otherwise the anchor is paired with the next point.
                if (d1 > d2) {
                    d1 = d2;
                    ptr1 = ptr2;
                    ind = i;
                }
            }

            return ind;

       }
    }
}
