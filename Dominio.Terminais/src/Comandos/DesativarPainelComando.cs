/*
 * Holds, in a public field, the panel code whose device the panel deactivation handler returns to
 * Pendente.
 */
using InfraEstrutura.Geral;

namespace Dominio.Terminais.Comandos
{
    public class DesativarPainelComando : Comando
    {
        public int CodigoPainel;
        public DesativarPainelComando(int CodigoPainel)
        {
            this.CodigoPainel = CodigoPainel;
        }
    }
}
