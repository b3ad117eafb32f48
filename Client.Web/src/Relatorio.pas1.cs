/*
 * CoRelatorio builds a Relatorio_Proxy and returns it typed as IRelatorio. Both overloads use
 * constructors without an override name, so requests go out under "Relatorio".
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
    public class CoRelatorio {
    
      
        public static IRelatorio Create(RemObjects.SDK.IMessage  aMessage, RemObjects.SDK.IClientChannel aClientChannel) {
            return new Relatorio_Proxy(aMessage, aClientChannel);
        }
      
        public static IRelatorio Create(RemObjects.SDK.IRemoteService  aRemoteService) {
            return new Relatorio_Proxy(aRemoteService);
        }
    }
}
