/*
 * Wraps a ConfiguracaoColunas value as a command, given either to the constructor or assigned
 * later through the property.
 */
using Dominio.Terminais.ObjetoValor.PainelFinal;
using InfraEstrutura.Geral;

namespace Dominio.Terminais.Comandos
{
    public class SalvarConfiguracaoColunasComando : Comando
    {
        /// <summary>
        /// ConfiguracaoColunas keeps its default until it is assigned.
        /// </summary>
        public SalvarConfiguracaoColunasComando()
        { }

        public SalvarConfiguracaoColunasComando(ConfiguracaoColunas configuracaoColunas)
        {
            this.ConfiguracaoColunas = configuracaoColunas;
        }

        public ConfiguracaoColunas ConfiguracaoColunas { get; set; }
    }
}
