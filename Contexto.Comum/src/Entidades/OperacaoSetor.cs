/*
 * Plain link row tying an operação to a setor under an agenda code.
 */
namespace Contexto.Comum.Entidades
{
    public class OperacaoSetor
    {
        public int Codigo { get; set; }
        public int CodigoOperacao { get; set; }
        public int CodigoSetor { get; set; }
        public int CodigoAgenda { get; set; }
    }
}
