/*
 * Wraps a list of ConfiguracaoPlataforma values as a command. The constructor stores the caller's
 * list reference, so later changes to that list show through the command.
 */
using Dominio.Terminais.ObjetoValor.PainelFinal;
using InfraEstrutura.Geral;
using System.Collections.Generic;


namespace Dominio.Terminais.Comandos
{
    public class SalvarConfiguracaoPlataformaComando : Comando
    {
        /// <summary>
        /// The list stays null until it is assigned.
        /// </summary>
        public SalvarConfiguracaoPlataformaComando()
        { }

        public SalvarConfiguracaoPlataformaComando(List<ConfiguracaoPlataforma> configuracaoPlataforma)
        {
            this.ConfiguracaoPlataforma = configuracaoPlataforma;
        }

        public List<ConfiguracaoPlataforma> ConfiguracaoPlataforma { get; set; }
    }
}
