/*
 * Holds a latitude and longitude as doubles, given either directly or as integers scaled by
 * 1,000,000.
 */
namespace Dominio.Setores.ObjetoValor
{
    public class Posicao
    {
        private double _latitude;
        private double _longitude;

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

        public Posicao(double pLat, double pLong)
        {
            _latitude = pLat;
            _longitude = pLong;
        }

        /// <summary>
        /// This overload is picked for int arguments, so Posicao(12, 34) yields 0.000012 and
        /// 0.000034, not 12 and 34. In the same way, 12345678 becomes 12.345678.
        /// </summary>
        public Posicao(int pLat, int pLong)
        {
            _latitude = (double)pLat / 1000000;
            _longitude = (double)pLong / 1000000;
        }
    }
}
