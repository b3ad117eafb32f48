/*
 * Join entity between an operation and a client type, with a Referenciavel string flag and
 * navigations to both sides.
 */
namespace Contexto.Setores.Entidades
{
    public class OperacaoTipoCliente
    {
        public int Codigo { get; set; }

        public int CodigoTiposClientes { get; set; }

        public int CodigoOperacoes { get; set; }

        public string Referenciavel { get; set; }

        public virtual ClienteTipo ClienteTipo { get; set; }

        public virtual Operacoes Operacao { get; set; }
    }
}
