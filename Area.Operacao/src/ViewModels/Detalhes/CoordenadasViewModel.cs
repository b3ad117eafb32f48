/*
 * Holds a latitude and longitude pair as double values.
 */
using System.Web;

namespace Area.Operacao.ViewModels.Detalhes
{
    public class CoordenadasViewModel
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }
}
