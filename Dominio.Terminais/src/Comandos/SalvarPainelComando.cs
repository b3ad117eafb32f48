/*
 * Wraps a PainelAdministrativo as a command. Without a constructor argument, Painel keeps its
 * default until it is set.
 */
using Dominio.Terminais.ObjetoValor;
using InfraEstrutura.Geral;

namespace Dominio.Terminais.Comandos
{
    public class SalvarPainelComando : Comando
    {
        public SalvarPainelComando()
        { }

        public SalvarPainelComando(PainelAdministrativo painel)
        {
            this.Painel = painel;            
        }

        public PainelAdministrativo Painel { get; set; }
    }
}
