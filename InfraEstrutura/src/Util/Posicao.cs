/*
 * Coordinate holders: Posicao keeps doubles and formats them with a period decimal separator,
 * while PosicaoFloat keeps floats and converts values given in units times 1,000,000 into degrees
 * at construction.
 */
using System;

namespace InfraEstrutura.Util
{
    public class Posicao : IPosicao
    {
        public Posicao(double p1, double p2)
        {
            Latitude = p1;
            Longitude = p2;
        }
        public Posicao()
        {

        }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public String LatitudeString
        {
            // Replaces a comma because culture-dependent ToString can produce one, e.g. "-23,55"
            // becomes "-23.55".
            get { return Latitude.ToString().Replace(',', '.'); }
        }
        public String LongitudeString
        {
            get { return Longitude.ToString().Replace(',', '.'); }
        }

    }

    public class PosicaoFloat : IPosicaoFloat
    {
        public PosicaoFloat(float p1, float p2)
        {
            // Any value beyond plus or minus 90 is taken as scaled, e.g. -23550000 becomes -23.55.
            Latitude = (p1 > 90 || p1 < -90) ? (p1 / 1000000) : (p1);
            Longitude = (p2 > 90 || p2 < -90) ? (p2 / 1000000) : (p2);
        }

        public float Latitude { get; set; }

        public float Longitude { get; set; }
    }
}
