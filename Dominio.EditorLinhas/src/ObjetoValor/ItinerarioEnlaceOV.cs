/*
 * Holds one entry of LinhaEnlaceOV.EnlacesItinerarios: integer Latitude and Longitude, a sequence
 * and an optional rotograma code.
 */
namespace Dominio.EditorLinhas.ObjetoValor
{
    public class ItinerarioEnlaceOV
    {
        public int Codigo { get; set; }
        public int Latitude { get; set; }
        public int Longitude { get; set; }
        public int Sequencia { get; set; }
        public int? CodigoRotograma { get; set; }
    }
}
