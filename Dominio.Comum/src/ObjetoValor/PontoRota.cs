/*
 * Plain data holder for one route point: its command, description, optional partial and total
 * distances, and X/Y coordinates.
 */
namespace Dominio.Comum.ObjetoValor
{
    public class PontoRota
    {
        public string Comando { get; set; }
        public string Descricao { get; set; }
        /// <summary>
        /// These are nullable so a missing distance stays distinct from zero.
        /// </summary>
        public double? Distancia { get; set; }
        public double? DistanciaTotal { get; set; }
        public double X { get; set; }
        public double Y { get; set; }
    }
}
