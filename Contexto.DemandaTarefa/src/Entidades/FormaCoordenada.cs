/*
 * Holds one point of a Forma with Sequencia and Agrupamento integers; its latitude and longitude
 * are doubles, not the ints used by other entities here.
 */
namespace Contexto.DemandaTarefa.Entidades
{
    public class FormaCoordenada
    {
        public int Codigo { get; set; }

        public int? CodigoForma { get; set; }

        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public int Sequencia { get; set; }

        public virtual Forma Forma { get; set; }

        public int Agrupamento { get; set; } 
    }
}
