/*
 * Holds a segment's distance and duration as plain doubles; the type itself sets no units.
 */
using System.Web;

namespace Area.VeiculosGenerico.ViewModel
{
    public class Trecho
    {
        public double Distancia { get; set; }

        public double Duracao { get; set; }
    }
}
