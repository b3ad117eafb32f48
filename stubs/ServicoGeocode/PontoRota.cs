// Part of the geocoding service stand-in: a point of a route (X longitude, Y latitude; distances in metres, none
// on the first point).
namespace ServicoGeocode
{
    public class PontoRota
    {
        public string Comando { get; set; }
        public string Descricao { get; set; }
        public double? Distancia { get; set; }
        public double? DistanciaTotal { get; set; }
        public double X { get; set; }
        public double Y { get; set; }
    }
}
