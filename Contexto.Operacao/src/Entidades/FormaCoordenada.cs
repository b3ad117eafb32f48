using System;

namespace Contexto.Operacao.Entidades
{
    [Serializable]
    public partial class FormaCoordenada
    {
        public int Codigo { get; set; }
        public int? CodigoForma { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        /// <summary>
        /// CodigoForma is nullable, unlike the required Latitude, Longitude and Sequencia.
        /// </summary>
        public int Sequencia { get; set; }

        public virtual Forma Forma { get; set; }
    }
}
