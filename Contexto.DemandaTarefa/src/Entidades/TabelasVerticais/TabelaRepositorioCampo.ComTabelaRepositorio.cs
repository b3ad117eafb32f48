/*
 * Holds one field value of a TabelaRepositorio in three nullable slots, string, int and float;
 * which one is filled is left to the callers.
 */
namespace Contexto.DemandaTarefa.Entidades.TabelasVerticais
{
    public class TabelaRepositorioCampo
    {
        public int Codigo { get; set; }

        public int CodigoTabelaRepositorio { get; set; }

        public string ValorString { get; set; }

        public int? ValorInteiro { get; set; }

        public float? ValorFloat { get; set; }

        public virtual TabelaRepositorio TabelaRepositorio { get; set; }
    }
}
