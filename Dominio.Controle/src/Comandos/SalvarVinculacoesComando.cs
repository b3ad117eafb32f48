/*
 * Wraps an ObjetoValor.Aplicacao for saving table links; its shape matches
 * SalvarTabelasVerticaisComando, so only the command type tells the two apart.
 */
using Aplicacao.Geral.Comunicacoes.ServicoRestSharp;
using Dominio.Controle.ObjetoValor;
using InfraEstrutura.Geral;
using System.Net.Http;

namespace Dominio.Controle.Comandos
{
    public class SalvarVinculacoesComando : Comando
    {
        public ObjetoValor.Aplicacao Aplicacao { get; set; }

        public SalvarVinculacoesComando(ObjetoValor.Aplicacao app)
        {
            this.Aplicacao = app;
        }


    }
}
