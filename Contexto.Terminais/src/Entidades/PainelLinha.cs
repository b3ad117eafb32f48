/*
 * Links a panel to a line, where CodigoLinha here is a string rather than an int.
 */
namespace Contexto.Terminais.Entidades
{
    public class PainelLinha
    {
        public int Codigo { get; set; }
        public int CodigoPainel { get; set; }
        public string CodigoLinha { get; set; }
        
        public virtual Paineis Paineis { get; set; }
    }
}
