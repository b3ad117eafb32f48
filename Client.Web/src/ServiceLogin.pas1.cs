/*
 * CoServiceLogin builds a ServiceLogin_Proxy and returns it typed as IServiceLogin. Both overloads
 * use constructors without an override name, so requests go out under "ServiceLogin".
 */
using RemObjects.DataAbstract.Linq;
using RemObjects.DataAbstract.Linq.Expressions;
using RemObjects.DataAbstract.Schema;
using RemObjects.DataAbstract.Server;
using RemObjects.SDK;
using RemObjects.SDK.Server;
using Dominio.Operacao;
using Dominio.Operacao.ObjetoValor;
using Contexto.Operacao.Entidades;
namespace Client.Web {
    /// <summary>
    /// Stateless factory; each Create call returns a new proxy.
    /// </summary>
    public class CoServiceLogin {
    
      
        public static IServiceLogin Create(RemObjects.SDK.IMessage  aMessage, RemObjects.SDK.IClientChannel aClientChannel) {
            return new ServiceLogin_Proxy(aMessage, aClientChannel);
        }
      
        public static IServiceLogin Create(RemObjects.SDK.IRemoteService  aRemoteService) {
            return new ServiceLogin_Proxy(aRemoteService);
        }
    }
}
