using System;

namespace Contexto.Operacao.Entidades
{
    /// <summary>
    /// Classe que representa os pontos que caracterizam os desvios
    /// </summary>
    [Serializable()]
    public partial class EnlaceDesvioPonto : System.ICloneable
    {
        public int Codigo { get; set; }
        public int CodigoDesvio { get; set; }
        /// <summary>
        /// Latitude do desvio
        /// </summary>
        public Nullable<int> Latitude { get; set; }
        /// <summary>
        /// Longitude do desvio
        /// </summary>
        public Nullable<int> Longitude { get; set; }
        /// <summary>
        /// Distancia do desvio desde o ponto inicial
        /// </summary>
        public Nullable<int> Distancia { get; set; }
        /// <summary>
        /// Percentual da distanica do desvio em relação a linha
        /// </summary>
        public Nullable<float> DistanciaPercentual { get; set; }
        /// <summary>
        /// Sequencia exibida
        /// </summary>
        public Nullable<int> Sequencia { get; set; }
        /// <summary>
        /// Código do ponto no rotograma
        /// </summary>
        public Nullable<int> CodigoRotograma { get; set; }

        public virtual EnlaceDesvio Desvio { get; set; }
        /// <summary>
        /// Rotograma associado ao ponto do desvio
        /// </summary>
        public virtual Rotograma Rotograma { get; set; }

        public object Clone()
        {
            // MemberwiseClone makes a shallow copy. The clone shares the same Desvio and Rotograma
            // instances as the original, and it keeps the same Codigo. Reset Codigo and the
            // navigation properties before adding the clone as a new point.
            return MemberwiseClone();
        }
    }
}
