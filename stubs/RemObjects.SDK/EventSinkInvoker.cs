// Stands in for RemObjects SDK's EventSinkInvoker: the base of the generated classes whose static
// Invoke_ methods read an event's arguments from its message and hand them to the handlers.
namespace RemObjects.SDK
{
    public abstract class EventSinkInvoker
    {
    }
}
