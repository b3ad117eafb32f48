// Stands in for Apache.NMS's ISession: creates destinations, consumers, producers and messages on
// one connection.
namespace Apache.NMS
{
    public interface ISession : System.IDisposable
    {
        ITopic GetTopic(string name);

        IMessageConsumer CreateConsumer(IDestination destination);

        IMessageProducer CreateProducer(IDestination destination);

        ITextMessage CreateTextMessage(string text);

        void Close();
    }
}
