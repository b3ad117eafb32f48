// Stands in for Apache.NMS.ActiveMQ's Session: creates the topics, consumers, producers and text
// messages of one connection; closing it closes its consumers.
using System.Collections.Generic;

namespace Apache.NMS.ActiveMQ
{
    public class Session : ISession
    {
        private readonly Connection conexao;
        private readonly List<MessageConsumer> consumidores = new List<MessageConsumer>();

        internal Session(Connection conexao)
        {
            this.conexao = conexao;
        }

        public ITopic GetTopic(string name)
        {
            return new Topic(name);
        }

        public IMessageConsumer CreateConsumer(IDestination destination)
        {
            // Only topics work in this stub: a queue fails this cast, unlike ActiveMQ, which
            // accepts both.
            var consumidor = new MessageConsumer(conexao, ((Topic)destination).Caminho);
            lock (consumidores)
                consumidores.Add(consumidor);
            return consumidor;
        }

        public IMessageProducer CreateProducer(IDestination destination)
        {
            return new MessageProducer(conexao, ((Topic)destination).Caminho);
        }

        public ITextMessage CreateTextMessage(string text)
        {
            return new TextMessage(text);
        }

        public void Close()
        {
            lock (consumidores)
            {
                consumidores.ForEach(c => c.Close());
                consumidores.Clear();
            }
        }

        public void Dispose()
        {
            Close();
        }
    }
}
