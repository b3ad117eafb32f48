/*
 * Stores one value for a group, table and field triple, in either an optional int or a string
 * slot, with a string Apagado flag.
 */
namespace Contexto.DemandaTarefa.Entidades.TabelasVerticais
{
    public class TabelaVerticalRepositorio
    {
        public int Codigo { get; set; }
        public int CodigoGrupo { get; set; }
        public int CodigoTabela { get; set; }
        public int CodigoCampo { get; set; }
        public int? ValorInteiro { get; set; }
        public string ValorString { get; set; }
        public string Apagado { get; set; }
    }
}
