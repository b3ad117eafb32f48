// Stands in for RemObjects SDK's Proxy: the base of the generated client proxies, holding the message
// each call is written into and the channel it is dispatched on, and the interface name the calls
// carry (the proxy's own, or the one given in its place).
namespace RemObjects.SDK
{
    public abstract class Proxy
    {
        private readonly string nomeInterface;

        protected Proxy(IMessage aMessage, IClientChannel aClientChannel)
            : this(aMessage, aClientChannel, null)
        {
        }

        protected Proxy(IMessage aMessage, IClientChannel aClientChannel, string aOverrideInterfaceName)
        {
            __Message = aMessage;
            __ClientChannel = aClientChannel;
            nomeInterface = aOverrideInterfaceName;
        }

        protected Proxy(IRemoteService aRemoteService)
            : this(aRemoteService.Message, aRemoteService.ClientChannel, aRemoteService.ServiceName)
        {
        }

        protected Proxy(IRemoteService aRemoteService, string aOverrideInterfaceName)
            : this(aRemoteService.Message, aRemoteService.ClientChannel, aOverrideInterfaceName)
        {
        }

        protected IMessage __Message { get; private set; }

        protected IClientChannel __ClientChannel { get; private set; }

        protected abstract string __GetInterfaceName();

        protected string __GetActiveInterfaceName()
        {
            return string.IsNullOrEmpty(nomeInterface) ? __GetInterfaceName() : nomeInterface;
        }

        /// <summary>
        /// The message the next call is written into; the answer is read back from the same one.
        /// </summary>
        protected IMessage __GetMessage()
        {
            return __Message;
        }
    }
}
