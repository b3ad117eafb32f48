// Stands in for Data Abstract's DataAbstractService_AsyncProxy: the base of the generated Begin/End Data Abstract
// service proxies; their calls go through the SDK async proxy's message and channel.
using RemObjects.SDK;

namespace RemObjects.DataAbstract.Server
{
    public abstract class DataAbstractService_AsyncProxy : AsyncProxy, IDataAbstractService_Async
    {
        protected DataAbstractService_AsyncProxy(IMessage aMessage, IClientChannel aClientChannel)
            : base(aMessage, aClientChannel)
        {
        }

        protected DataAbstractService_AsyncProxy(IMessage aMessage, IClientChannel aClientChannel, string aOverrideInterfaceName)
            : base(aMessage, aClientChannel, aOverrideInterfaceName)
        {
        }

        protected DataAbstractService_AsyncProxy(IRemoteService aRemoteService)
            : base(aRemoteService)
        {
        }

        protected DataAbstractService_AsyncProxy(IRemoteService aRemoteService, string aOverrideInterfaceName)
            : base(aRemoteService, aOverrideInterfaceName)
        {
        }
    }
}
