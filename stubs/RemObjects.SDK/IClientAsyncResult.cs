// Stands in for RemObjects SDK's IClientAsyncResult: a call dispatched in the background; its Message
// holds the answer once the call ends.
using System;

namespace RemObjects.SDK
{
    public interface IClientAsyncResult : IAsyncResult
    {
        IMessage Message { get; }
    }
}
