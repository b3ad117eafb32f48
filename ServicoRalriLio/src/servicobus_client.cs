/*
 * Defines the asynchronous client for the servicoBus interface on the RemObjects SDK, plus a small
 * monitor wrapper used to wait for connection events. Each Begin method takes a message from the
 * proxy and initializes it with the service name, interface and remote method. It then writes the
 * parameters by name, finalizes the message, hands it to the client channel's AsyncDispatch and
 * returns the IAsyncResult. The matching End method must receive that same result: it casts it to
 * IClientAsyncResult to reach the reply message, reads the named "Result" value where the call
 * returns one, and clears the message. Lock only works when the caller already holds a lock on the
 * same instance, as Monitor requires.
 */
using RemObjects.SDK;
using RemObjects.SDK.Server;
using RemObjects.SDK.Types;
using System;

namespace ServicoRalriLio
{
	/// <summary>
	/// Every remote method gets a Begin/End pair following the same pattern.
	/// </summary>
	public class servicoBus_AsyncProxy : AsyncProxy, IservicoBus_Async
	{

    public servicoBus_AsyncProxy(IMessage aMessage, IClientChannel aClientChannel)
      : base(aMessage, aClientChannel)
    {
    }

    /// <summary>
    /// Passes aOverrideInterfaceName to AsyncProxy. Request messages use __GetActiveInterfaceName
    /// rather than the fixed name returned below.
    /// </summary>
    public servicoBus_AsyncProxy(IMessage aMessage, IClientChannel aClientChannel, string aOverrideInterfaceName)
      : base(aMessage, aClientChannel, aOverrideInterfaceName)
    {
    }

    public servicoBus_AsyncProxy(IRemoteService aRemoteService)
      : base(aRemoteService)
    {
    }

    public servicoBus_AsyncProxy(IRemoteService aRemoteService, string aOverrideInterfaceName)
      : base(aRemoteService, aOverrideInterfaceName)
    {
    }

    /// <summary>
    /// Fixed interface name reported to the base class.
    /// </summary>
    protected override string __GetInterfaceName()
    {
      return "servicoBus";
    }

    public virtual IAsyncResult BeginrecebeHistorico(VeiculoBus[] ListaVeiculosParam, AsyncCallback __Callback, object __UserData)
    {
      IMessage __Message = this.__GetMessage();
      // "servidorBus" goes ahead of the interface name, and "recebeHistorico" is the remote
      // method; the same four-part call opens every request below.
      __Message.InitializeRequestMessage(__ClientChannel, "servidorBus", __GetActiveInterfaceName(), "recebeHistorico");
      // Writes the array under the parameter name the server expects, typed as VeiculoBus[] for
      // serialization.
      __Message.Write("ListaVeiculosParam", ListaVeiculosParam, typeof(VeiculoBus[]), 0);
      __Message.FinalizeMessage();
      return __ClientChannel.AsyncDispatch(__Message, __Callback, __UserData);
    }

    /// <summary>
    /// The remote method has no result, so End only releases the reply message.
    /// </summary>
    public virtual void EndrecebeHistorico(IAsyncResult __AsyncResult)
    {
      IMessage __Message = ((IClientAsyncResult)__AsyncResult).Message;
      __Message.Clear();
    }

    public virtual IAsyncResult BegincarregarLinhasTabelas(int codigoLinhaTabela, AsyncCallback __Callback, object __UserData)
    {
      IMessage __Message = this.__GetMessage();
      __Message.InitializeRequestMessage(__ClientChannel, "servidorBus", __GetActiveInterfaceName(), "carregarLinhasTabelas");
      // Int32 parameters go through WriteInt32 instead of the typed Write used for arrays.
      __Message.WriteInt32("codigoLinhaTabela", codigoLinhaTabela);
      __Message.FinalizeMessage();
      return __ClientChannel.AsyncDispatch(__Message, __Callback, __UserData);
    }

    public virtual linhaTabela[] EndcarregarLinhasTabelas(IAsyncResult __AsyncResult)
    {
      IMessage __Message = ((IClientAsyncResult)__AsyncResult).Message;
      // Reads the reply field named "Result" and casts it, so a reply of another type throws
      // InvalidCastException here.
      linhaTabela[] __Result = (linhaTabela[])__Message.Read("Result", typeof(linhaTabela[]), 0);
      __Message.Clear();
      return __Result;
    }

    /// <summary>
    /// Calls without parameters finalize the message straight after initializing it.
    /// </summary>
    public virtual IAsyncResult BegincarregarLinhasTabelasPk(AsyncCallback __Callback, object __UserData)
    {
      IMessage __Message = this.__GetMessage();
      __Message.InitializeRequestMessage(__ClientChannel, "servidorBus", __GetActiveInterfaceName(), "carregarLinhasTabelasPk");
      __Message.FinalizeMessage();
      return __ClientChannel.AsyncDispatch(__Message, __Callback, __UserData);
    }

    public virtual LinhasTabelasAtualizacao[] EndcarregarLinhasTabelasPk(IAsyncResult __AsyncResult)
    {
      IMessage __Message = ((IClientAsyncResult)__AsyncResult).Message;
      LinhasTabelasAtualizacao[] __Result = (LinhasTabelasAtualizacao[])__Message.Read("Result", typeof(LinhasTabelasAtualizacao[]), 0);
      __Message.Clear();
      return __Result;
    }

    public virtual IAsyncResult BeginverificaLinhaTabela_Del_Add(AsyncCallback __Callback, object __UserData)
    {
      IMessage __Message = this.__GetMessage();
      __Message.InitializeRequestMessage(__ClientChannel, "servidorBus", __GetActiveInterfaceName(), "verificaLinhaTabela_Del_Add");
      __Message.FinalizeMessage();
      return __ClientChannel.AsyncDispatch(__Message, __Callback, __UserData);
    }

    public virtual bool EndverificaLinhaTabela_Del_Add(IAsyncResult __AsyncResult)
    {
      IMessage __Message = ((IClientAsyncResult)__AsyncResult).Message;
      // Boolean results use ReadBoolean rather than Read with a type.
      bool __Result = __Message.ReadBoolean("Result");
      __Message.Clear();
      return __Result;
    }

    public virtual IAsyncResult BegincarregarMetadadosTabelasCampos(AsyncCallback __Callback, object __UserData)
    {
      IMessage __Message = this.__GetMessage();
      __Message.InitializeRequestMessage(__ClientChannel, "servidorBus", __GetActiveInterfaceName(), "carregarMetadadosTabelasCampos");
      __Message.FinalizeMessage();
      return __ClientChannel.AsyncDispatch(__Message, __Callback, __UserData);
    }

    public virtual metadadosTabelas[] EndcarregarMetadadosTabelasCampos(IAsyncResult __AsyncResult)
    {
      IMessage __Message = ((IClientAsyncResult)__AsyncResult).Message;
      metadadosTabelas[] __Result = (metadadosTabelas[])__Message.Read("Result", typeof(metadadosTabelas[]), 0);
      __Message.Clear();
      return __Result;
    }

    public virtual IAsyncResult BeginAtualizaFcv(int codigoFcv, AsyncCallback __Callback, object __UserData)
    {
      IMessage __Message = this.__GetMessage();
      __Message.InitializeRequestMessage(__ClientChannel, "servidorBus", __GetActiveInterfaceName(), "AtualizaFcv");
      __Message.WriteInt32("codigoFcv", codigoFcv);
      __Message.FinalizeMessage();
      return __ClientChannel.AsyncDispatch(__Message, __Callback, __UserData);
    }

    /// <summary>
    /// No result to read; only clears the message.
    /// </summary>
    public virtual void EndAtualizaFcv(IAsyncResult __AsyncResult)
    {
      IMessage __Message = ((IClientAsyncResult)__AsyncResult).Message;
      __Message.Clear();
    }

    public virtual IAsyncResult BegingetAll_ListasAtualizacoes(AsyncCallback __Callback, object __UserData)
    {
      IMessage __Message = this.__GetMessage();
      __Message.InitializeRequestMessage(__ClientChannel, "servidorBus", __GetActiveInterfaceName(), "getAll_ListasAtualizacoes");
      __Message.FinalizeMessage();
      return __ClientChannel.AsyncDispatch(__Message, __Callback, __UserData);
    }

    public virtual acumulaAtualizacoes EndgetAll_ListasAtualizacoes(IAsyncResult __AsyncResult)
    {
      IMessage __Message = ((IClientAsyncResult)__AsyncResult).Message;
      acumulaAtualizacoes __Result = (acumulaAtualizacoes)__Message.Read("Result", typeof(acumulaAtualizacoes), 0);
      __Message.Clear();
      return __Result;
    }

	}
}

namespace ServicoRalriLio.Sync
{
  /// <summary>
  /// Thin wrapper over Monitor that uses the instance itself as the monitor object. Callers must
  /// hold lock on this same instance, or Monitor throws SynchronizationLockException.
  /// </summary>
  public class Lock
  {
    public void Wait()
    {
      // Releases the lock and blocks until another thread calls Notify or NotifyAll on this
      // instance, then reacquires the lock before returning.
      System.Threading.Monitor.Wait(this);
    }
    public void Wait(int timeout)
    {
      // timeout is in milliseconds. The bool returned by Monitor.Wait is discarded, so callers
      // cannot tell a timeout from a pulse.
      System.Threading.Monitor.Wait(this, timeout);
    }
    public void Notify()
    {
      // Wakes only one waiting thread; a pulse sent with no waiter is lost.
      System.Threading.Monitor.Pulse(this);
    }
    public void NotifyAll()
    {
      // Wakes every thread waiting on this instance.
      System.Threading.Monitor.PulseAll(this);
    }
  }
}
