/*
 * A serializable, mutable latitude and longitude pair in double precision, with an empty
 * constructor and a scaling constructor for integer coordinates.
 */
using System;

namespace Dominio.EditorLinhas.ObjetoValor
{
    [Serializable]
    public class Posicao
    {
        private double _latitude;
        private double _longitude;

        public Posicao(){}

        public Posicao(double pLat, double pLong)
        {
            _latitude = pLat;
            _longitude = pLong;
        }

        /// <summary>
        /// Integer arguments are divided by one million, so (12345678, -4567890) gives 12.345678
        /// and -4.56789. Integer literals pick this overload rather than the double one.
        /// </summary>
        public Posicao(int pLat, int pLong)
        {
            _latitude = pLat / 1e6;
            _longitude = pLong / 1e6;
        }

        public double Latitude
        {
            get { return _latitude; }
            set { _latitude = value; }
        }

        public double Longitude
        {
            get { return _longitude; }
            set { _longitude = value; }
        }
    }
}
