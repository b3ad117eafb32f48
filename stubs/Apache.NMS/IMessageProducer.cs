// Stands in for Apache.NMS's IMessageProducer: sends messages to one destination.
namespace Apache.NMS
{
    public interface IMessageProducer : System.IDisposable
    {
        void Send(IMessage message);
    }
}
