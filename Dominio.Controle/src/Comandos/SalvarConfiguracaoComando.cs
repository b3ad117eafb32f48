/*
 * Pairs an AplicacaoConfig to save with the code of the user saving it; both are stored exactly as
 * given and stay publicly settable afterwards.
 */
using Dominio.Controle.ObjetoValor;
using InfraEstrutura.Geral;
using System.Net.Http;


namespace Dominio.Controle.Comandos
{
    public class SalvarConfiguracaoComando : Comando
    {
        public AplicacaoConfig Configuracao { get; set; }

        public int CodigoUsuario { get; set; }

        public SalvarConfiguracaoComando(AplicacaoConfig configuracao, int codigoUsuario)
        {
            this.Configuracao = configuracao;
            this.CodigoUsuario = codigoUsuario;
        }
    }
}
