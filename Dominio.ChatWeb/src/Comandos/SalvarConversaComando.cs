/*
 * Command payload wrapping one Conversa, which must be given through the only constructor.
 */
using InfraEstrutura.Geral;
using Contexto.ChatWeb.Entidades;

namespace Dominio.ChatWeb.Comandos
{
    public class SalvarConversaComando : Comando
    {
        public Conversa Conversa { get; set; }

        public SalvarConversaComando(Conversa conversa)
        {
            Conversa = conversa;
        }
    }
}
