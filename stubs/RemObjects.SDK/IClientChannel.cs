// Stands in for RemObjects SDK's IClientChannel: sends a finalized message to the server and puts
// the answer back into it, at once or in the background.
using System;

namespace RemObjects.SDK
{
    public interface IClientChannel : IChannel
    {
        void Dispatch(IMessage aMessage);

        IClientAsyncResult AsyncDispatch(IMessage aMessage, AsyncCallback aCallback, object aUserData);
    }
}
