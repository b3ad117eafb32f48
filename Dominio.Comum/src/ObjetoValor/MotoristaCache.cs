/*
 * Cached driver entry. CodigoOperacao is nullable, so a driver may have no operation code while
 * still having a company code.
 */
namespace Dominio.Comum.ObjetoValor
{
    public class MotoristaCache
    {
        public string ChaveDisplay { get; set; }
        public string Matricula { get; set; }
        public string Nome { get; set; }
        public bool MotoristaOnline { get; set; }
        public int? CodigoOperacao { get; set; }
        public int CodigoEmpresa { get; set; }
    }
}
