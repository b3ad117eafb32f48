/*
 * Client-side asynchronous proxy for the TempoReal remote interface, built on the RemObjects SDK
 * and Data Abstract proxy base classes. Each remote operation is split in two. The Begin method
 * takes a message from the base class, addresses it to the "WebService" service with the active
 * interface name and the operation name, writes any arguments, finalizes it and hands it to the
 * client channel for asynchronous dispatch. The End method must receive the IAsyncResult returned
 * by the matching Begin call; it takes the reply message from it, reads the "Result" value where
 * the operation has one, and clears the message.
 */
using System;
using RemObjects.SDK;
using RemObjects.SDK.Server;
using RemObjects.SDK.Types;
using RemObjects.DataAbstract;
using RemObjects.DataAbstract.Attributes;
using RemObjects.DataAbstract.Schema;
using RemObjects.DataAbstract.Server;
using entidades2 = Client.Web.entidades2;
using metadadosTabelas2 = Client.Web.metadadosTabelas2;
using linhasEntidadesFormas2 = Client.Web.linhasEntidadesFormas2;
using linhasEnlacesItinerariosCoordenadas2 = Client.Web.linhasEnlacesItinerariosCoordenadas2;


namespace Client.Web
{
    /// <summary>
    /// Adds the TempoReal operations on top of the Data Abstract calls inherited from
    /// DataAbstractService_AsyncProxy; it declares no fields, so all message and channel state
    /// lives in the base class.
    /// </summary>
    public class TempoReal_AsyncProxy : DataAbstractService_AsyncProxy, ITempoReal_Async, IDataAbstractService_Async
    {
        /// <summary>
        /// The constructors only forward to the base class; the overloads differ in whether a
        /// message and channel or an IRemoteService is supplied, and whether an override interface
        /// name is given.
        /// </summary>
        public TempoReal_AsyncProxy(IMessage aMessage, IClientChannel aClientChannel, String aOverrideInterfaceName) : base(aMessage, aClientChannel, aOverrideInterfaceName)
        {
        }
        public TempoReal_AsyncProxy(IMessage aMessage, IClientChannel aClientChannel) : base(aMessage, aClientChannel)
        {
        }
        public TempoReal_AsyncProxy(IRemoteService aRemoteService, String aOverrideInterfaceName) : base(aRemoteService, aOverrideInterfaceName)
        {
        }
        public TempoReal_AsyncProxy(IRemoteService aRemoteService) : base(aRemoteService)
        {
        }
        /// <summary>
        /// Default interface name handed to the base class; the server resolves incoming calls by
        /// this name.
        /// </summary>
        protected override string __GetInterfaceName()
        {
            return "TempoReal";
        }
        public virtual IAsyncResult BeginGetListaEntidades(AsyncCallback __Callback, Object __UserData)
        {
            IMessage __Message = __GetMessage();
            // The service name is fixed as "WebService", while the interface name comes from
            // __GetActiveInterfaceName, so an override name given at construction can take effect;
            // the operation name string is what the server dispatches on.
            __Message.InitializeRequestMessage(__ClientChannel, "WebService", __GetActiveInterfaceName(), "GetListaEntidades");
            // No arguments are written for this operation, so the finalized request carries only
            // the addressing written above.
            __Message.FinalizeMessage();
            // The returned IAsyncResult is the handle the caller must later pass to
            // EndGetListaEntidades; __Callback and __UserData go to the channel unchanged.
            return __ClientChannel.AsyncDispatch(__Message, __Callback, __UserData);
        }
        
        public virtual entidades2[] EndGetListaEntidades(IAsyncResult __AsyncResult)
        {
            // The cast assumes the handle came from this proxy's channel; any other IAsyncResult
            // makes it throw InvalidCastException.
            IMessage __Message = ((IClientAsyncResult)__AsyncResult).Message;
            // Reads the reply field named "Result" in native streaming format; if the reply holds
            // null, the cast yields null rather than throwing.
            var __Result = (entidades2[])(__Message.Read("Result", typeof(entidades2[]), StreamingFormat.Native));
            // The message is cleared only after the value has been read, because the read pulls
            // from this message.
            __Message.Clear();
            return __Result;
        }
        
        public virtual IAsyncResult BeginGetListaLinhasTabelas(AsyncCallback __Callback, Object __UserData)
        {
            IMessage __Message = __GetMessage();
            __Message.InitializeRequestMessage(__ClientChannel, "WebService", __GetActiveInterfaceName(), "GetListaLinhasTabelas");
            __Message.FinalizeMessage();
            return __ClientChannel.AsyncDispatch(__Message, __Callback, __UserData);
        }

        /// <summary>
        /// Reply handling matches EndGetListaEntidades, except the result is typed as an FcvOP
        /// array.
        /// </summary>
        public virtual Dominio.Operacao.ObjetoValor.FcvOP[] EndGetListaLinhasTabelas(IAsyncResult __AsyncResult)
        {
            IMessage __Message = ((IClientAsyncResult)__AsyncResult).Message;
            var __Result = (Dominio.Operacao.ObjetoValor.FcvOP[])(__Message.Read("Result", typeof(Dominio.Operacao.ObjetoValor.FcvOP[]), StreamingFormat.Native));
            __Message.Clear();
            return __Result;
        }
        
        public virtual IAsyncResult BeginGetListaLinhasTabelasEstado(bool finalizadas, AsyncCallback __Callback, Object __UserData)
        {
            IMessage __Message = __GetMessage();
            __Message.InitializeRequestMessage(__ClientChannel, "WebService", __GetActiveInterfaceName(), "GetListaLinhasTabelasEstado");
            // The bool goes on the wire under the string "finalizadas", not under the C# parameter
            // name, so renaming one without the other compiles but changes what the server
            // receives.
            __Message.WriteBoolean("finalizadas", finalizadas);
            __Message.FinalizeMessage();
            return __ClientChannel.AsyncDispatch(__Message, __Callback, __UserData);
        }
        
        public virtual Dominio.Operacao.ObjetoValor.FcvOP[] EndGetListaLinhasTabelasEstado(IAsyncResult __AsyncResult)
        {
            IMessage __Message = ((IClientAsyncResult)__AsyncResult).Message;
            var __Result = (Dominio.Operacao.ObjetoValor.FcvOP[])(__Message.Read("Result", typeof(Dominio.Operacao.ObjetoValor.FcvOP[]), StreamingFormat.Native));
            __Message.Clear();
            return __Result;
        }
        
        public virtual IAsyncResult BeginGetListaMetadados(AsyncCallback __Callback, Object __UserData)
        {
            IMessage __Message = __GetMessage();
            __Message.InitializeRequestMessage(__ClientChannel, "WebService", __GetActiveInterfaceName(), "GetListaMetadados");
            __Message.FinalizeMessage();
            return __ClientChannel.AsyncDispatch(__Message, __Callback, __UserData);
        }
        
        public virtual metadadosTabelas2[] EndGetListaMetadados(IAsyncResult __AsyncResult)
        {
            IMessage __Message = ((IClientAsyncResult)__AsyncResult).Message;
            var __Result = (metadadosTabelas2[])(__Message.Read("Result", typeof(metadadosTabelas2[]), StreamingFormat.Native));
            __Message.Clear();
            return __Result;
        }
        
        public virtual IAsyncResult BeginGetListaEntidadesFormas(int codigoLinha, AsyncCallback __Callback, Object __UserData)
        {
            IMessage __Message = __GetMessage();
            __Message.InitializeRequestMessage(__ClientChannel, "WebService", __GetActiveInterfaceName(), "GetListaEntidadesFormas");
            // codigoLinha is sent as a 32-bit integer with no range check, so zero or negative
            // values reach the server as they are.
            __Message.WriteInt32("codigoLinha", codigoLinha);
            __Message.FinalizeMessage();
            return __ClientChannel.AsyncDispatch(__Message, __Callback, __UserData);
        }
        
        public virtual linhasEntidadesFormas2[] EndGetListaEntidadesFormas(IAsyncResult __AsyncResult)
        {
            IMessage __Message = ((IClientAsyncResult)__AsyncResult).Message;
            var __Result = (linhasEntidadesFormas2[])(__Message.Read("Result", typeof(linhasEntidadesFormas2[]), StreamingFormat.Native));
            __Message.Clear();
            return __Result;
        }
        
        public virtual IAsyncResult BeginGetListaEnlacesItinerariosCoordenadas(int codigoLinha, AsyncCallback __Callback, Object __UserData)
        {
            IMessage __Message = __GetMessage();
            __Message.InitializeRequestMessage(__ClientChannel, "WebService", __GetActiveInterfaceName(), "GetListaEnlacesItinerariosCoordenadas");
            // The same integer argument is sent, under the same wire name as in
            // BeginGetListaEntidadesFormas.
            __Message.WriteInt32("codigoLinha", codigoLinha);
            __Message.FinalizeMessage();
            return __ClientChannel.AsyncDispatch(__Message, __Callback, __UserData);
        }
        
        public virtual linhasEnlacesItinerariosCoordenadas2[] EndGetListaEnlacesItinerariosCoordenadas(IAsyncResult __AsyncResult)
        {
            IMessage __Message = ((IClientAsyncResult)__AsyncResult).Message;
            var __Result = (linhasEnlacesItinerariosCoordenadas2[])(__Message.Read("Result", typeof(linhasEnlacesItinerariosCoordenadas2[]), StreamingFormat.Native));
            __Message.Clear();
            return __Result;
        }
        
        public virtual IAsyncResult BeginFinalizarAlarme(Contexto.Operacao.Entidades.VeiculoAlarme alarme, AsyncCallback __Callback, Object __UserData)
        {
            IMessage __Message = __GetMessage();
            __Message.InitializeRequestMessage(__ClientChannel, "WebService", __GetActiveInterfaceName(), "FinalizarAlarme");
            // Complex arguments go through the general Write call with an explicit type and native
            // format, rather than through a typed method such as WriteInt32.
            __Message.Write("alarme", alarme, typeof(Contexto.Operacao.Entidades.VeiculoAlarme), StreamingFormat.Native);
            __Message.FinalizeMessage();
            return __ClientChannel.AsyncDispatch(__Message, __Callback, __UserData);
        }
        
        /// <summary>
        /// No reply value is read here; the End call only clears the message carried by the handle.
        /// </summary>
        public virtual void EndFinalizarAlarme(IAsyncResult __AsyncResult)
        {
            IMessage __Message = ((IClientAsyncResult)__AsyncResult).Message;
            __Message.Clear();
        }
        
        public virtual IAsyncResult BeginGetLinhaTabela(int codigoLinhaTabela, AsyncCallback __Callback, Object __UserData)
        {
            IMessage __Message = __GetMessage();
            __Message.InitializeRequestMessage(__ClientChannel, "WebService", __GetActiveInterfaceName(), "GetLinhaTabela");
            // The wire name here is "codigoLinhaTabela", which differs from the "codigoLinha" used
            // by the two operations above.
            __Message.WriteInt32("codigoLinhaTabela", codigoLinhaTabela);
            __Message.FinalizeMessage();
            return __ClientChannel.AsyncDispatch(__Message, __Callback, __UserData);
        }
        
        /// <summary>
        /// Unlike the list operations, the reply is a single FcvOP rather than an array.
        /// </summary>
        public virtual Dominio.Operacao.ObjetoValor.FcvOP EndGetLinhaTabela(IAsyncResult __AsyncResult)
        {
            IMessage __Message = ((IClientAsyncResult)__AsyncResult).Message;
            var __Result = (Dominio.Operacao.ObjetoValor.FcvOP)(__Message.Read("Result", typeof(Dominio.Operacao.ObjetoValor.FcvOP), StreamingFormat.Native));
            __Message.Clear();
            return __Result;
        }
        
        public virtual IAsyncResult BeginCancelarAlarmesDerivados(int CodigoAlarmePai, AsyncCallback __Callback, Object __UserData)
        {
            IMessage __Message = __GetMessage();
            __Message.InitializeRequestMessage(__ClientChannel, "WebService", __GetActiveInterfaceName(), "CancelarAlarmesDerivados");
            // The wire name keeps the capitalised form "CodigoAlarmePai", exactly as written in
            // the parameter name.
            __Message.WriteInt32("CodigoAlarmePai", CodigoAlarmePai);
            __Message.FinalizeMessage();
            return __ClientChannel.AsyncDispatch(__Message, __Callback, __UserData);
        }
        
        /// <summary>
        /// The reply carries no value, so the message is only cleared.
        /// </summary>
        public virtual void EndCancelarAlarmesDerivados(IAsyncResult __AsyncResult)
        {
            IMessage __Message = ((IClientAsyncResult)__AsyncResult).Message;
            __Message.Clear();
        }
        
        public virtual IAsyncResult BeginCriarAlarmesComboio(Contexto.Operacao.Entidades.VeiculoAlarme[] alarmes, AsyncCallback __Callback, Object __UserData)
        {
            IMessage __Message = __GetMessage();
            __Message.InitializeRequestMessage(__ClientChannel, "WebService", __GetActiveInterfaceName(), "CriarAlarmesComboio");
            // The whole array goes in one request under the name "alarmes", typed as a
            // VeiculoAlarme array; an empty array is written as is.
            __Message.Write("alarmes", alarmes, typeof(Contexto.Operacao.Entidades.VeiculoAlarme[]), StreamingFormat.Native);
            __Message.FinalizeMessage();
            return __ClientChannel.AsyncDispatch(__Message, __Callback, __UserData);
        }
        
        public virtual void EndCriarAlarmesComboio(IAsyncResult __AsyncResult)
        {
            // As with the other void operations, the handle's message is taken and cleared without
            // reading a result.
            IMessage __Message = ((IClientAsyncResult)__AsyncResult).Message;
            __Message.Clear();
        }
    }
}
