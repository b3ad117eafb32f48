/*
 * Client-side asynchronous proxies for two remote interfaces, Cadastro and ServiceLogin, built on
 * the RemObjects SDK message and channel types. Each remote operation is split into a Begin method
 * and an End method. Begin takes a message from __GetMessage and initializes it as a request
 * naming the service "WebService", the active interface and the operation. It then writes the
 * arguments under fixed parameter names, finalizes the message and dispatches it on the client
 * channel, returning an IAsyncResult. End takes that IAsyncResult, pulls the reply message from
 * it, reads the value named "Result" and clears the message.
 */
namespace Client.Web {
  using System;
  using RemObjects.SDK;
  using RemObjects.SDK.Types;
  using RemObjects.SDK.Server;
  using RemObjects.DataAbstract;
  using RemObjects.DataAbstract.Server;
  using RemObjects.SDK.Helpers;
  
  
  
  /// <summary>
  /// Proxy for the Cadastro interface. Each operation writes its parameters by name, so the names
  /// and the operation strings written here must match the server's definition of the interface.
  /// </summary>
  public class Cadastro_AsyncProxy : RemObjects.DataAbstract.Server.DataAbstractService_AsyncProxy, ICadastro_Async {
    
    /// <summary>
    /// Hands an existing message and channel to the base class; the Begin methods later reach them
    /// through __GetMessage and __ClientChannel.
    /// </summary>
    public Cadastro_AsyncProxy(RemObjects.SDK.IMessage aMessage, RemObjects.SDK.IClientChannel aClientChannel) : 
        base(aMessage, aClientChannel) {
    }
    
    /// <summary>
    /// Same as above, but also passes aOverrideInterfaceName to the base class.
    /// </summary>
    public Cadastro_AsyncProxy(RemObjects.SDK.IMessage aMessage, RemObjects.SDK.IClientChannel aClientChannel, string aOverrideInterfaceName) : 
        base(aMessage, aClientChannel, aOverrideInterfaceName) {
    }
    
    /// <summary>
    /// Takes the message and channel from an IRemoteService instead of passing them separately.
    /// </summary>
    public Cadastro_AsyncProxy(RemObjects.SDK.IRemoteService aRemoteService) : 
        base(aRemoteService) {
    }
    
    public Cadastro_AsyncProxy(RemObjects.SDK.IRemoteService aRemoteService, string aOverrideInterfaceName) : 
        base(aRemoteService, aOverrideInterfaceName) {
    }
    
    /// <summary>
    /// Interface name reported to the base class; the requests themselves take their name from
    /// __GetActiveInterfaceName.
    /// </summary>
    protected override string __GetInterfaceName() {
      return "Cadastro";
    }
    
    /// <summary>
    /// Sends BuscaSetor with Empresa and then CodigoUsuario as 32-bit integers; __Callback and
    /// __UserData are passed untouched to the channel's asynchronous dispatch.
    /// </summary>
    public virtual System.IAsyncResult BeginBuscaSetor(int Empresa, int CodigoUsuario, System.AsyncCallback __Callback, object __UserData) {
      RemObjects.SDK.IMessage __Message = this.__GetMessage();
      // Must come before any Write call, since it sets up the request header with the service,
      // interface and operation names.
      __Message.InitializeRequestMessage(__ClientChannel, "WebService", __GetActiveInterfaceName(), "BuscaSetor");
      __Message.WriteInt32("Empresa", Empresa);
      __Message.WriteInt32("CodigoUsuario", CodigoUsuario);
      // All parameters have to be written before this call.
      __Message.FinalizeMessage();
      // Returns a handle at once; the reply is read later, in EndBuscaSetor.
      return this.__ClientChannel.AsyncDispatch(__Message, __Callback, __UserData);
    }
    
    /// <summary>
    /// Completes BuscaSetor. The IAsyncResult must be the one returned by BeginBuscaSetor; anything
    /// that is not an IClientAsyncResult makes the cast throw InvalidCastException.
    /// </summary>
    public virtual TGSetor[] EndBuscaSetor(System.IAsyncResult __AsyncResult) {
      RemObjects.SDK.IMessage __Message = ((RemObjects.SDK.IClientAsyncResult)(__AsyncResult)).Message;
      // Deserializes the reply's "Result" as a TGSetor array with the default streaming format.
      TGSetor[] __Result = ((TGSetor[])(__Message.Read("Result", typeof(TGSetor[]), RemObjects.SDK.StreamingFormat.Default)));
      // Cleared only once __Result holds the value, since the read has to happen first.
      __Message.Clear();
      return __Result;
    }
    
    /// <summary>
    /// Single-parameter request: only CodigoSetor is sent.
    /// </summary>
    public virtual System.IAsyncResult BeginBuscaRota(int CodigoSetor, System.AsyncCallback __Callback, object __UserData) {
      RemObjects.SDK.IMessage __Message = this.__GetMessage();
      __Message.InitializeRequestMessage(__ClientChannel, "WebService", __GetActiveInterfaceName(), "BuscaRota");
      __Message.WriteInt32("CodigoSetor", CodigoSetor);
      __Message.FinalizeMessage();
      return this.__ClientChannel.AsyncDispatch(__Message, __Callback, __UserData);
    }
    
    /// <summary>
    /// Returns a TGRota array, read the same way as in EndBuscaSetor.
    /// </summary>
    public virtual TGRota[] EndBuscaRota(System.IAsyncResult __AsyncResult) {
      RemObjects.SDK.IMessage __Message = ((RemObjects.SDK.IClientAsyncResult)(__AsyncResult)).Message;
      TGRota[] __Result = ((TGRota[])(__Message.Read("Result", typeof(TGRota[]), RemObjects.SDK.StreamingFormat.Default)));
      __Message.Clear();
      return __Result;
    }
    
    /// <summary>
    /// Same argument pair as BeginBuscaSetor, Empresa then CodigoUsuario, but addresses the
    /// BuscarVeiculo operation.
    /// </summary>
    public virtual System.IAsyncResult BeginBuscarVeiculo(int Empresa, int CodigoUsuario, System.AsyncCallback __Callback, object __UserData) {
      RemObjects.SDK.IMessage __Message = this.__GetMessage();
      __Message.InitializeRequestMessage(__ClientChannel, "WebService", __GetActiveInterfaceName(), "BuscarVeiculo");
      __Message.WriteInt32("Empresa", Empresa);
      __Message.WriteInt32("CodigoUsuario", CodigoUsuario);
      __Message.FinalizeMessage();
      return this.__ClientChannel.AsyncDispatch(__Message, __Callback, __UserData);
    }
    
    /// <summary>
    /// The reply is read as a TRotasVeiculo array.
    /// </summary>
    public virtual TRotasVeiculo[] EndBuscarVeiculo(System.IAsyncResult __AsyncResult) {
      RemObjects.SDK.IMessage __Message = ((RemObjects.SDK.IClientAsyncResult)(__AsyncResult)).Message;
      TRotasVeiculo[] __Result = ((TRotasVeiculo[])(__Message.Read("Result", typeof(TRotasVeiculo[]), RemObjects.SDK.StreamingFormat.Default)));
      __Message.Clear();
      return __Result;
    }
    
    /// <summary>
    /// Sends a vehicle code plus a time window as two DateTime values, Inicio written before Fim;
    /// the proxy passes both as given and does not compare them.
    /// </summary>
    public virtual System.IAsyncResult BeginBuscarHistoricoVeiculo(int CodigoVeiculo, System.DateTime Inicio, System.DateTime Fim, System.AsyncCallback __Callback, object __UserData) {
      RemObjects.SDK.IMessage __Message = this.__GetMessage();
      __Message.InitializeRequestMessage(__ClientChannel, "WebService", __GetActiveInterfaceName(), "BuscarHistoricoVeiculo");
      __Message.WriteInt32("CodigoVeiculo", CodigoVeiculo);
      __Message.WriteDateTime("Inicio", Inicio);
      __Message.WriteDateTime("Fim", Fim);
      __Message.FinalizeMessage();
      return this.__ClientChannel.AsyncDispatch(__Message, __Callback, __UserData);
    }
    
    /// <summary>
    /// Unlike the list queries, this reads a single TGRota rather than an array.
    /// </summary>
    public virtual TGRota EndBuscarHistoricoVeiculo(System.IAsyncResult __AsyncResult) {
      RemObjects.SDK.IMessage __Message = ((RemObjects.SDK.IClientAsyncResult)(__AsyncResult)).Message;
      TGRota __Result = ((TGRota)(__Message.Read("Result", typeof(TGRota), RemObjects.SDK.StreamingFormat.Default)));
      __Message.Clear();
      return __Result;
    }
    
    /// <summary>
    /// Mirrors BeginBuscarHistoricoVeiculo, with a sector code in place of the vehicle code.
    /// </summary>
    public virtual System.IAsyncResult BeginBuscarHistoricoSetor(int CodigoSetor, System.DateTime Inicio, System.DateTime Fim, System.AsyncCallback __Callback, object __UserData) {
      RemObjects.SDK.IMessage __Message = this.__GetMessage();
      __Message.InitializeRequestMessage(__ClientChannel, "WebService", __GetActiveInterfaceName(), "BuscarHistoricoSetor");
      __Message.WriteInt32("CodigoSetor", CodigoSetor);
      __Message.WriteDateTime("Inicio", Inicio);
      __Message.WriteDateTime("Fim", Fim);
      __Message.FinalizeMessage();
      return this.__ClientChannel.AsyncDispatch(__Message, __Callback, __UserData);
    }
    
    /// <summary>
    /// Also returns one TGRota, not an array.
    /// </summary>
    public virtual TGRota EndBuscarHistoricoSetor(System.IAsyncResult __AsyncResult) {
      RemObjects.SDK.IMessage __Message = ((RemObjects.SDK.IClientAsyncResult)(__AsyncResult)).Message;
      TGRota __Result = ((TGRota)(__Message.Read("Result", typeof(TGRota), RemObjects.SDK.StreamingFormat.Default)));
      __Message.Clear();
      return __Result;
    }
    
    /// <summary>
    /// Mixes parameter kinds: Rota is a complex TGRota streamed with the default format,
    /// ControladorEstados goes out as a wide string, and the two integers follow. The write order
    /// follows the parameter order of the method.
    /// </summary>
    public virtual System.IAsyncResult BeginSalvarAlteracoes(TGRota Rota, string ControladorEstados, int UltimoPonto, int CodigoSetor, System.AsyncCallback __Callback, object __UserData) {
      RemObjects.SDK.IMessage __Message = this.__GetMessage();
      __Message.InitializeRequestMessage(__ClientChannel, "WebService", __GetActiveInterfaceName(), "SalvarAlteracoes");
      // Complex values are written with their explicit type so the serializer knows how to stream
      // them.
      __Message.Write("Rota", Rota, typeof(TGRota), RemObjects.SDK.StreamingFormat.Default);
      __Message.WriteWideString("ControladorEstados", ControladorEstados);
      __Message.WriteInt32("UltimoPonto", UltimoPonto);
      __Message.WriteInt32("CodigoSetor", CodigoSetor);
      __Message.FinalizeMessage();
      return this.__ClientChannel.AsyncDispatch(__Message, __Callback, __UserData);
    }
    
    /// <summary>
    /// Reads the integer "Result" directly with ReadInt32 rather than the generic Read.
    /// </summary>
    public virtual int EndSalvarAlteracoes(System.IAsyncResult __AsyncResult) {
      RemObjects.SDK.IMessage __Message = ((RemObjects.SDK.IClientAsyncResult)(__AsyncResult)).Message;
      int __Result = __Message.ReadInt32("Result");
      __Message.Clear();
      return __Result;
    }
    
    /// <summary>
    /// Sends CodigoRota and the Boolean Finalizada; the operation string on the wire is
    /// "excluirRota", spelled like the method names.
    /// </summary>
    public virtual System.IAsyncResult BeginexcluirRota(int CodigoRota, bool Finalizada, System.AsyncCallback __Callback, object __UserData) {
      RemObjects.SDK.IMessage __Message = this.__GetMessage();
      __Message.InitializeRequestMessage(__ClientChannel, "WebService", __GetActiveInterfaceName(), "excluirRota");
      __Message.WriteInt32("CodigoRota", CodigoRota);
      __Message.WriteBoolean("Finalizada", Finalizada);
      __Message.FinalizeMessage();
      return this.__ClientChannel.AsyncDispatch(__Message, __Callback, __UserData);
    }
    
    /// <summary>
    /// The Boolean "Result" is read with ReadBoolean.
    /// </summary>
    public virtual bool EndexcluirRota(System.IAsyncResult __AsyncResult) {
      RemObjects.SDK.IMessage __Message = ((RemObjects.SDK.IClientAsyncResult)(__AsyncResult)).Message;
      bool __Result = __Message.ReadBoolean("Result");
      __Message.Clear();
      return __Result;
    }
    
    /// <summary>
    /// Streams the whole TGRota, then the activation DateTime and the sector code.
    /// </summary>
    public virtual System.IAsyncResult BeginfinalizarRota(TGRota Rota, System.DateTime DataAtivacao, int CodigoSetor, System.AsyncCallback __Callback, object __UserData) {
      RemObjects.SDK.IMessage __Message = this.__GetMessage();
      __Message.InitializeRequestMessage(__ClientChannel, "WebService", __GetActiveInterfaceName(), "finalizarRota");
      __Message.Write("Rota", Rota, typeof(TGRota), RemObjects.SDK.StreamingFormat.Default);
      __Message.WriteDateTime("DataAtivacao", DataAtivacao);
      __Message.WriteInt32("CodigoSetor", CodigoSetor);
      __Message.FinalizeMessage();
      return this.__ClientChannel.AsyncDispatch(__Message, __Callback, __UserData);
    }
    
    /// <summary>
    /// Returns the integer "Result" of finalizarRota.
    /// </summary>
    public virtual int EndfinalizarRota(System.IAsyncResult __AsyncResult) {
      RemObjects.SDK.IMessage __Message = ((RemObjects.SDK.IClientAsyncResult)(__AsyncResult)).Message;
      int __Result = __Message.ReadInt32("Result");
      __Message.Clear();
      return __Result;
    }
    
    /// <summary>
    /// Requests the TGPacman items for one route code.
    /// </summary>
    public virtual System.IAsyncResult BeginBuscarPacman(int CodigoRota, System.AsyncCallback __Callback, object __UserData) {
      RemObjects.SDK.IMessage __Message = this.__GetMessage();
      __Message.InitializeRequestMessage(__ClientChannel, "WebService", __GetActiveInterfaceName(), "BuscarPacman");
      __Message.WriteInt32("CodigoRota", CodigoRota);
      __Message.FinalizeMessage();
      return this.__ClientChannel.AsyncDispatch(__Message, __Callback, __UserData);
    }
    
    /// <summary>
    /// Reply read as a TGPacman array with the default format.
    /// </summary>
    public virtual TGPacman[] EndBuscarPacman(System.IAsyncResult __AsyncResult) {
      RemObjects.SDK.IMessage __Message = ((RemObjects.SDK.IClientAsyncResult)(__AsyncResult)).Message;
      TGPacman[] __Result = ((TGPacman[])(__Message.Read("Result", typeof(TGPacman[]), RemObjects.SDK.StreamingFormat.Default)));
      __Message.Clear();
      return __Result;
    }
    
    /// <summary>
    /// Sends the TGPacman array Pontos in a single Write with its array type, then the route code.
    /// </summary>
    public virtual System.IAsyncResult BeginSalvarPacmans(TGPacman[] Pontos, int CodigoRota, System.AsyncCallback __Callback, object __UserData) {
      RemObjects.SDK.IMessage __Message = this.__GetMessage();
      __Message.InitializeRequestMessage(__ClientChannel, "WebService", __GetActiveInterfaceName(), "SalvarPacmans");
      __Message.Write("Pontos", Pontos, typeof(TGPacman[]), RemObjects.SDK.StreamingFormat.Default);
      __Message.WriteInt32("CodigoRota", CodigoRota);
      __Message.FinalizeMessage();
      return this.__ClientChannel.AsyncDispatch(__Message, __Callback, __UserData);
    }
    
    /// <summary>
    /// Boolean result of SalvarPacmans.
    /// </summary>
    public virtual bool EndSalvarPacmans(System.IAsyncResult __AsyncResult) {
      RemObjects.SDK.IMessage __Message = ((RemObjects.SDK.IClientAsyncResult)(__AsyncResult)).Message;
      bool __Result = __Message.ReadBoolean("Result");
      __Message.Clear();
      return __Result;
    }
    
    /// <summary>
    /// Sends a temporary route code and a DateTime for AgendarGeocode.
    /// </summary>
    public virtual System.IAsyncResult BeginAgendarGeocode(int CodigoRotaTmp, System.DateTime DataHora, System.AsyncCallback __Callback, object __UserData) {
      RemObjects.SDK.IMessage __Message = this.__GetMessage();
      __Message.InitializeRequestMessage(__ClientChannel, "WebService", __GetActiveInterfaceName(), "AgendarGeocode");
      __Message.WriteInt32("CodigoRotaTmp", CodigoRotaTmp);
      __Message.WriteDateTime("DataHora", DataHora);
      __Message.FinalizeMessage();
      return this.__ClientChannel.AsyncDispatch(__Message, __Callback, __UserData);
    }
    
    /// <summary>
    /// Integer result of AgendarGeocode.
    /// </summary>
    public virtual int EndAgendarGeocode(System.IAsyncResult __AsyncResult) {
      RemObjects.SDK.IMessage __Message = ((RemObjects.SDK.IClientAsyncResult)(__AsyncResult)).Message;
      int __Result = __Message.ReadInt32("Result");
      __Message.Clear();
      return __Result;
    }
    
    /// <summary>
    /// Takes only a route code; the Boolean reply is read in EndVerificarProcessamentoGeocode.
    /// </summary>
    public virtual System.IAsyncResult BeginVerificarProcessamentoGeocode(int CodigoRota, System.AsyncCallback __Callback, object __UserData) {
      RemObjects.SDK.IMessage __Message = this.__GetMessage();
      __Message.InitializeRequestMessage(__ClientChannel, "WebService", __GetActiveInterfaceName(), "VerificarProcessamentoGeocode");
      __Message.WriteInt32("CodigoRota", CodigoRota);
      __Message.FinalizeMessage();
      return this.__ClientChannel.AsyncDispatch(__Message, __Callback, __UserData);
    }
    
    public virtual bool EndVerificarProcessamentoGeocode(System.IAsyncResult __AsyncResult) {
      RemObjects.SDK.IMessage __Message = ((RemObjects.SDK.IClientAsyncResult)(__AsyncResult)).Message;
      bool __Result = __Message.ReadBoolean("Result");
      __Message.Clear();
      return __Result;
    }
    
    /// <summary>
    /// Sends one route code to ExcluirAgendamentoGeocode.
    /// </summary>
    public virtual System.IAsyncResult BeginExcluirAgendamentoGeocode(int CodigoRota, System.AsyncCallback __Callback, object __UserData) {
      RemObjects.SDK.IMessage __Message = this.__GetMessage();
      __Message.InitializeRequestMessage(__ClientChannel, "WebService", __GetActiveInterfaceName(), "ExcluirAgendamentoGeocode");
      __Message.WriteInt32("CodigoRota", CodigoRota);
      __Message.FinalizeMessage();
      return this.__ClientChannel.AsyncDispatch(__Message, __Callback, __UserData);
    }
    
    /// <summary>
    /// Boolean result, read like the other Boolean replies.
    /// </summary>
    public virtual bool EndExcluirAgendamentoGeocode(System.IAsyncResult __AsyncResult) {
      RemObjects.SDK.IMessage __Message = ((RemObjects.SDK.IClientAsyncResult)(__AsyncResult)).Message;
      bool __Result = __Message.ReadBoolean("Result");
      __Message.Clear();
      return __Result;
    }
    
    /// <summary>
    /// Route code in, one TGRota out.
    /// </summary>
    public virtual System.IAsyncResult BeginBuscarTrechos(int CodigoRota, System.AsyncCallback __Callback, object __UserData) {
      RemObjects.SDK.IMessage __Message = this.__GetMessage();
      __Message.InitializeRequestMessage(__ClientChannel, "WebService", __GetActiveInterfaceName(), "BuscarTrechos");
      __Message.WriteInt32("CodigoRota", CodigoRota);
      __Message.FinalizeMessage();
      return this.__ClientChannel.AsyncDispatch(__Message, __Callback, __UserData);
    }
    
    public virtual TGRota EndBuscarTrechos(System.IAsyncResult __AsyncResult) {
      RemObjects.SDK.IMessage __Message = ((RemObjects.SDK.IClientAsyncResult)(__AsyncResult)).Message;
      TGRota __Result = ((TGRota)(__Message.Read("Result", typeof(TGRota), RemObjects.SDK.StreamingFormat.Default)));
      __Message.Clear();
      return __Result;
    }
    
    /// <summary>
    /// Ping carries no parameters, so the message is finalized right after it is initialized.
    /// </summary>
    public virtual System.IAsyncResult BeginPing(System.AsyncCallback __Callback, object __UserData) {
      RemObjects.SDK.IMessage __Message = this.__GetMessage();
      __Message.InitializeRequestMessage(__ClientChannel, "WebService", __GetActiveInterfaceName(), "Ping");
      __Message.FinalizeMessage();
      return this.__ClientChannel.AsyncDispatch(__Message, __Callback, __UserData);
    }
    
    /// <summary>
    /// Boolean reply of Ping.
    /// </summary>
    public virtual bool EndPing(System.IAsyncResult __AsyncResult) {
      RemObjects.SDK.IMessage __Message = ((RemObjects.SDK.IClientAsyncResult)(__AsyncResult)).Message;
      bool __Result = __Message.ReadBoolean("Result");
      __Message.Clear();
      return __Result;
    }
    
    /// <summary>
    /// Sends CodigoGrupo under the ExcluirEntidade operation.
    /// </summary>
    public virtual System.IAsyncResult BeginExcluirEntidade(int CodigoGrupo, System.AsyncCallback __Callback, object __UserData) {
      RemObjects.SDK.IMessage __Message = this.__GetMessage();
      __Message.InitializeRequestMessage(__ClientChannel, "WebService", __GetActiveInterfaceName(), "ExcluirEntidade");
      __Message.WriteInt32("CodigoGrupo", CodigoGrupo);
      __Message.FinalizeMessage();
      return this.__ClientChannel.AsyncDispatch(__Message, __Callback, __UserData);
    }
    
    public virtual bool EndExcluirEntidade(System.IAsyncResult __AsyncResult) {
      RemObjects.SDK.IMessage __Message = ((RemObjects.SDK.IClientAsyncResult)(__AsyncResult)).Message;
      bool __Result = __Message.ReadBoolean("Result");
      __Message.Clear();
      return __Result;
    }
    
    /// <summary>
    /// Sends the shape code for CarregarIconeForma.
    /// </summary>
    public virtual System.IAsyncResult BeginCarregarIconeForma(int CodigoForma, System.AsyncCallback __Callback, object __UserData) {
      RemObjects.SDK.IMessage __Message = this.__GetMessage();
      __Message.InitializeRequestMessage(__ClientChannel, "WebService", __GetActiveInterfaceName(), "CarregarIconeForma");
      __Message.WriteInt32("CodigoForma", CodigoForma);
      __Message.FinalizeMessage();
      return this.__ClientChannel.AsyncDispatch(__Message, __Callback, __UserData);
    }
    
    /// <summary>
    /// The reply is a single FormaIcone object.
    /// </summary>
    public virtual FormaIcone EndCarregarIconeForma(System.IAsyncResult __AsyncResult) {
      RemObjects.SDK.IMessage __Message = ((RemObjects.SDK.IClientAsyncResult)(__AsyncResult)).Message;
      FormaIcone __Result = ((FormaIcone)(__Message.Read("Result", typeof(FormaIcone), RemObjects.SDK.StreamingFormat.Default)));
      __Message.Clear();
      return __Result;
    }
    
    /// <summary>
    /// Sends the type code for CarregarIconeTipoVeiculo.
    /// </summary>
    public virtual System.IAsyncResult BeginCarregarIconeTipoVeiculo(int CodigoTipo, System.AsyncCallback __Callback, object __UserData) {
      RemObjects.SDK.IMessage __Message = this.__GetMessage();
      __Message.InitializeRequestMessage(__ClientChannel, "WebService", __GetActiveInterfaceName(), "CarregarIconeTipoVeiculo");
      __Message.WriteInt32("CodigoTipo", CodigoTipo);
      __Message.FinalizeMessage();
      return this.__ClientChannel.AsyncDispatch(__Message, __Callback, __UserData);
    }
    
    /// <summary>
    /// The reply is a single FormaTipoVeiculo object.
    /// </summary>
    public virtual FormaTipoVeiculo EndCarregarIconeTipoVeiculo(System.IAsyncResult __AsyncResult) {
      RemObjects.SDK.IMessage __Message = ((RemObjects.SDK.IClientAsyncResult)(__AsyncResult)).Message;
      FormaTipoVeiculo __Result = ((FormaTipoVeiculo)(__Message.Read("Result", typeof(FormaTipoVeiculo), RemObjects.SDK.StreamingFormat.Default)));
      __Message.Clear();
      return __Result;
    }
    
    /// <summary>
    /// Both the table name and each element of camposTabela are streamed in the single-byte ANSI
    /// string format, not the wide-string format used for ControladorEstados.
    /// </summary>
    public virtual System.IAsyncResult BeginCarregarRegistrosTabelaFisica(string nomeTabela, string[] camposTabela, System.AsyncCallback __Callback, object __UserData) {
      RemObjects.SDK.IMessage __Message = this.__GetMessage();
      __Message.InitializeRequestMessage(__ClientChannel, "WebService", __GetActiveInterfaceName(), "CarregarRegistrosTabelaFisica");
      __Message.WriteAnsiString("nomeTabela", nomeTabela);
      // The array uses StreamingFormat.AnsiString so its elements are encoded the same way as
      // nomeTabela.
      __Message.Write("camposTabela", camposTabela, typeof(string[]), RemObjects.SDK.StreamingFormat.AnsiString);
      __Message.FinalizeMessage();
      return this.__ClientChannel.AsyncDispatch(__Message, __Callback, __UserData);
    }
    
    public virtual string[] EndCarregarRegistrosTabelaFisica(System.IAsyncResult __AsyncResult) {
      RemObjects.SDK.IMessage __Message = ((RemObjects.SDK.IClientAsyncResult)(__AsyncResult)).Message;
      // Reads the string array with the AnsiString format, matching the way the request streamed
      // its strings.
      string[] __Result = ((string[])(__Message.Read("Result", typeof(string[]), RemObjects.SDK.StreamingFormat.AnsiString)));
      __Message.Clear();
      return __Result;
    }
    
    /// <summary>
    /// Sends the old line code, the new line code and the activation DateTime, in that order.
    /// </summary>
    public virtual System.IAsyncResult BeginAtivarLinha(int CodigoLinhaAntiga, int CodigoLinhaNova, System.DateTime ativacao, System.AsyncCallback __Callback, object __UserData) {
      RemObjects.SDK.IMessage __Message = this.__GetMessage();
      __Message.InitializeRequestMessage(__ClientChannel, "WebService", __GetActiveInterfaceName(), "AtivarLinha");
      __Message.WriteInt32("CodigoLinhaAntiga", CodigoLinhaAntiga);
      __Message.WriteInt32("CodigoLinhaNova", CodigoLinhaNova);
      __Message.WriteDateTime("ativacao", ativacao);
      __Message.FinalizeMessage();
      return this.__ClientChannel.AsyncDispatch(__Message, __Callback, __UserData);
    }
    
    public virtual bool EndAtivarLinha(System.IAsyncResult __AsyncResult) {
      RemObjects.SDK.IMessage __Message = ((RemObjects.SDK.IClientAsyncResult)(__AsyncResult)).Message;
      bool __Result = __Message.ReadBoolean("Result");
      __Message.Clear();
      return __Result;
    }
    
    /// <summary>
    /// Only CodigoLinha goes out; the operation returns no value.
    /// </summary>
    public virtual System.IAsyncResult BeginAtualizarFCVsLinha(int CodigoLinha, System.AsyncCallback __Callback, object __UserData) {
      RemObjects.SDK.IMessage __Message = this.__GetMessage();
      __Message.InitializeRequestMessage(__ClientChannel, "WebService", __GetActiveInterfaceName(), "AtualizarFCVsLinha");
      __Message.WriteInt32("CodigoLinha", CodigoLinha);
      __Message.FinalizeMessage();
      return this.__ClientChannel.AsyncDispatch(__Message, __Callback, __UserData);
    }
    
    /// <summary>
    /// Reads nothing from the reply; calling it still clears the message and completes the
    /// Begin/End pair.
    /// </summary>
    public virtual void EndAtualizarFCVsLinha(System.IAsyncResult __AsyncResult) {
      RemObjects.SDK.IMessage __Message = ((RemObjects.SDK.IClientAsyncResult)(__AsyncResult)).Message;
      __Message.Clear();
    }
  }
  
  
  /// <summary>
  /// Proxy for the ServiceLogin interface, built the same way as Cadastro_AsyncProxy, with the same
  /// four constructors and the same Begin/End pattern.
  /// </summary>
  public class ServiceLogin_AsyncProxy : RemObjects.DataAbstract.Server.DataAbstractService_AsyncProxy, IServiceLogin_Async {
    
    public ServiceLogin_AsyncProxy(RemObjects.SDK.IMessage aMessage, RemObjects.SDK.IClientChannel aClientChannel) : 
        base(aMessage, aClientChannel) {
    }
    
    public ServiceLogin_AsyncProxy(RemObjects.SDK.IMessage aMessage, RemObjects.SDK.IClientChannel aClientChannel, string aOverrideInterfaceName) : 
        base(aMessage, aClientChannel, aOverrideInterfaceName) {
    }
    
    public ServiceLogin_AsyncProxy(RemObjects.SDK.IRemoteService aRemoteService) : 
        base(aRemoteService) {
    }
    
    public ServiceLogin_AsyncProxy(RemObjects.SDK.IRemoteService aRemoteService, string aOverrideInterfaceName) : 
        base(aRemoteService, aOverrideInterfaceName) {
    }
    
    /// <summary>
    /// Interface name reported to the base class for this proxy.
    /// </summary>
    protected override string __GetInterfaceName() {
      return "ServiceLogin";
    }
    
    /// <summary>
    /// Sends the token as an ANSI string.
    /// </summary>
    public virtual System.IAsyncResult BeginLogin(string token, System.AsyncCallback __Callback, object __UserData) {
      RemObjects.SDK.IMessage __Message = this.__GetMessage();
      __Message.InitializeRequestMessage(__ClientChannel, "WebService", __GetActiveInterfaceName(), "Login");
      __Message.WriteAnsiString("token", token);
      __Message.FinalizeMessage();
      return this.__ClientChannel.AsyncDispatch(__Message, __Callback, __UserData);
    }
    
    /// <summary>
    /// Reads the reply into a usuarioLogado object.
    /// </summary>
    public virtual usuarioLogado EndLogin(System.IAsyncResult __AsyncResult) {
      RemObjects.SDK.IMessage __Message = ((RemObjects.SDK.IClientAsyncResult)(__AsyncResult)).Message;
      usuarioLogado __Result = ((usuarioLogado)(__Message.Read("Result", typeof(usuarioLogado), RemObjects.SDK.StreamingFormat.Default)));
      __Message.Clear();
      return __Result;
    }
    
    /// <summary>
    /// Sends one Boolean, registrar, to RegistrarEventosBus.
    /// </summary>
    public virtual System.IAsyncResult BeginRegistrarEventosBus(bool registrar, System.AsyncCallback __Callback, object __UserData) {
      RemObjects.SDK.IMessage __Message = this.__GetMessage();
      __Message.InitializeRequestMessage(__ClientChannel, "WebService", __GetActiveInterfaceName(), "RegistrarEventosBus");
      __Message.WriteBoolean("registrar", registrar);
      __Message.FinalizeMessage();
      return this.__ClientChannel.AsyncDispatch(__Message, __Callback, __UserData);
    }
    
    /// <summary>
    /// Void operation: End only clears the reply message.
    /// </summary>
    public virtual void EndRegistrarEventosBus(System.IAsyncResult __AsyncResult) {
      RemObjects.SDK.IMessage __Message = ((RemObjects.SDK.IClientAsyncResult)(__AsyncResult)).Message;
      __Message.Clear();
    }
  }
}
