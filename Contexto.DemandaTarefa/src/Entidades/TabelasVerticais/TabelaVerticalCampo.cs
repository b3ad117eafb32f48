/*
 * Field of a vertical table, found through CodigoTabela. It has a Descricao and a required
 * one-character Apagado column.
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
