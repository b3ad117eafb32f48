using Contexto.Operacao.Entidades;

namespace Area.Operacao.Models
{
    /// <summary>
    /// Read-only view over a stored coordinate. Latitude and longitude are stored as integers
    /// scaled by 1,000,000, so -23550520 reads as -23.55052.
    /// </summary>
    public class CoordenadaModel
    {
        private FormaCoordenada _coordenada;
        public CoordenadaModel(FormaCoordenada coordenada)
        {
            _coordenada = coordenada;
        }

        /// <summary>
        /// Latitude do ponto
        /// </summary>
        public double Latitude
        {
            //Converte o inteiro vindo do banco para Double
            get { return (double)_coordenada.Latitude / 1000000d; }
        }

        /// <summary>
        /// Longitude do ponto
        /// </summary>
        public double Longitude
        {
            //Converte o inteiro vindo do banco para Double
            get { return (double)_coordenada.Longitude / 1000000d; }
        }

        /// <summary>
        /// Sequencia do ponto 
        /// </summary>
        public int Sequencia
        {
            get { return _coordenada.Sequencia; }
        }
    }
}
