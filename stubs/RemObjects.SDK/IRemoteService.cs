// Stands in for RemObjects SDK's IRemoteService: a message, a channel and the service name, handed
// to a proxy together.
namespace RemObjects.SDK
{
    public interface IRemoteService
    {
        IMessage Message { get; }
        IClientChannel ClientChannel { get; }
        string ServiceName { get; }
    }
}
