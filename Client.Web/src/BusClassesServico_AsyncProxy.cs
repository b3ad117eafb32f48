/*
 * Sends the remote service's calls asynchronously from the client. Each Begin method builds a
 * request message, writes any array argument into it, finalizes it and passes it to the client
 * channel's AsyncDispatch. AsyncDispatch returns the IAsyncResult that the caller later gives to
 * the matching End method. Each End method pulls the message back out of that result and clears
 * it, and none of them reads a reply value. The caller must therefore call Begin first and pass
 * the same IAsyncResult, unchanged, to its End.
 */
#pragma warning disable 1591

namespace Client.Web {
  using System;
  using RemObjects.SDK;
  using RemObjects.SDK.Types;
  
  
  public class BusClassesServico_AsyncProxy : AsyncProxy, IBusClassesServico_Async {
    
    public BusClassesServico_AsyncProxy(IMessage aMessage, IClientChannel aClientChannel) : 
            base(aMessage, aClientChannel) {
    }
    
    public BusClassesServico_AsyncProxy(IMessage aMessage, IClientChannel aClientChannel, String aOverrideInterfaceName) : 
            base(aMessage, aClientChannel, aOverrideInterfaceName) {
    }
    
    public BusClassesServico_AsyncProxy(IRemoteService aRemoteService) : 
            base(aRemoteService) {
    }
    
    public BusClassesServico_AsyncProxy(IRemoteService aRemoteService, String aOverrideInterfaceName) : 
            base(aRemoteService, aOverrideInterfaceName) {
    }
    
    /// <summary>
    /// Returns the fixed interface name for this proxy. The constructors that take
    /// aOverrideInterfaceName only pass that name to the base class. Requests get their interface
    /// name from __GetActiveInterfaceName, not directly from this method.
    /// </summary>
    protected override string __GetInterfaceName() {
      return @"BusClassesServico";
    }
    
    public virtual System.IAsyncResult BeginAtualizarHistorico(linhasHistoricoAtualizacao2[] AtualizacoesHistorico, AsyncCallback __Callback, object __UserData) {
      var __msg = this.__GetMessage();
      // The message is tagged with the literal "BusClasses", the active interface name and the
      // operation name. The array argument is written after this setup and before FinalizeMessage
      // closes the message for dispatch.
      __msg.InitializeRequestMessage(__ClientChannel, @"BusClasses", this.__GetActiveInterfaceName(), @"AtualizarHistorico");
      __msg.Write(@"AtualizacoesHistorico", AtualizacoesHistorico, typeof(linhasHistoricoAtualizacao2[]), StreamingFormat.Default);
      __msg.FinalizeMessage();
      return __ClientChannel.AsyncDispatch(__msg, __Callback, __UserData);
    }
    
    public virtual void EndAtualizarHistorico(System.IAsyncResult __AsyncResult) {
      // The cast throws InvalidCastException if the result does not implement IClientAsyncResult.
      // That happens when it did not come from this channel's AsyncDispatch.
      var __msg = ((IClientAsyncResult)__AsyncResult).Message;
      __msg.Clear();
    }
    
    public virtual System.IAsyncResult BeginAtualizarTabelasLinhas(linhaTabelaAtualizacao2[] AtualizacoesTabelasLinhas, AsyncCallback __Callback, object __UserData) {
      var __msg = this.__GetMessage();
      __msg.InitializeRequestMessage(__ClientChannel, @"BusClasses", this.__GetActiveInterfaceName(), @"AtualizarTabelasLinhas");
      __msg.Write(@"AtualizacoesTabelasLinhas", AtualizacoesTabelasLinhas, typeof(linhaTabelaAtualizacao2[]), StreamingFormat.Default);
      __msg.FinalizeMessage();
      return __ClientChannel.AsyncDispatch(__msg, __Callback, __UserData);
    }
    
    public virtual void EndAtualizarTabelasLinhas(System.IAsyncResult __AsyncResult) {
      var __msg = ((IClientAsyncResult)__AsyncResult).Message;
      __msg.Clear();
    }
    
    public virtual System.IAsyncResult BeginInformarNovosAlarmesBus(avisoNovosAlarmesBus2[] ListaProcessadaBus, AsyncCallback __Callback, object __UserData) {
      var __msg = this.__GetMessage();
      __msg.InitializeRequestMessage(__ClientChannel, @"BusClasses", this.__GetActiveInterfaceName(), @"InformarNovosAlarmesBus");
      __msg.Write(@"ListaProcessadaBus", ListaProcessadaBus, typeof(avisoNovosAlarmesBus2[]), StreamingFormat.Default);
      __msg.FinalizeMessage();
      return __ClientChannel.AsyncDispatch(__msg, __Callback, __UserData);
    }
    
    public virtual void EndInformarNovosAlarmesBus(System.IAsyncResult __AsyncResult) {
      var __msg = ((IClientAsyncResult)__AsyncResult).Message;
      __msg.Clear();
    }
    
    /// <summary>
    /// This operation takes no arguments, so the message carries only its initialization data
    /// before it is finalized.
    /// </summary>
    public virtual System.IAsyncResult BeginInformarLinhasTabelas_Del_Add(AsyncCallback __Callback, object __UserData) {
      var __msg = this.__GetMessage();
      __msg.InitializeRequestMessage(__ClientChannel, @"BusClasses", this.__GetActiveInterfaceName(), @"InformarLinhasTabelas_Del_Add");
      __msg.FinalizeMessage();
      return __ClientChannel.AsyncDispatch(__msg, __Callback, __UserData);
    }
    
    public virtual void EndInformarLinhasTabelas_Del_Add(System.IAsyncResult __AsyncResult) {
      var __msg = ((IClientAsyncResult)__AsyncResult).Message;
      __msg.Clear();
    }
    
    /// <summary>
    /// Like InformarLinhasTabelas_Del_Add, this call takes no arguments and sends a message with
    /// only initialization data.
    /// </summary>
    public virtual System.IAsyncResult BeginRecarragarLinhasTabelas(AsyncCallback __Callback, object __UserData) {
      var __msg = this.__GetMessage();
      __msg.InitializeRequestMessage(__ClientChannel, @"BusClasses", this.__GetActiveInterfaceName(), @"RecarragarLinhasTabelas");
      __msg.FinalizeMessage();
      return __ClientChannel.AsyncDispatch(__msg, __Callback, __UserData);
    }
    
    /// <summary>
    /// The End method only clears the message. Any server-side outcome reaches the caller through
    /// the channel, not through a value returned here.
    /// </summary>
    public virtual void EndRecarragarLinhasTabelas(System.IAsyncResult __AsyncResult) {
      var __msg = ((IClientAsyncResult)__AsyncResult).Message;
      __msg.Clear();
    }
  }
}
#pragma warning restore 1591
