/*
 * Read model over VIEW_TABELAS_VERTICAIS, keyed by CodigoGrupo, giving each group's CodigoTabela
 * and Descricao.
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
