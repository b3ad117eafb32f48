/*
 * Wraps an Alerta value object to be saved; the constructor stores the reference exactly as given,
 * with no validation or null check.
 */
using Aplicacao.Geral.Comunicacoes.ServicoRestSharp;
using Dominio.Controle.ObjetoValor;
using InfraEstrutura.Geral;
using System.Net.Http;

namespace Dominio.Controle.Comandos
{
    public class SalvarAlertaComando : Comando
    {
        public Alerta Alerta { get; set; }

        public SalvarAlertaComando(Alerta alerta)
        {
            this.Alerta = alerta;
        }
    }
}
