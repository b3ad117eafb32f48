// Stands in for Data Abstract's DataAbstractService_Proxy: the base of the generated Data Abstract
// service proxies; their calls go through the SDK proxy's message and channel.
using RemObjects.SDK;

namespace RemObjects.DataAbstract.Server
{
    public abstract class DataAbstractService_Proxy : Proxy, IDataAbstractService
    {
        protected DataAbstractService_Proxy(IMessage aMessage, IClientChannel aClientChannel)
            : base(aMessage, aClientChannel)
        {
        }

        protected DataAbstractService_Proxy(IMessage aMessage, IClientChannel aClientChannel, string aOverrideInterfaceName)
            : base(aMessage, aClientChannel, aOverrideInterfaceName)
        {
        }

        protected DataAbstractService_Proxy(IRemoteService aRemoteService)
            : base(aRemoteService)
        {
        }

        protected DataAbstractService_Proxy(IRemoteService aRemoteService, string aOverrideInterfaceName)
            : base(aRemoteService, aOverrideInterfaceName)
        {
        }
    }
}
