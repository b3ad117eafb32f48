/*
 * Carries one panel code, which the constructor sets and the property can change.
 */
using InfraEstrutura.Geral;

namespace Dominio.Terminais.Comandos
{
    public class ExcluirPainelComando : Comando
    {
        public ExcluirPainelComando(int codigoPainel)
        {
            CodigoPainel = codigoPainel;
        }
        public int CodigoPainel { get; set; }
    }
}
