using InfraEstrutura;

namespace Dalnolia.Infra.RabbitMQ.interfaces
{
    /// <summary>
    /// interface para publicar em tópicos do rabbiytmq
    /// </summary>
   public interface IPublishRabbitMQ :System.IDisposable
    {
        void SendMessage<T>(T obj);
        /// <summary>
        /// Sends the text as is, without JSON serialization or an envelope.
        /// </summary>
        void SendMessage(string obj);
        /// <summary>
        /// The message is wrapped in an envelope with Mensagem and Tipo fields.
        /// </summary>
        void SendMessage(string message, TipoEventoOperacao tipo);
        void SendMessage(string message, TipoEventoVeiculo tipo);
    }
}
