/*
 * Carries the distance and duration values of a single stretch.
 */
namespace Area.Operacao.Models
{
    public class Trecho
    {
        public double Distancia { get; set; }
        public double Duracao { get; set; }
    }
}
