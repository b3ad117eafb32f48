/*
 * TempoReal_Proxy is a client proxy for the TempoReal interface. Each method packs its arguments
 * into a request for the "WebService" service, dispatches it on the client channel, and reads the
 * "Result" field when the method returns a value. Four list methods take either no argument or one
 * flag, and two more take a line code. The rest return either one FcvOP or nothing. Types from
 * Dominio.Operacao.ObjetoValor and Contexto.Operacao.Entidades are written with global::
 * qualification, so Read and Write get an exact type.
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
    public  class TempoReal_Proxy : RemObjects.DataAbstract.Server.DataAbstractService_Proxy, ITempoReal {
    
        public TempoReal_Proxy(RemObjects.SDK.IMessage aMessage, RemObjects.SDK.IClientChannel aClientChannel) 
            : base(aMessage, aClientChannel )  {
        }
    
        public TempoReal_Proxy(RemObjects.SDK.IMessage aMessage, RemObjects.SDK.IClientChannel aClientChannel, string aOverrideInterfaceName) 
            : base(aMessage, aClientChannel, aOverrideInterfaceName) {
        }
        
        public TempoReal_Proxy(RemObjects.SDK.IRemoteService  aRemoteService) 
            : base(aRemoteService) {
        }
        
        public TempoReal_Proxy(RemObjects.SDK.IRemoteService  aRemoteService, string aOverrideInterfaceName) 
            : base(aRemoteService, aOverrideInterfaceName) {
        }
        
        /// <summary>
        /// Default interface name for every TempoReal request.
        /// </summary>
        protected override string __GetInterfaceName() {
            return "TempoReal";
        }
        
        /// <summary>
        /// Writes no arguments, so the request carries only the operation name. The reply is read
        /// as an entidades2 array.
        /// </summary>
        public virtual entidades2[] GetListaEntidades() {
            RemObjects.SDK.IMessage __localMessage = this.__GetMessage();
          __localMessage.InitializeRequestMessage(this.__ClientChannel, "WebService", this.__GetActiveInterfaceName(), "GetListaEntidades");
          __localMessage.FinalizeMessage();
          this.__ClientChannel.Dispatch(__localMessage);
          global::Client.Web.entidades2[] __localResult = (global::Client.Web.entidades2[])__localMessage.Read("Result", typeof(global::Client.Web.entidades2[]), RemObjects.SDK.StreamingFormat.Default);
          __localMessage.Clear();
          return __localResult;
        }
        
        /// <summary>
        /// Reads the reply as an FcvOP array from Dominio.Operacao.ObjetoValor rather than a
        /// Client.Web type. The global:: prefix stops the name from resolving to anything inside
        /// Client.Web.
        /// </summary>
        public virtual Dominio.Operacao.ObjetoValor.FcvOP[] GetListaLinhasTabelas() {
            RemObjects.SDK.IMessage __localMessage = this.__GetMessage();
          __localMessage.InitializeRequestMessage(this.__ClientChannel, "WebService", this.__GetActiveInterfaceName(), "GetListaLinhasTabelas");
          __localMessage.FinalizeMessage();
          this.__ClientChannel.Dispatch(__localMessage);
          global::Dominio.Operacao.ObjetoValor.FcvOP[] __localResult = (global::Dominio.Operacao.ObjetoValor.FcvOP[])__localMessage.Read("Result", typeof(global::Dominio.Operacao.ObjetoValor.FcvOP[]), RemObjects.SDK.StreamingFormat.Default);
          __localMessage.Clear();
          return __localResult;
        }
        
        /// <summary>
        /// Returns the same type as GetListaLinhasTabelas but first sends the finalizadas flag.
        /// Requests for true and false differ only in that one boolean field.
        /// </summary>
        public virtual Dominio.Operacao.ObjetoValor.FcvOP[] GetListaLinhasTabelasEstado(bool finalizadas) {
            RemObjects.SDK.IMessage __localMessage = this.__GetMessage();
          __localMessage.InitializeRequestMessage(this.__ClientChannel, "WebService", this.__GetActiveInterfaceName(), "GetListaLinhasTabelasEstado");
          __localMessage.WriteBoolean("finalizadas", finalizadas);
          __localMessage.FinalizeMessage();
          this.__ClientChannel.Dispatch(__localMessage);
          global::Dominio.Operacao.ObjetoValor.FcvOP[] __localResult = (global::Dominio.Operacao.ObjetoValor.FcvOP[])__localMessage.Read("Result", typeof(global::Dominio.Operacao.ObjetoValor.FcvOP[]), RemObjects.SDK.StreamingFormat.Default);
          __localMessage.Clear();
          return __localResult;
        }
        
        /// <summary>
        /// Another argument-free call; the reply is read as metadadosTabelas2[].
        /// </summary>
        public virtual metadadosTabelas2[] GetListaMetadados() {
            RemObjects.SDK.IMessage __localMessage = this.__GetMessage();
          __localMessage.InitializeRequestMessage(this.__ClientChannel, "WebService", this.__GetActiveInterfaceName(), "GetListaMetadados");
          __localMessage.FinalizeMessage();
          this.__ClientChannel.Dispatch(__localMessage);
          global::Client.Web.metadadosTabelas2[] __localResult = (global::Client.Web.metadadosTabelas2[])__localMessage.Read("Result", typeof(global::Client.Web.metadadosTabelas2[]), RemObjects.SDK.StreamingFormat.Default);
          __localMessage.Clear();
          return __localResult;
        }
        
        /// <summary>
        /// Sends codigoLinha, whose key starts with a lowercase letter, unlike the Cadastro keys;
        /// the key is sent exactly as written. The reply is read as linhasEntidadesFormas2[].
        /// </summary>
        public virtual linhasEntidadesFormas2[] GetListaEntidadesFormas(int codigoLinha) {
            RemObjects.SDK.IMessage __localMessage = this.__GetMessage();
          __localMessage.InitializeRequestMessage(this.__ClientChannel, "WebService", this.__GetActiveInterfaceName(), "GetListaEntidadesFormas");
          __localMessage.WriteInt32("codigoLinha", codigoLinha);
          __localMessage.FinalizeMessage();
          this.__ClientChannel.Dispatch(__localMessage);
          global::Client.Web.linhasEntidadesFormas2[] __localResult = (global::Client.Web.linhasEntidadesFormas2[])__localMessage.Read("Result", typeof(global::Client.Web.linhasEntidadesFormas2[]), RemObjects.SDK.StreamingFormat.Default);
          __localMessage.Clear();
          return __localResult;
        }
        
        /// <summary>
        /// Uses the same codigoLinha request as GetListaEntidadesFormas, but the operation name
        /// differs and the reply is read as linhasEnlacesItinerariosCoordenadas2[].
        /// </summary>
        public virtual linhasEnlacesItinerariosCoordenadas2[] GetListaEnlacesItinerariosCoordenadas(int codigoLinha) {
            RemObjects.SDK.IMessage __localMessage = this.__GetMessage();
          __localMessage.InitializeRequestMessage(this.__ClientChannel, "WebService", this.__GetActiveInterfaceName(), "GetListaEnlacesItinerariosCoordenadas");
          __localMessage.WriteInt32("codigoLinha", codigoLinha);
          __localMessage.FinalizeMessage();
          this.__ClientChannel.Dispatch(__localMessage);
          global::Client.Web.linhasEnlacesItinerariosCoordenadas2[] __localResult = (global::Client.Web.linhasEnlacesItinerariosCoordenadas2[])__localMessage.Read("Result", typeof(global::Client.Web.linhasEnlacesItinerariosCoordenadas2[]), RemObjects.SDK.StreamingFormat.Default);
          __localMessage.Clear();
          return __localResult;
        }
        
        /// <summary>
        /// Serializes the whole VeiculoAlarme with its declared type and expects no reply. The
        /// message is cleared straight after Dispatch.
        /// </summary>
        public virtual void FinalizarAlarme(Contexto.Operacao.Entidades.VeiculoAlarme alarme) {
            RemObjects.SDK.IMessage __localMessage = this.__GetMessage();
          __localMessage.InitializeRequestMessage(this.__ClientChannel, "WebService", this.__GetActiveInterfaceName(), "FinalizarAlarme");
          __localMessage.Write("alarme", alarme, typeof(global::Contexto.Operacao.Entidades.VeiculoAlarme), RemObjects.SDK.StreamingFormat.Default);
          __localMessage.FinalizeMessage();
          this.__ClientChannel.Dispatch(__localMessage);
          __localMessage.Clear();
        }
        
        /// <summary>
        /// Fetches one FcvOP by codigoLinhaTabela. Unlike the list methods, it reads with
        /// typeof(FcvOP) rather than the array type.
        /// </summary>
        public virtual Dominio.Operacao.ObjetoValor.FcvOP GetLinhaTabela(int codigoLinhaTabela) {
            RemObjects.SDK.IMessage __localMessage = this.__GetMessage();
          __localMessage.InitializeRequestMessage(this.__ClientChannel, "WebService", this.__GetActiveInterfaceName(), "GetLinhaTabela");
          __localMessage.WriteInt32("codigoLinhaTabela", codigoLinhaTabela);
          __localMessage.FinalizeMessage();
          this.__ClientChannel.Dispatch(__localMessage);
          global::Dominio.Operacao.ObjetoValor.FcvOP __localResult = (global::Dominio.Operacao.ObjetoValor.FcvOP)__localMessage.Read("Result", typeof(global::Dominio.Operacao.ObjetoValor.FcvOP), RemObjects.SDK.StreamingFormat.Default);
          __localMessage.Clear();
          return __localResult;
        }
        
        /// <summary>
        /// Sends only the parent alarm code and reads nothing back.
        /// </summary>
        public virtual void CancelarAlarmesDerivados(int CodigoAlarmePai) {
            RemObjects.SDK.IMessage __localMessage = this.__GetMessage();
          __localMessage.InitializeRequestMessage(this.__ClientChannel, "WebService", this.__GetActiveInterfaceName(), "CancelarAlarmesDerivados");
          __localMessage.WriteInt32("CodigoAlarmePai", CodigoAlarmePai);
          __localMessage.FinalizeMessage();
          this.__ClientChannel.Dispatch(__localMessage);
          __localMessage.Clear();
        }
        
        /// <summary>
        /// Sends the whole alarmes array in a single field, so one call carries every element.
        /// Nothing is read back.
        /// </summary>
        public virtual void CriarAlarmesComboio(Contexto.Operacao.Entidades.VeiculoAlarme[] alarmes) {
            RemObjects.SDK.IMessage __localMessage = this.__GetMessage();
          __localMessage.InitializeRequestMessage(this.__ClientChannel, "WebService", this.__GetActiveInterfaceName(), "CriarAlarmesComboio");
          __localMessage.Write("alarmes", alarmes, typeof(global::Contexto.Operacao.Entidades.VeiculoAlarme[]), RemObjects.SDK.StreamingFormat.Default);
          __localMessage.FinalizeMessage();
          this.__ClientChannel.Dispatch(__localMessage);
          __localMessage.Clear();
        }
    }
}
