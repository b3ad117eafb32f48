/*
 * Pairs a platform with a distance and the distance remaining.
 */
namespace Dominio.Terminais.ObjetoValor
{
    public class PlataformaDistanciaTerminal
    {
        public string Plataforma { get; set; }
        public int Distancia { get; set; }
        public int DistanciaFaltante { get; set; }
    }
}
