/*
 * Circle shape with a code, a centre held as a coordinate array and an integer radius.
 */
namespace Dominio.Operacao.ObjetoValor
{
    public class FormaCircular
    {
        public FormaCircular() { }

        public FormaCircular(int codigoForma, double[] centro, int raio)
        {
            this.CodigoForma = codigoForma;
            this.Centro = centro;
            this.Raio = raio;
        }

        public int CodigoForma { get; set; }
        public double[] Centro { get; set; }
        public int Raio { get; set; }
        /// <summary>
        /// Scales Centro[0] by one million and truncates, so 1.2345678 gives 1234567; a null centre
        /// gives 0.
        /// </summary>
        public int Latitude { get { return Centro != null ? (int)(Centro[0] * 1000000) : 0; } }
        public int Longitude { get { return Centro != null ? (int)(Centro[1] * 1000000) : 0; } }
    }
}
