/*
 * One stored value of a vertical table, where the group, table and field codes select the cell,
 * which carries an optional integer and a string value.
 */
namespace Contexto.Terminais.Entidades.TabelasVerticais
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
