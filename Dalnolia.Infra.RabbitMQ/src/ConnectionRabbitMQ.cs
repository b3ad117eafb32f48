/*
 * Opens a RabbitMQ connection from the HostRabbitMQ and PortRabbitMQ app settings and hands out
 * channels on it. Subscribe wires a callback to a fanout exchange, and CreatePublish returns a
 * publisher for one. Both declare the exchange the same way, so either side may start first.
 */
using System;
using System.Configuration;
using System.Text;
using Dalnolia.Infra.RabbitMQ.interfaces;
using InfraEstrutura;
using RabbitMQ.Client;
using RabbitMQ.Client.Events;

namespace Dalnolia.Infra.RabbitMQ
{
    public class ConnectionRabbitMQ : IConnectionRabbitMQ
    {
        /// <summary>
        /// Static, so all instances share it; each construction replaces it, and every instance
        /// then uses the newest connection.
        /// </summary>
        private static IConnection connRabbit;
        public IConnection Connection => connRabbit;
        public ConnectionRabbitMQ()
        {
            string hostRabbitMQ = ConfigurationManager.AppSettings["HostRabbitMQ"];
            // A missing setting converts to 0, while a non-numeric one throws FormatException out
            // of the constructor.
            int portRabbitMQ = Convert.ToInt32(ConfigurationManager.AppSettings["PortRabbitMQ"]);
            var factory = new ConnectionFactory {HostName = hostRabbitMQ, Port = portRabbitMQ};
            connRabbit = factory.CreateConnection();
  
          }
        public IModel Subscribe(string topic, Action<MessageRabbitMQ> action)
        {
            IModel channel = connRabbit.CreateModel();
            try
            {
                channel.ExchangeDeclare(exchange: topic, type: "fanout", durable: true);
                // Server-named exclusive auto-delete queue per call, so each subscriber receives
                // its own copy of every fanout message.
                var queueName = channel.QueueDeclare().QueueName;
                channel.QueueBind(queue: queueName,exchange: topic,routingKey: "");

                //Debug
                Console.WriteLine(" [*] Waiting for logs.");
                 var consumer = new EventingBasicConsumer(channel);
                consumer.Received += (model, ea) =>
                {
                    var body = ea.Body;
                    var message = Encoding.UTF8.GetString(body);
                  
                    action.Invoke(new MessageRabbitMQ(message));
                };
                // With autoAck true a message counts as acknowledged once delivered, whatever
                // action does with it.
                channel.BasicConsume(queue: queueName,
                    autoAck: true,
                    consumer: consumer);
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }

            // Returned even after a logged failure, possibly with no consumer attached; the caller
            // owns and closes it.
            return channel;
        }

        public IPublishRabbitMQ CreatePublish(string topic)
        {
            IModel channel = connRabbit.CreateModel();
            try
            {
                channel.ExchangeDeclare(exchange: topic, type: "fanout", durable: true);
                return new PublishRabbitMQ(channel, topic);
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }

            // Null after a logged failure, so callers must check.
            return null;
        }
    }
}
