/*
 * Carries the code of a configuration to delete together with the code of the user doing it, both
 * set by the constructor but still publicly settable.
 */
using Aplicacao.Geral.Comunicacoes.ServicoRestSharp;
using InfraEstrutura.Geral;
using System.Net.Http;

namespace Dominio.Controle.Comandos
{
    public class ExcluirConfiguracaoComando : Comando
    {
        public int Codigo { get; set; }
        public int CodigoUsuario { get; set; }

        public ExcluirConfiguracaoComando(int codigo, int codigoUsuario)
        {
            this.Codigo = codigo;
            this.CodigoUsuario = codigoUsuario;
        }
    }
}
