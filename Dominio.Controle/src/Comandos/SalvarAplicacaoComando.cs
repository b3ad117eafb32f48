/*
 * Carries what saving an application needs: a string identifier, a description and the owning
 * company code. The constructor assigns them in parameter order and checks none of them, so empty
 * or null strings pass through.
 */
using Aplicacao.Geral.Comunicacoes.ServicoRestSharp;
using InfraEstrutura.Geral;
using System.Net.Http;

namespace Dominio.Controle.Comandos
{
    public class SalvarAplicacaoComando : Comando
    {
        public string Identificador { get; set; }
        public string Descricao { get; set; }
        public int CodigoEmpresa { get; set; }

        public SalvarAplicacaoComando(string identificador, string descricao, int codigoEmpresa)
        {
            this.Identificador = identificador;
            this.Descricao = descricao;
            this.CodigoEmpresa = codigoEmpresa;
        }
    }
}
