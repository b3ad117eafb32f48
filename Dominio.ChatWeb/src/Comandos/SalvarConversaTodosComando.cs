/*
 * Command object that carries the single Conversa to be saved for everyone; it is built only with
 * that conversation.
 */
using Contexto.ChatWeb.Entidades;
using InfraEstrutura.Geral;

namespace Dominio.ChatWeb.Comandos
{
    public class SalvarConversaTodosComando : Comando
    {
        public Conversa Conversa { get; set; }

        public SalvarConversaTodosComando(Conversa conversa)
        {
            Conversa = conversa;
        }
    }
}
