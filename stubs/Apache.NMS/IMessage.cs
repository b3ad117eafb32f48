// Stands in for Apache.NMS's IMessage: a message received from or sent to the broker, with its
// user properties.
namespace Apache.NMS
{
    public interface IMessage
    {
        IPrimitiveMap Properties { get; }
    }
}
