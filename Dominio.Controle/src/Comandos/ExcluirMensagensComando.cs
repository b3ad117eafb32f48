/*
 * Carries one integer code for deleting messages, stored by the constructor in a settable
 * property.
 */
using Aplicacao.Geral.Comunicacoes.ServicoRestSharp;
using InfraEstrutura.Geral;
using System.Net.Http;

namespace Dominio.Controle.Comandos
{
    public class ExcluirMensagensComando : Comando
    {
        public int Codigo { get; set; }

        public ExcluirMensagensComando(int codigo)
        {
            this.Codigo = codigo;
        }
    }
}
