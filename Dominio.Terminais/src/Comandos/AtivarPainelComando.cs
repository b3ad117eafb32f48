/*
 * Holds, in a public field, the panel code that the panel activation handler looks up.
 */
using InfraEstrutura.Geral;

namespace Dominio.Terminais.Comandos
{
    public class AtivarPainelComando : Comando
    {
        public int CodigoPainel;
        public AtivarPainelComando(int CodigoPainel)
        {
            this.CodigoPainel = CodigoPainel;
        }
    }
}
