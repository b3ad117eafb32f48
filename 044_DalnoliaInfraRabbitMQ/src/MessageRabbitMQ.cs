using InfraEstrutura.ActiveMQ;
using Newtonsoft.Json;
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
                // A plain payload is tried first, and the envelope is tried only if this throws.
                return JsonConvert.DeserializeObject<T>(msg);
            }
            catch (Exception)
            {
            }
            try
            {
                var conteudo = JsonConvert.DeserializeObject<Pacote<T>>(msg);
                // A null envelope or a missing Mensagem field gives null rather than an exception.
                return conteudo == null ? default(T) : conteudo.Mensagem;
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
