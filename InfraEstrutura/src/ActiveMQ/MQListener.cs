/*
 * Wraps each non-null NMS message received through Action in MensagemMQ and hands it to the
 * callback given to the constructor.
 */
using Apache.NMS;
using Apache.NMS.ActiveMQ;

namespace InfraEstrutura.ActiveMQ
{
    public class MQListener
    {
        private readonly MQMessageListener processarMensagemRecebida;

        public MQListener(MQMessageListener acao) => processarMensagemRecebida = acao;

        protected void OnMessage(IMessage receivedMsg)
        {
            if (receivedMsg != null)
                processarMensagemRecebida(new MensagemMQ(receivedMsg as ITextMessage));
        }

        /// <summary>
        /// Each read builds a new delegate bound to OnMessage.
        /// </summary>
        public MessageListener Action => new MessageListener(OnMessage);
    }
}
