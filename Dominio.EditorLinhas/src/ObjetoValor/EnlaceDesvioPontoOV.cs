/*
 * Holds one point of a desvio as plain data: its own and its desvio's codes, optional coordinates,
 * distance, integer percentage distance, sequence and rotograma code.
 */
namespace Dominio.EditorLinhas.ObjetoValor
{
    public class EnlaceDesvioPontoOV
    {
        public int Codigo { get; set; }
        public int CodigoDesvio { get; set; }
        public double? Latitude { get; set; }
        public double? Longitude { get; set; }
        public int? Distancia { get; set; }
        public int? DistanciaPercentual { get; set; }
        public int? Sequencia { get; set; }
        public int? CodigoRotograma { get; set; }
    }
}
