/*
 * Plain data holder that pairs an untyped Cor value with CodigoSetor and CodigoViagem, with no
 * behaviour of its own.
 */
namespace Contexto.Setores.Objetos
{
    public class CorViagem
    {
        public object Cor { get; set; }
        public int CodigoSetor { get; set; }
        public int CodigoViagem { get; set; }
    }
}
