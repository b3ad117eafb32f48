/*
 * Integer coordinate together with its place in a shape's sequence.
 */
namespace Dominio.Operacao.ObjetoValor
{
    public class HistoricoExecucaoFCVFormaCoordernadaQuery
    {
        public int Latitude { get; set; }
        public int Longitude { get; set; }
        public int Sequencia { get; set; }
    }
}
