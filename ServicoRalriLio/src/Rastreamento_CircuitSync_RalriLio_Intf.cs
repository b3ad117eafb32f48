/*
 * Client-side calls to a remote service through the RemObjects SDK. The proxy class turns each of
 * five operations into a one-way request, and a small factory hands the proxy out typed as
 * IBusClassesServico. Every operation runs the same fixed sequence on one message object:
 * initialize the request with the channel, "BusClasses", the active interface name and the
 * operation name; write the array argument if there is one; finalize; dispatch through the client
 * channel; clear. No operation reads anything back after Dispatch, so callers get no result, only
 * whatever exception the channel raises.
 */
namespace ServicoRalriLio
{
	using RemObjects.SDK;
	using RemObjects.SDK.Types;
	
	public class BusClassesServico_Proxy : Proxy, ServicoRalriLio.IBusClassesServico , IROService
	{
		public BusClassesServico_Proxy(IMessage aMessage, IClientChannel aClientChannel)
			: base(aMessage, aClientChannel)
		{
		}
		
		/// <summary>
		/// The override name goes to the base Proxy; the requests below ask
		/// __GetActiveInterfaceName for the interface name instead of using the fixed name returned
		/// by __GetInterfaceName directly.
		/// </summary>
		public BusClassesServico_Proxy(IMessage aMessage, IClientChannel aClientChannel, string aOverrideInterfaceName)
			: base(aMessage, aClientChannel, aOverrideInterfaceName)
		{
		}
		
		public BusClassesServico_Proxy(IRemoteService aRemoteService)
			: base(aRemoteService)
		{
		}
		
		public BusClassesServico_Proxy(IRemoteService aRemoteService, string aOverrideInterfaceName)
			: base(aRemoteService, aOverrideInterfaceName)
		{
		}
		
		protected override string __GetInterfaceName()
		{
			return "BusClassesServico";
		}
		
		
		public virtual void AtualizarHistorico(ServicoRalriLio.linhasHistoricoAtualizacao[] AtualizacoesHistorico)
		{
			IMessage lRequest = this.__GetMessage();
			// Initialization must come before Write and FinalizeMessage. The operation string,
			// together with the interface name, selects the remote method, so it must match the
			// server's method name exactly.
			lRequest.InitializeRequestMessage(this.__ClientChannel, "BusClasses", this.__GetActiveInterfaceName(), "AtualizarHistorico");
			
			// The whole array goes under the parameter name in Native format, so each element is
			// streamed as its own complex type.
			lRequest.Write("AtualizacoesHistorico", AtualizacoesHistorico, typeof(ServicoRalriLio.linhasHistoricoAtualizacao[]), RemObjects.SDK.StreamingFormat.Native);
			
			lRequest.FinalizeMessage();
		
			this.__ClientChannel.Dispatch(lRequest);	
			
			// Clear resets the message after a normal dispatch, and it is reached only if Dispatch
			// did not throw.
			lRequest.Clear();
		}

		public virtual void AtualizarTabelasLinhas(ServicoRalriLio.linhaTabelaAtualizacao[] AtualizacoesTabelasLinhas)
		{
			IMessage lRequest = this.__GetMessage();
			lRequest.InitializeRequestMessage(this.__ClientChannel, "BusClasses", this.__GetActiveInterfaceName(), "AtualizarTabelasLinhas");
			
			lRequest.Write("AtualizacoesTabelasLinhas", AtualizacoesTabelasLinhas, typeof(ServicoRalriLio.linhaTabelaAtualizacao[]), RemObjects.SDK.StreamingFormat.Native);
			
			lRequest.FinalizeMessage();
		
			this.__ClientChannel.Dispatch(lRequest);	
			
			lRequest.Clear();
		}

		public virtual void InformarNovosAlarmesBus(ServicoRalriLio.avisoNovosAlarmesBus[] ListaProcessadaBus)
		{
			IMessage lRequest = this.__GetMessage();
			lRequest.InitializeRequestMessage(this.__ClientChannel, "BusClasses", this.__GetActiveInterfaceName(), "InformarNovosAlarmesBus");
			
			lRequest.Write("ListaProcessadaBus", ListaProcessadaBus, typeof(ServicoRalriLio.avisoNovosAlarmesBus[]), RemObjects.SDK.StreamingFormat.Native);
			
			lRequest.FinalizeMessage();
		
			this.__ClientChannel.Dispatch(lRequest);	
			
			lRequest.Clear();
		}

		public virtual void InformarLinhasTabelas_Del_Add()
		{
			IMessage lRequest = this.__GetMessage();
			// Parameterless operations go straight from initialization to FinalizeMessage, so the
			// request carries only the routing names.
			lRequest.InitializeRequestMessage(this.__ClientChannel, "BusClasses", this.__GetActiveInterfaceName(), "InformarLinhasTabelas_Del_Add");
			lRequest.FinalizeMessage();
		
			this.__ClientChannel.Dispatch(lRequest);	
			
			lRequest.Clear();
		}

		public virtual void RecarragarLinhasTabelas()
		{
			IMessage lRequest = this.__GetMessage();
			lRequest.InitializeRequestMessage(this.__ClientChannel, "BusClasses", this.__GetActiveInterfaceName(), "RecarragarLinhasTabelas");
			lRequest.FinalizeMessage();
		
			this.__ClientChannel.Dispatch(lRequest);	
			
			lRequest.Clear();
		}


	}


	/// <summary>
	/// CoBusClassesServico is the CoClass for the Service Interface IBusClassesServico
	/// </summary>
	public class CoBusClassesServico
	{
		/// <summary>
		/// Each factory call builds a new proxy and returns it cast to the interface, so callers
		/// depend only on IBusClassesServico.
		/// </summary>
		public static IBusClassesServico Create(IMessage aMessage, IClientChannel aClientChannel)
		{
			return ((IBusClassesServico)(new ServicoRalriLio.BusClassesServico_Proxy(aMessage, aClientChannel)));
		}
		
		
		public static IBusClassesServico Create(IRemoteService aRemoteService)
		{
			return ((IBusClassesServico)(new ServicoRalriLio.BusClassesServico_Proxy(aRemoteService)));
		}
		
		
	}
}
