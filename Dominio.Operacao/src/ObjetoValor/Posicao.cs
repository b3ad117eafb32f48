/*
 * Serializable latitude/longitude pair that can be set directly, through its properties, or from
 * scaled integers.
 */
using System;

namespace Dominio.Operacao.ObjetoValor
{
    [Serializable]
    public class Posicao
    {
        private double _latitude;
        private double _longitude;

        public Posicao()
        { }

        public Posicao(double pLat, double pLong)
        {
            _latitude = pLat;
            _longitude = pLong;
        }

        /// <summary>
        /// The integers are read as millionths of a degree, so 12345678 becomes 12.345678. Dividing
        /// by 1000000.0 keeps the fraction, which integer division would drop.
        /// </summary>
        public Posicao(int pLat, int pLong)
        {
            _latitude = (pLat / 1000000.0);
            _longitude = (pLong / 1000000.0);            
        }

        public double Latitude { get => _latitude; set => _latitude = value; }
        public double Longitude { get => _longitude; set => _longitude = value; }
    }
}
