// Stands in for RemObjects SDK's IChannel: what a message is initialized for.
namespace RemObjects.SDK
{
    public interface IChannel
    {
    }
}
