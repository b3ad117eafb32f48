/*
 * Wraps a ConfiguracaoRodaPe value as a command, given either to the constructor or assigned later
 * through the property.
 */
using Dominio.Terminais.ObjetoValor.PainelFinal;
using InfraEstrutura.Geral;


namespace Dominio.Terminais.Comandos
{
    public class SalvarConfiguracaoRodaPeComando : Comando
    {
        /// <summary>
        /// ConfiguracaoRodaPe keeps its default until it is assigned.
        /// </summary>
        public SalvarConfiguracaoRodaPeComando()
        { }

        public SalvarConfiguracaoRodaPeComando(ConfiguracaoRodaPe configuracaoRodaPe)
        {
            this.ConfiguracaoRodaPe = configuracaoRodaPe;
        }

        public ConfiguracaoRodaPe ConfiguracaoRodaPe { get; set; }
    }
}
