/*
 * CoCadastro builds a Cadastro_Proxy and returns it typed as ICadastro, so callers only see the
 * interface. Both overloads use constructors without an override name, so requests go out under
 * "Cadastro".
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
    public class CoCadastro {
    
      
        public static ICadastro Create(RemObjects.SDK.IMessage  aMessage, RemObjects.SDK.IClientChannel aClientChannel) {
            return new Cadastro_Proxy(aMessage, aClientChannel);
        }
      
        public static ICadastro Create(RemObjects.SDK.IRemoteService  aRemoteService) {
            return new Cadastro_Proxy(aRemoteService);
        }
    }
}
