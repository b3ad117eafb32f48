/*
 * Plain data record that links an operation code, a sector code and an agenda code.
 */
namespace Contexto.EditorRotas.Entidades
{
    public class OperacaoSetor
    {
        public int Codigo { get; set; }
        public int CodigoOperacao { get; set; }
        public int CodigoSetor { get; set; }
        public int CodigoAgenda { get; set; }
    }
}
