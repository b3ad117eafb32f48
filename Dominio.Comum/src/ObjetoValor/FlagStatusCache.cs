/*
 * Cached pair of an operation status sector code and its status identifier.
 */
namespace Dominio.Comum.ObjetoValor
{
    public class FlagStatusCache
    {
        public int CodigoOperacaoStatusSetor { get; set; }
        public string IdentificadorStatus { get; set; }
    }
}
