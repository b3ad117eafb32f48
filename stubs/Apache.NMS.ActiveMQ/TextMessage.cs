// Stands in for Apache.NMS.ActiveMQ's text message: Text is the body (UTF-8); a received message
// takes as properties the headers of its MESSAGE frame that are not STOMP's or JMS's own.
using System.Collections.Generic;
using System.Text;

namespace Apache.NMS.ActiveMQ
{
    public class TextMessage : ITextMessage
    {
        private static readonly HashSet<string> CabecalhosDoProtocolo = new HashSet<string>
        {
            "destination", "subscription", "message-id", "content-length", "content-type", "ack",
            "receipt", "expires", "priority", "timestamp", "persistent", "redelivered",
            "correlation-id", "reply-to", "type", "amq-msg-type"
        };

        private readonly PrimitiveMap propriedades = new PrimitiveMap();

        public TextMessage(string text)
        {
            Text = text;
        }

        internal TextMessage(QuadroStomp quadro)
        {
            Text = new UTF8Encoding(false).GetString(quadro.Corpo);
            foreach (var cabecalho in quadro.Cabecalhos)
                if (!CabecalhosDoProtocolo.Contains(cabecalho.Key))
                    propriedades.SetString(cabecalho.Key, cabecalho.Value);
        }

        public string Text { get; set; }

        public IPrimitiveMap Properties => propriedades;
    }
}
