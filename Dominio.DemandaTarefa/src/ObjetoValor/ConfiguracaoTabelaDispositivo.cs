/*
 * Pairs a table code with the codes of two of its fields.
 */
namespace Dominio.DemandaTarefa.ObjetoValor
{
    public class ConfiguracaoTabelaDispositivo
    {
        public int CodigoTabela { get; set; }
        public int CodigoCampoChave { get; set; }
        public int CodigoCampoRegistroGoogle { get; set; }
    }
}
