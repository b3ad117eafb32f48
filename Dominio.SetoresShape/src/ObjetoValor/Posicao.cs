/*
 * Holds a latitude and longitude as decimal degrees.
 */
using InfraEstrutura;
using System;

namespace Dominio.SetoresShape.ObjetoValor
{
    [Serializable()]
    public class Posicao : IPosicao
    {
        private Double _latitude;
        private Double _longitude;

        public Posicao()
        {
        }

        public Posicao(Double pLat, Double pLong)
        {
            _latitude = pLat;
            _longitude = pLong;
        }

        /// <summary>
        /// Integer inputs are divided by one million, so 12345678 becomes 12.345678. The double
        /// constructor stores its values unchanged.
        /// </summary>
        public Posicao(Int32 pLat, Int32 pLong)
        {
            _latitude = pLat / 1000000.0;
            _longitude = pLong / 1000000.0;
        }

        public Double Latitude
        {
            get { return _latitude; }
            set { _latitude = value; }
        }

        public Double Longitude
        {
            get { return _longitude; }
            set { _longitude = value; }
        }
    }
}
