/*
 * ServiceLogin_Proxy is a client proxy for the ServiceLogin interface and uses the same request
 * cycle as the other proxies. Each call initializes a request for "WebService", writes its
 * arguments, finalizes, dispatches over the channel, and reads a reply if there is one. Login
 * sends a token and returns the usuarioLogado decoded from the reply. RegistrarEventosBus sends
 * one flag and reads nothing back.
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
    public  class ServiceLogin_Proxy : RemObjects.DataAbstract.Server.DataAbstractService_Proxy, IServiceLogin {
    
        public ServiceLogin_Proxy(RemObjects.SDK.IMessage aMessage, RemObjects.SDK.IClientChannel aClientChannel) 
            : base(aMessage, aClientChannel )  {
        }
    
        public ServiceLogin_Proxy(RemObjects.SDK.IMessage aMessage, RemObjects.SDK.IClientChannel aClientChannel, string aOverrideInterfaceName) 
            : base(aMessage, aClientChannel, aOverrideInterfaceName) {
        }
        
        public ServiceLogin_Proxy(RemObjects.SDK.IRemoteService  aRemoteService) 
            : base(aRemoteService) {
        }
        
        public ServiceLogin_Proxy(RemObjects.SDK.IRemoteService  aRemoteService, string aOverrideInterfaceName) 
            : base(aRemoteService, aOverrideInterfaceName) {
        }
        
        /// <summary>
        /// Default interface name for the Login and RegistrarEventosBus requests.
        /// </summary>
        protected override string __GetInterfaceName() {
            return "ServiceLogin";
        }
        
        /// <summary>
        /// The token is sent as an ANSI string under the key "token". The reply is read as a
        /// usuarioLogado and cast, and the message is cleared only after that read.
        /// </summary>
        public virtual usuarioLogado Login(string token) {
            RemObjects.SDK.IMessage __localMessage = this.__GetMessage();
          __localMessage.InitializeRequestMessage(this.__ClientChannel, "WebService", this.__GetActiveInterfaceName(), "Login");
          __localMessage.WriteAnsiString("token", token);
          __localMessage.FinalizeMessage();
          this.__ClientChannel.Dispatch(__localMessage);
          global::Client.Web.usuarioLogado __localResult = (global::Client.Web.usuarioLogado)__localMessage.Read("Result", typeof(global::Client.Web.usuarioLogado), RemObjects.SDK.StreamingFormat.Default);
          __localMessage.Clear();
          return __localResult;
        }
        
        /// <summary>
        /// Sends the registrar flag and clears the message after Dispatch without reading any
        /// Result.
        /// </summary>
        public virtual void RegistrarEventosBus(bool registrar) {
            RemObjects.SDK.IMessage __localMessage = this.__GetMessage();
          __localMessage.InitializeRequestMessage(this.__ClientChannel, "WebService", this.__GetActiveInterfaceName(), "RegistrarEventosBus");
          __localMessage.WriteBoolean("registrar", registrar);
          __localMessage.FinalizeMessage();
          this.__ClientChannel.Dispatch(__localMessage);
          __localMessage.Clear();
        }
    }
}
