/*
 * Value row under a TabelaRepositorio, found through CodigoTabelaRepositorio. All three value
 * columns are nullable: a float, an integer, or a string of up to 250 characters.
 */
namespace Contexto.DemandaTarefa.Entidades.TabelasVerticais
{
    public class TabelaRepositorioCampo
    {
        public int Codigo { get; set; }
        public int CodigoTabelaRepositorio { get; set; }
        public float? ValorFloat { get; set; }
        public int? ValorInteiro { get; set; }
        public string ValorString { get; set; }
    }
}
