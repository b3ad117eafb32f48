/*
 * Wraps a ConfiguracaoEmpresa value as a command, given either to the constructor or assigned
 * later through the property.
 */
using Dominio.Terminais.ObjetoValor.PainelFinal;
using InfraEstrutura.Geral;


namespace Dominio.Terminais.Comandos
{
    public class SalvarConfiguracaoEmpresaComando : Comando
    {
        /// <summary>
        /// ConfiguracaoEmpresa keeps its default until it is assigned.
        /// </summary>
        public SalvarConfiguracaoEmpresaComando()
        { }

        public SalvarConfiguracaoEmpresaComando(ConfiguracaoEmpresa configuracaoEmpresa)
        {
            this.ConfiguracaoEmpresa = configuracaoEmpresa;
        }

        public ConfiguracaoEmpresa ConfiguracaoEmpresa { get; set; }
    }
}
