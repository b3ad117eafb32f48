// Stands in for RemObjects SDK's Remotable attribute: marks a type that travels in calls and names
// the TypeActivator the Serializer builds its empty instances with.
using System;

namespace RemObjects.SDK
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Enum | AttributeTargets.Struct)]
    public class RemotableAttribute : Attribute
    {
        public Type ActivatorClass { get; set; }
    }
}
