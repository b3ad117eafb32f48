/*
 * Wraps a ConfiguracaoLayout value as a command, given either to the constructor or assigned later
 * through the property.
 */
using Dominio.Terminais.ObjetoValor.PainelFinal;
using InfraEstrutura.Geral;


namespace Dominio.Terminais.Comandos
{
    public class SalvarConfiguracaoLayoutComando : Comando
    {
        /// <summary>
        /// ConfiguracaoLayout keeps its default until it is assigned.
        /// </summary>
        public SalvarConfiguracaoLayoutComando()
        { }

        public SalvarConfiguracaoLayoutComando(ConfiguracaoLayout configuracaoLayout)
        {
            this.ConfiguracaoLayout = configuracaoLayout;
        }

        public ConfiguracaoLayout ConfiguracaoLayout { get; set; }
    }
}
