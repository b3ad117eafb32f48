/*
 * Describes one field of the vertical table given by CodigoTabela, with a string Apagado flag.
 */
namespace Contexto.DemandaTarefa.Entidades.TabelasVerticais
{
    public class TabelaVerticalCampo
    {
        public int Codigo { get; set; }
        public int CodigoTabela { get; set; }
        public string Apagado { get; set; }
        public string Descricao { get; set; }
    }
}
