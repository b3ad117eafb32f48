using InfraEstrutura.ActiveMQ;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;

namespace Dalnolia.Infra.RabbitMQ
{
    public class MessageRabbitMQ
    {
        private readonly string msg;

        public MessageRabbitMQ(string message)
        {
            msg = message;
        }


        /// <summary>
        /// Deserializa o payload utilizando a interface da Dalnolia para envelopar informações
        /// </summary>
        public T GetConteudo<T>() where T : class
        {
            try
            {
                // The envelope is tried first (its Mensagem is the payload or, from the envelope
                // overload, the payload's JSON text) unless T has a Mensagem of its own; a plain
                // payload is read when there is no Mensagem.
                var mensagem = typeof(T).GetProperty("Mensagem") == null ? JsonConvert.DeserializeObject<Pacote<object>>(msg)?.Mensagem : null;
                if (mensagem is JToken token)
                    return token.ToObject<T>();
                if (mensagem is string texto && texto.Length > 0)
                    return texto as T ?? JsonConvert.DeserializeObject<T>(texto);
            }
            catch (Exception)
            {
            }
            try
            {
                return JsonConvert.DeserializeObject<T>(msg);
            }
            catch (Exception)
            {
                return default(T);
            }
        }

        public string GetConteudoCru()
        {
            return msg;
        }
    }


}
