/*
 * Links a technology code to an optional operation, with a virtual navigation to it.
 */
namespace Contexto.SetoresShape.Entidades
{
    public class OperacaoTecnologia
    {
        public int Codigo { get; set; }
        public int? CodigoOperacoes { get; set; }
        public int CodigoTecnologia { get; set; }

        public virtual Operacoes Operacao{ get; set; }
    }
}
