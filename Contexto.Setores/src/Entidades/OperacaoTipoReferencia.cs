/*
 * Join entity between an operation and a reference type, with a Referenciavel string flag and
 * navigations to both sides.
 */
namespace Contexto.Setores.Entidades
{
    public class OperacaoTipoReferencia
    {
        public int Codigo { get; set; }

        public int CodigoTipoReferencias { get; set; }

        public int CodigoOperacoes { get; set; }

        public string Referenciavel { get; set; }

        public virtual ReferenciaTipo ReferenciaTipo { get; set; }

        public virtual Operacoes Operacao { get; set; }
    }
}
