/*
 * Wraps an ObjetoValor.Aplicacao for saving vertical tables; the qualified type name keeps it
 * apart from the property and from the Aplicacao namespace.
 */
using Aplicacao.Geral.Comunicacoes.ServicoRestSharp;
using Dominio.Controle.ObjetoValor;
using InfraEstrutura.Geral;
using System.Net.Http;

namespace Dominio.Controle.Comandos
{
    public class SalvarTabelasVerticaisComando : Comando
    {
        public ObjetoValor.Aplicacao Aplicacao { get; set; }

        public SalvarTabelasVerticaisComando(ObjetoValor.Aplicacao app)
        {
            this.Aplicacao = app;
        }


    }
}
