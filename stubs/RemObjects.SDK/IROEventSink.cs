// Stands in for RemObjects SDK's IROEventSink: marks an interface of events the server pushes.
namespace RemObjects.SDK
{
    public interface IROEventSink
    {
    }
}
