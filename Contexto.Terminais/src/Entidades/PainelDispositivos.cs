/*
 * Join row linking one panel to one device, with its own Codigo, both codes, and a navigation to
 * each side.
 */
namespace Contexto.Terminais.Entidades
{
    public class PainelDispositivos
    {
        public int CodigoPainel { get; set; }
        public int CodigoDispositivo { get; set; }
        public int Codigo { get; set; }

        public virtual DispositivosTerminal Dispositivo { get; set; }
        public virtual Paineis Painel { get; set; }
    }
}
