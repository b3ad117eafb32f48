/*
 * Holds a distance and a duration as doubles; HistoricoModel carries one in its Trecho property.
 */
using System.Web;

namespace Area.SetoresShape.Models
{
    public class Trecho
    {
        public double Distancia { get; set; }
        public double Duracao { get; set; }
    }
}
