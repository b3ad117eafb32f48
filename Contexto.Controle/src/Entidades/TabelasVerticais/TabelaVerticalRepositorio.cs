/*
 * One stored value: group, table and field codes place it, and the value sits in ValorInteiro or
 * ValorString.
 */
namespace Contexto.Controle.Entidades.TabelasVerticais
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
