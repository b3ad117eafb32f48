/*
 * Wraps an AplicativoDalnoliaOV value object as the single input for saving an application.
 */
using InfraEstrutura.Geral;
using Dominio.Autenticador.ObjetoValor;

namespace Dominio.Autenticador.Especificacao.Comandos
{
    public class SalvarAplicativoComando : Comando
    {
        public SalvarAplicativoComando(AplicativoDalnoliaOV aplicativo)
        {
            Aplicativo = aplicativo;
        }

        public AplicativoDalnoliaOV Aplicativo { get; set; }
    }
}
