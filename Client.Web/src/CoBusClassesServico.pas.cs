/*
 * Factory that hides the proxy type: both Create overloads return a new BusClassesServico_Proxy
 * typed as IBusClassesServico, built either from a message and channel or from a remote service.
 */
using RemObjects.SDK;

namespace Client.Web {
   public class CoBusClassesServico {
      public static IBusClassesServico Create(RemObjects.SDK.IMessage aMessage, RemObjects.SDK.IClientChannel aClientChannel) {
         return new BusClassesServico_Proxy(aMessage, aClientChannel);
      }

      public static IBusClassesServico Create(RemObjects.SDK.IRemoteService aRemoteService) {
         return new BusClassesServico_Proxy(aRemoteService);
      }
   }
}
