/*
 * Command wrapping a ConfiguracaoRD to save; the constructor stores the given instance, and the
 * property setter lets it be replaced.
 */
using Dominio.EditorRD.ObjetoValor;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS.Comando;
using System.Linq.Expressions;

namespace Dominio.EditorRD.Especificacao.Comandos
{
    public class SalvarConfiguracaoComando : Comando
    {
        public ConfiguracaoRD Configuracao { get; set; }

        public SalvarConfiguracaoComando(ConfiguracaoRD configuracao)
        {
            Configuracao = configuracao;
        }
    }
}
