/*
 * Links a Forma to a group by their codes, with a string Apagado flag.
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
