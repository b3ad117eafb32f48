/*
 * Wraps a ConfiguracaoVisualizacao value as a command, given either to the constructor or assigned
 * later through the settable property.
 */
using Dominio.Terminais.ObjetoValor.PainelFinal;
using InfraEstrutura.Geral;


namespace Dominio.Terminais.Comandos
{
    public class SalvarConfiguracaoVisualizacaoComando : Comando
    {
        /// <summary>
        /// ConfiguracaoVisualizacao keeps its default until it is assigned.
        /// </summary>
        public SalvarConfiguracaoVisualizacaoComando()
        { }

        public SalvarConfiguracaoVisualizacaoComando(ConfiguracaoVisualizacao configuracaoVisualizacao)
        {
            this.ConfiguracaoVisualizacao = configuracaoVisualizacao;
        }

        public ConfiguracaoVisualizacao ConfiguracaoVisualizacao { get; set; }
    }
}
