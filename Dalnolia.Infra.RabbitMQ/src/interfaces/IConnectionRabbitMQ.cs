using System;
using RabbitMQ.Client;

namespace Dalnolia.Infra.RabbitMQ.interfaces
{
  public  interface  IConnectionRabbitMQ
    {
        /// <summary>
        /// Every instance exposes the same static connection.
        /// </summary>
        IConnection Connection { get;}
        /// <summary>
        /// Método para subscrição de tópicos.
        /// </summary>
        /// <param name="topic">Nome do tópico</param>
        /// <param name="action">Método para manipulação das mensagens recebidas.</param>
        /// <returns>Modelo de comunicação com o RabbitMQ.</returns>
        IModel Subscribe(string topic,Action<MessageRabbitMQ>   action);
        
        
        /// <summary>
        /// Returns null when the exchange cannot be declared, and the caller owns and disposes the
        /// result.
        /// </summary>
        IPublishRabbitMQ CreatePublish(string topic);
    }
}
