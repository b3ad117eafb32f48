/*
 * Carries an application code for deletion; the constructor parameter codigo is stored in
 * CodigoAplicacao rather than in a property named Codigo.
 */
using Aplicacao.Geral.Comunicacoes.ServicoRestSharp;
using InfraEstrutura.Geral;
using System.Net.Http;

namespace Dominio.Controle.Comandos
{
    public class ExcluirAplicacaoComando : Comando
    {
        public int CodigoAplicacao { get; set; }

        public ExcluirAplicacaoComando(int codigo)
        {
            this.CodigoAplicacao = codigo;
        }
    }
}
