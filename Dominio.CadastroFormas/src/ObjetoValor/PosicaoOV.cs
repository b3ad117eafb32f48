/*
 * Serializable latitude/longitude pair in degrees. The int constructor takes millionths of a
 * degree and divides by 10^6, so -23550000 becomes -23.55; the double constructor stores values as
 * given, and the empty one leaves both at 0.
 */
using System;
using InfraEstrutura;

namespace Dominio.CadastroFormas.ObjetoValor
{
    [Serializable]
    public class PosicaoOV : IPosicao
    {
        public PosicaoOV()
        {

        }

        public PosicaoOV(double pLat, double pLong)
        {
            _latitude = pLat;
            _longitude = pLong;
        }

        public PosicaoOV(int pLat, int pLong)
        {
            _latitude = pLat / Math.Pow(10, 6);
            _longitude = pLong / Math.Pow(10, 6);
        }

        private double _latitude;
        public double Latitude
        {
            get { return _latitude; }
            set { _latitude = value; }
        }

        private double _longitude;
        public double Longitude
        {
            get { return _longitude; }
            set { _longitude = value; }
        }
    }
}
