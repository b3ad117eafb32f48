// Stands in for Apache.NMS's MessageListener: the callback a consumer hands each message to.
namespace Apache.NMS
{
    public delegate void MessageListener(IMessage message);
}
