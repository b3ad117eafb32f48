/*
 * Pairs a group code with a table code and a description.
 */
namespace Contexto.DemandaTarefa.Entidades.TabelasVerticais
{
    public class TabelaVertical
    {
        public int CodigoGrupo { get; set; }
        public int CodigoTabela { get; set; }
        public string Descricao { get; set; }
    }
}
