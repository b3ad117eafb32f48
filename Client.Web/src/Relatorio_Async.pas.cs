/*
 * Relatorio_AsyncProxy is the asynchronous counterpart of Relatorio_Proxy: it derives from
 * DataAbstractService_AsyncProxy and implements IRelatorio_Async. It reports the same "Relatorio"
 * interface name, so both proxies address one server interface. It declares no operations of its
 * own, and its constructors only forward to the base.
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
    public  class Relatorio_AsyncProxy : RemObjects.DataAbstract.Server.DataAbstractService_AsyncProxy, IRelatorio_Async {
    
        public Relatorio_AsyncProxy(RemObjects.SDK.IMessage aMessage, RemObjects.SDK.IClientChannel aClientChannel) 
            : base(aMessage, aClientChannel )  {
        }
    
        public Relatorio_AsyncProxy(RemObjects.SDK.IMessage aMessage, RemObjects.SDK.IClientChannel aClientChannel, string aOverrideInterfaceName) 
            : base(aMessage, aClientChannel, aOverrideInterfaceName) {
        }
        
        public Relatorio_AsyncProxy(RemObjects.SDK.IRemoteService  aRemoteService) 
            : base(aRemoteService) {
        }
        
        public Relatorio_AsyncProxy(RemObjects.SDK.IRemoteService  aRemoteService, string aOverrideInterfaceName) 
            : base(aRemoteService, aOverrideInterfaceName) {
        }
        
        /// <summary>
        /// Must return the same name as Relatorio_Proxy does if both proxies are to reach the same
        /// server interface.
        /// </summary>
        protected override string __GetInterfaceName() {
            return "Relatorio";
        }
    }
}
