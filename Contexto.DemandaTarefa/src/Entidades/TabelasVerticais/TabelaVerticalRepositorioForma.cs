/*
 * Links a CodigoForma to a CodigoGrupo in TAB_VERT_REP_FORMAS, with a required one-character
 * Apagado column.
 */
namespace Contexto.DemandaTarefa.Entidades.TabelasVerticais
{
    public class TabelaVerticalRepositorioForma
    {
        public int Codigo { get; set; }
        public int CodigoForma { get; set; }
        public int CodigoGrupo { get; set; }
        public string Apagado { get; set; }
    }
}
