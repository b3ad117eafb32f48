/*
 * Central list of the queue and topic names, so that the producers in ChatWebConnection and the
 * listeners in ConsumidorChatWeb use identical names.
 */
namespace Dominio.ChatWeb.Eventos
{
    public static class FilaMQ
    {
        public static string FilaMensagemEnviada()
        {
            return "MENSAGEM_ENVIADA";
        }

        public static string FilaMensagemRecebida()
        {
            return "MENSAGEM_RECEBIDA";
        }

        public static string FilaStatusPublisher()
        {
            return "dalnolia.chatweb.status.web.publisher";
        }

        public static string FilaStatusListener()
        {
            return "dalnolia.chatweb.status.web.listener";
        }

        public static string FilaMotoristaOnline()
        {
            return "dalnolia.chatweb.motorista.online.publisher";
        }
    }
}
