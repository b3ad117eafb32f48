using System;

namespace Contexto.Operacao.Entidades
{
    [Serializable]
    public partial class LinhaEnlaceItinerario
    {
        public int Codigo { get; set; }
        public int CodigoEnlace { get; set; }
        /// <summary>
        /// Coordinates are nullable ints, not doubles as in FormaCoordenada; convert explicitly
        /// when mixing the two.
        /// </summary>
        public int? Latitude { get; set; }
        public int? Longitude { get; set; }
        public int? Distancia { get; set; }
        public float? DistanciaPercentual { get; set; }
        public int? Sequencia { get; set; }
        public int? CodigoRotograma { get; set; }

        public virtual LinhaEnlace LinhaEnlace { get; set; }
        public virtual Rotograma Rotograma { get; set; }
    }
}
