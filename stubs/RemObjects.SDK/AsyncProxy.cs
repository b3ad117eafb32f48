// Stands in for RemObjects SDK's AsyncProxy: the base of the generated Begin/End proxies; each Begin
// dispatches in the background and its End reads the answer from the IClientAsyncResult's message.
namespace RemObjects.SDK
{
    public abstract class AsyncProxy : Proxy
    {
        protected AsyncProxy(IMessage aMessage, IClientChannel aClientChannel)
            : base(aMessage, aClientChannel)
        {
        }

        protected AsyncProxy(IMessage aMessage, IClientChannel aClientChannel, string aOverrideInterfaceName)
            : base(aMessage, aClientChannel, aOverrideInterfaceName)
        {
        }

        protected AsyncProxy(IRemoteService aRemoteService)
            : base(aRemoteService)
        {
        }

        protected AsyncProxy(IRemoteService aRemoteService, string aOverrideInterfaceName)
            : base(aRemoteService, aOverrideInterfaceName)
        {
        }
    }
}
