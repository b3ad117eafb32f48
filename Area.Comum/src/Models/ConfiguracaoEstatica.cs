/*
 * Plain holder of four integer settings; nothing here checks their ranges or how they relate to
 * each other.
 */
namespace Area.Comum.Models
{
    public class ConfiguracaoEstatica
    {
        public int QuantidadeMinima { get; set; }

        public int QuantidadeMaxima { get; set; }

        public int IntevaloHorasPontosHistorico { get; set; }

        public int TentativasBuscaPontosHistorico { get; set; }
    }
}
