/*
 * Holds one value of field CodigoCampo of table CodigoTabela within group CodigoGrupo. The value
 * is kept in ValorString or in the nullable ValorInteiro, next to a required one-character Apagado
 * column.
 */
namespace Contexto.DemandaTarefa.Entidades.TabelasVerticais
{
    public class TabelaVerticalRepositorio
    {
        public int Codigo { get; set; }
        public int CodigoGrupo { get; set; }
        public string Apagado { get; set; }
        public int CodigoTabela { get; set; }
        public int CodigoCampo { get; set; }
        public string ValorString { get; set; }
        public int? ValorInteiro { get; set; }
    }
}
