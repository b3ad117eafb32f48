/*
 * Join row that pairs an operation code with a macro sector code.
 */
namespace Contexto.Setores.Entidades
{
    public class OperacaoMacrosetores
    {
        public int Codigo { get; set; }

        public int CodigoOperacao { get; set; }

        public int CodigoMacrosetor { get; set; }
    }
}
