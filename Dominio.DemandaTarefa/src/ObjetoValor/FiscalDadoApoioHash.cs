/*
 * Pairs a fiscal code with a hash string.
 */
namespace Dominio.DemandaTarefa.ObjetoValor
{
    public class FiscalDadoApoioHash
    {
        public int CodigoFiscal { get; set; }
        public string Hash { get; set; }
    }
}
