/*
 * Pairs a status code with a text identifier and has no behaviour of its own.
 */
namespace Dominio.Setores.ObjetoValor
{
    public class FlagTecnologiaValorValido
    {
        public int CodigoStatus { get; set; }
        public string Identificador { get; set; }
    }
}
