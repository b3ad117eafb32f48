/*
 * Holds a latitude and longitude, set directly as doubles or from integers scaled down by a
 * million.
 */
namespace Dominio.DemandaTarefa.ObjetoValor
{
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
        /// The cast to double comes before the division, so the fraction is kept: 12345678 becomes
        /// 12.345678.
        /// </summary>
        public Posicao(int pLat, int pLong)
        {
            _latitude = (double)pLat / 1000000.0;  
            _longitude = (double)pLong / 1000000.0;

        }

        public double Latitude { get { return _latitude; } set { _latitude = value; } }
        public double Longitude { get { return _longitude; } set { _longitude = value; } }
    }
}
