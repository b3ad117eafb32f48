// Stands in for Apache.NMS.ActiveMQ's ConnectionFactory: opens connections to the broker named by
// a URI such as tcp://127.0.0.1:61613, the address of the broker's STOMP connector (61613 when the
// URI gives no port).
using System;

namespace Apache.NMS.ActiveMQ
{
    public class ConnectionFactory : IConnectionFactory
    {
        private readonly Uri endereco;

        public ConnectionFactory(string brokerUri)
        {
            endereco = new Uri(brokerUri);
        }

        public IConnection CreateConnection()
        {
            return new Connection(endereco.Host, endereco.Port > 0 ? endereco.Port : 61613);
        }
    }
}
