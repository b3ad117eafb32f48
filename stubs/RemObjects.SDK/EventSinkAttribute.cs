// Stands in for RemObjects SDK's EventSink attribute: the event sink's name on the wire and the class
// whose Invoke_ methods read each event's arguments.
using System;

namespace RemObjects.SDK
{
    [AttributeUsage(AttributeTargets.Interface)]
    public class EventSinkAttribute : Attribute
    {
        public string Name { get; set; }

        public Type InvokerClass { get; set; }
    }
}
