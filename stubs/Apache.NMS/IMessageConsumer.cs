// Stands in for Apache.NMS's IMessageConsumer: a subscription whose messages go to Listener.
namespace Apache.NMS
{
    public interface IMessageConsumer : System.IDisposable
    {
        event MessageListener Listener;

        void Close();
    }
}
