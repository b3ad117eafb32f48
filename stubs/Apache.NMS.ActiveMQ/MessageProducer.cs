// Stands in for Apache.NMS.ActiveMQ's MessageProducer: sends text messages to one destination as
// STOMP SEND frames, waiting for the broker's receipt. The message's properties go as headers, which
// ActiveMQ hands on as message properties; amq-msg-type:text keeps the body a text message.
using System;
using System.Text;

namespace Apache.NMS.ActiveMQ
{
    public class MessageProducer : IMessageProducer
    {
        private readonly Connection conexao;
        private readonly string destino;
        private bool fechado;

        internal MessageProducer(Connection conexao, string destino)
        {
            this.conexao = conexao;
            this.destino = destino;
        }

        public void Send(IMessage message)
        {
            if (fechado)
                throw new ObjectDisposedException(nameof(MessageProducer));
            var texto = (ITextMessage)message;
            var enviar = new QuadroStomp("SEND");
            foreach (var propriedade in ((PrimitiveMap)texto.Properties).Valores)
                enviar[propriedade.Key] = propriedade.Value;
            enviar["destination"] = destino;
            enviar["amq-msg-type"] = "text";
            enviar["content-type"] = "text/plain;charset=UTF-8";
            enviar.Corpo = new UTF8Encoding(false).GetBytes(texto.Text ?? string.Empty);
            enviar["content-length"] = enviar.Corpo.Length.ToString();
            conexao.EnviarComRecibo(enviar);
        }

        /// <summary>
        /// A producer holds nothing on the broker: disposing it only stops it from sending.
        /// </summary>
        public void Dispose()
        {
            fechado = true;
        }
    }
}
