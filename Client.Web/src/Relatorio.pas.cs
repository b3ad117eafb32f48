/*
 * Relatorio_Proxy is a synchronous client proxy whose only own behavior is naming its server
 * interface "Relatorio". Its four constructors pass their message, channel, remote service or
 * override name straight to DataAbstractService_Proxy. Every operation the proxy can perform comes
 * from that base class.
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
    public  class Relatorio_Proxy : RemObjects.DataAbstract.Server.DataAbstractService_Proxy, IRelatorio {
    
        public Relatorio_Proxy(RemObjects.SDK.IMessage aMessage, RemObjects.SDK.IClientChannel aClientChannel) 
            : base(aMessage, aClientChannel )  {
        }
    
        public Relatorio_Proxy(RemObjects.SDK.IMessage aMessage, RemObjects.SDK.IClientChannel aClientChannel, string aOverrideInterfaceName) 
            : base(aMessage, aClientChannel, aOverrideInterfaceName) {
        }
        
        public Relatorio_Proxy(RemObjects.SDK.IRemoteService  aRemoteService) 
            : base(aRemoteService) {
        }
        
        public Relatorio_Proxy(RemObjects.SDK.IRemoteService  aRemoteService, string aOverrideInterfaceName) 
            : base(aRemoteService, aOverrideInterfaceName) {
        }
        
        /// <summary>
        /// Default interface name for this proxy's requests; an override name passed to a
        /// constructor can take its place.
        /// </summary>
        protected override string __GetInterfaceName() {
            return "Relatorio";
        }
    }
}
