// Stands in for RemObjects SDK's StreamAs attribute: the streaming format a member is declared with.
using System;

namespace RemObjects.SDK
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public class StreamAsAttribute : Attribute
    {
        public StreamAsAttribute(StreamingFormat format)
        {
            Format = format;
        }

        public StreamingFormat Format { get; private set; }
    }
}
