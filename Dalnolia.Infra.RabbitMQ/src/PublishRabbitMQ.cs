/*
 * Publishes to one fanout exchange over a channel it owns. Objects become Json.NET text, text
 * becomes UTF-8 bytes, and each send uses an empty routing key. Sends log exceptions instead of
 * throwing.
 */
using System;
using System.Text;
using Dalnolia.Infra.RabbitMQ.interfaces;
using InfraEstrutura;
using Newtonsoft.Json;
using RabbitMQ.Client;

namespace Dalnolia.Infra.RabbitMQ
{
   public  class PublishRabbitMQ : IPublishRabbitMQ
    {
        private readonly string _topic;
        private IModel _model;

        public PublishRabbitMQ( IModel model, string topic)
        {
            _topic = topic;
            _model = model;
          
        }

        public void Dispose()
        {
            _model.Close();
            _model.Dispose();
        }
        public void SendMessage<T>(T obj)
        {
            try
            {
                string json = JsonConvert.SerializeObject(obj);
                // The non-generic string overload is chosen here, so the JSON goes out unchanged
                // and is not quoted again.
                SendMessage(json);
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
        }

        public void SendMessage(string message)
        {
            try
            {
                var body = Encoding.UTF8.GetBytes(message);
                _model.BasicPublish(exchange: _topic, routingKey: "", basicProperties: null, body: body);
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
        }

        public void SendMessage(string message,TipoEventoOperacao tipo)
        {
            try
            {

                // The text is nested as a JSON string under Mensagem, which
                // MessageRabbitMQ.GetConteudo parses a second time. Under Json.NET defaults, Tipo
                // is written as the enum's number.
                var pacote = new { Mensagem = message, Tipo = tipo };
                    SendMessage(pacote);
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
            
        }

        public void SendMessage(string message, TipoEventoVeiculo tipo)
        {
            try
            {
                // Same envelope shape as the operation overload, so Tipo alone does not show which
                // enum was sent.
                var pacote = new { Mensagem = message, Tipo = tipo };
                SendMessage(pacote);
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
        }
    }
}
