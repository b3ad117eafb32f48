// Stands in for RemObjects SDK's IROEventSinkHandlers: the handlers an event is handed to, in order.
namespace RemObjects.SDK
{
    public interface IROEventSinkHandlers
    {
        int Count { get; }

        object this[int index] { get; }
    }
}
