/*
 * Wraps an AssistenteOpMensagens entity, the same type the quick-message filters select, so the
 * entity itself travels as the save payload.
 */
using Aplicacao.Geral.Comunicacoes.ServicoRestSharp;
using Contexto.Controle.Entidades;
using InfraEstrutura.Geral;
using System.Net.Http;

namespace Dominio.Controle.Comandos
{
    public class SalvarMensagemComando : Comando
    {
        public AssistenteOpMensagens Mensagem { get; set; }

        public SalvarMensagemComando(AssistenteOpMensagens mensagem)
        {
            this.Mensagem = mensagem;
        }
    }
}
