/*
 * Carries the integer code of an alert to delete, set by the constructor and exposed as a settable
 * property.
 */
using Aplicacao.Geral.Comunicacoes.ServicoRestSharp;
using InfraEstrutura.Geral;
using System.Net.Http;

namespace Dominio.Controle.Comandos
{
    public class ExcluirAlertaComando : Comando
    {
        public int Codigo { get; set; }

        public ExcluirAlertaComando(int codigo)
        {
            this.Codigo = codigo;
        }
    }
}
