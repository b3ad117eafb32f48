/*
 * Client-side stub that turns each call on IBusClassesServico into a RemObjects SDK request
 * message and sends it over a client channel. Every method follows the same sequence: it takes a
 * message from __GetMessage and initializes it with "BusClasses", the active interface name and
 * its own method name. It then writes its array argument, if it has one, finalizes the message,
 * hands it to __ClientChannel.Dispatch and clears it. All methods return void and read nothing
 * back from the message after dispatch.
 */
using RemObjects.SDK;

namespace Client.Web {
   public class BusClassesServico_Proxy : RemObjects.SDK.Proxy, IBusClassesServico, RemObjects.SDK.IROService {
      /// <summary>
      /// Name used when no override is given. The two constructors that take aOverrideInterfaceName
      /// hand that name to the base Proxy, which can then report a different name through
      /// __GetActiveInterfaceName.
      /// </summary>
      protected override string __GetInterfaceName() {
         return "BusClassesServico";
      }

      /// <summary>
      /// Takes an explicit message and channel. The IRemoteService overloads below take a single
      /// remote-service object instead.
      /// </summary>
      public BusClassesServico_Proxy(RemObjects.SDK.IMessage aMessage, RemObjects.SDK.IClientChannel aClientChannel)
         : base(aMessage, aClientChannel) {}

      public BusClassesServico_Proxy(RemObjects.SDK.IMessage aMessage, RemObjects.SDK.IClientChannel aClientChannel, string aOverrideInterfaceName)
         : base(aMessage, aClientChannel, aOverrideInterfaceName) {}

      public BusClassesServico_Proxy(RemObjects.SDK.IRemoteService aRemoteService)
         : base(aRemoteService) {}

      public BusClassesServico_Proxy(RemObjects.SDK.IRemoteService aRemoteService, string aOverrideInterfaceName)
         : base(aRemoteService, aOverrideInterfaceName) {}

      /// <summary>
      /// Sends the whole array as one parameter named AtualizacoesHistorico, typed as
      /// linhasHistoricoAtualizacao2[], in the default streaming format. Clear comes after
      /// Dispatch, so the message is reset before the next call on this proxy.
      /// </summary>
      public virtual void AtualizarHistorico(linhasHistoricoAtualizacao2[] AtualizacoesHistorico) {
         RemObjects.SDK.IMessage localMessage = __GetMessage();
         localMessage.InitializeRequestMessage((RemObjects.SDK.IChannel)__ClientChannel, "BusClasses", __GetActiveInterfaceName(), "AtualizarHistorico");
         localMessage.Write("AtualizacoesHistorico", AtualizacoesHistorico, typeof(linhasHistoricoAtualizacao2[]), RemObjects.SDK.StreamingFormat.Default);
         localMessage.FinalizeMessage();
         __ClientChannel.Dispatch(localMessage);
         localMessage.Clear();
      }

      public virtual void AtualizarTabelasLinhas(linhaTabelaAtualizacao2[] AtualizacoesTabelasLinhas) {
         RemObjects.SDK.IMessage localMessage = __GetMessage();
         localMessage.InitializeRequestMessage((RemObjects.SDK.IChannel)__ClientChannel, "BusClasses", __GetActiveInterfaceName(), "AtualizarTabelasLinhas");
         localMessage.Write("AtualizacoesTabelasLinhas", AtualizacoesTabelasLinhas, typeof(linhaTabelaAtualizacao2[]), RemObjects.SDK.StreamingFormat.Default);
         localMessage.FinalizeMessage();
         __ClientChannel.Dispatch(localMessage);
         localMessage.Clear();
      }

      public virtual void InformarNovosAlarmesBus(avisoNovosAlarmesBus2[] ListaProcessadaBus) {
         RemObjects.SDK.IMessage localMessage = __GetMessage();
         localMessage.InitializeRequestMessage((RemObjects.SDK.IChannel)__ClientChannel, "BusClasses", __GetActiveInterfaceName(), "InformarNovosAlarmesBus");
         localMessage.Write("ListaProcessadaBus", ListaProcessadaBus, typeof(avisoNovosAlarmesBus2[]), RemObjects.SDK.StreamingFormat.Default);
         localMessage.FinalizeMessage();
         __ClientChannel.Dispatch(localMessage);
         localMessage.Clear();
      }

      /// <summary>
      /// Takes no parameters, so the request goes straight from initialization to FinalizeMessage.
      /// </summary>
      public virtual void InformarLinhasTabelas_Del_Add() {
         RemObjects.SDK.IMessage localMessage = __GetMessage();
         localMessage.InitializeRequestMessage((RemObjects.SDK.IChannel)__ClientChannel, "BusClasses", __GetActiveInterfaceName(), "InformarLinhasTabelas_Del_Add");
         localMessage.FinalizeMessage();
         __ClientChannel.Dispatch(localMessage);
         localMessage.Clear();
      }

      /// <summary>
      /// The remote method is named by the literal string, so renaming this C# method does not
      /// change what is requested.
      /// </summary>
      public virtual void RecarragarLinhasTabelas() {
         RemObjects.SDK.IMessage localMessage = __GetMessage();
         localMessage.InitializeRequestMessage((RemObjects.SDK.IChannel)__ClientChannel, "BusClasses", __GetActiveInterfaceName(), "RecarragarLinhasTabelas");
         localMessage.FinalizeMessage();
         __ClientChannel.Dispatch(localMessage);
         localMessage.Clear();
      }
   }
}
