/*
 * Cadastro_Proxy makes blocking remote calls through the RemObjects SDK. Each method turns its
 * arguments into one request message addressed to the "WebService" service under the active
 * interface name, sends it over the client channel, and reads the reply back into its return
 * value. Every method keeps the same order of steps: get the message, initialize the request with
 * the operation name, write each argument under a string key, finalize, dispatch, read "Result"
 * when there is one, then clear. The class declares no fields, so it works only with the message
 * and channel the base class was given through a constructor.
 */
using System;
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
    /// <summary>
    /// Every public method is virtual, so a subclass can replace a single operation. Each method
    /// reads its reply from the same message straight after Dispatch, so it does not return until
    /// the response is in that message.
    /// </summary>
    public  class Cadastro_Proxy : RemObjects.DataAbstract.Server.DataAbstractService_Proxy, ICadastro {
    
        /// <summary>
        /// Builds the proxy from a separate message and channel. With no override name, requests go
        /// out under the name returned by __GetInterfaceName.
        /// </summary>
        public Cadastro_Proxy(RemObjects.SDK.IMessage aMessage, RemObjects.SDK.IClientChannel aClientChannel) 
            : base(aMessage, aClientChannel )  {
        }
    
        /// <summary>
        /// Passes aOverrideInterfaceName to the base. This is why every request asks
        /// __GetActiveInterfaceName for the interface name instead of using the literal "Cadastro".
        /// </summary>
        public Cadastro_Proxy(RemObjects.SDK.IMessage aMessage, RemObjects.SDK.IClientChannel aClientChannel, string aOverrideInterfaceName) 
            : base(aMessage, aClientChannel, aOverrideInterfaceName) {
        }
        
        /// <summary>
        /// Takes the message and channel from an IRemoteService instead of two separate objects.
        /// </summary>
        public Cadastro_Proxy(RemObjects.SDK.IRemoteService  aRemoteService) 
            : base(aRemoteService) {
        }
        
        /// <summary>
        /// The IRemoteService form that also carries an interface name override.
        /// </summary>
        public Cadastro_Proxy(RemObjects.SDK.IRemoteService  aRemoteService, string aOverrideInterfaceName) 
            : base(aRemoteService, aOverrideInterfaceName) {
        }
        
        /// <summary>
        /// This string is the default interface name for every request below. Changing it changes
        /// which server interface they are all addressed to, unless an override name was given.
        /// </summary>
        protected override string __GetInterfaceName() {
            return "Cadastro";
        }
        
        /// <summary>
        /// Sends Empresa and CodigoUsuario as 32-bit integers to the BuscaSetor operation. For
        /// example, BuscaSetor(3, 17) produces a request with the fields Empresa=3 and
        /// CodigoUsuario=17. The server sees the key strings, not the C# parameter names, so
        /// renaming a parameter changes nothing on the wire, but editing a key string does.
        /// </summary>
        public virtual TGSetor[] BuscaSetor(int Empresa, int CodigoUsuario) {
            RemObjects.SDK.IMessage __localMessage = this.__GetMessage();
          // The operation name given here is what the server looks up. It must stay in step with
          // the server's method name, whatever the C# method is called.
          __localMessage.InitializeRequestMessage(this.__ClientChannel, "WebService", this.__GetActiveInterfaceName(), "BuscaSetor");
          __localMessage.WriteInt32("Empresa", Empresa);
          __localMessage.WriteInt32("CodigoUsuario", CodigoUsuario);
          // FinalizeMessage closes the request, so every argument must be written before this
          // line.
          __localMessage.FinalizeMessage();
          // Dispatch sends the request, and the reply lands in the same message. That is why
          // Result is read from __localMessage afterwards.
          this.__ClientChannel.Dispatch(__localMessage);
          // The reply is deserialized as TGSetor[] and then cast. The type passed to Read and the
          // type in the cast must name the same type.
          global::Client.Web.TGSetor[] __localResult = (global::Client.Web.TGSetor[])__localMessage.Read("Result", typeof(global::Client.Web.TGSetor[]), RemObjects.SDK.StreamingFormat.Default);
          // Clear runs only after the result has been taken out, because it empties the message
          // this method reads from.
          __localMessage.Clear();
          return __localResult;
        }
        
        /// <summary>
        /// Sends only CodigoSetor and reads the reply as a TGRota array.
        /// </summary>
        public virtual TGRota[] BuscaRota(int CodigoSetor) {
            RemObjects.SDK.IMessage __localMessage = this.__GetMessage();
          __localMessage.InitializeRequestMessage(this.__ClientChannel, "WebService", this.__GetActiveInterfaceName(), "BuscaRota");
          __localMessage.WriteInt32("CodigoSetor", CodigoSetor);
          __localMessage.FinalizeMessage();
          this.__ClientChannel.Dispatch(__localMessage);
          global::Client.Web.TGRota[] __localResult = (global::Client.Web.TGRota[])__localMessage.Read("Result", typeof(global::Client.Web.TGRota[]), RemObjects.SDK.StreamingFormat.Default);
          __localMessage.Clear();
          return __localResult;
        }
        
        /// <summary>
        /// Has the same request shape as BuscaSetor (Empresa, then CodigoUsuario), but goes to
        /// BuscarVeiculo and is read back as TRotasVeiculo[].
        /// </summary>
        public virtual TRotasVeiculo[] BuscarVeiculo(int Empresa, int CodigoUsuario) {
            RemObjects.SDK.IMessage __localMessage = this.__GetMessage();
          __localMessage.InitializeRequestMessage(this.__ClientChannel, "WebService", this.__GetActiveInterfaceName(), "BuscarVeiculo");
          __localMessage.WriteInt32("Empresa", Empresa);
          __localMessage.WriteInt32("CodigoUsuario", CodigoUsuario);
          __localMessage.FinalizeMessage();
          this.__ClientChannel.Dispatch(__localMessage);
          global::Client.Web.TRotasVeiculo[] __localResult = (global::Client.Web.TRotasVeiculo[])__localMessage.Read("Result", typeof(global::Client.Web.TRotasVeiculo[]), RemObjects.SDK.StreamingFormat.Default);
          __localMessage.Clear();
          return __localResult;
        }
        
        /// <summary>
        /// Sends a vehicle code and the Inicio and Fim dates as DateTime fields, and reads back a
        /// single TGRota rather than an array. The dates are passed exactly as given; the proxy
        /// does not check that Inicio comes before Fim.
        /// </summary>
        public virtual TGRota BuscarHistoricoVeiculo(int CodigoVeiculo, System.DateTime Inicio, System.DateTime Fim) {
            RemObjects.SDK.IMessage __localMessage = this.__GetMessage();
          __localMessage.InitializeRequestMessage(this.__ClientChannel, "WebService", this.__GetActiveInterfaceName(), "BuscarHistoricoVeiculo");
          __localMessage.WriteInt32("CodigoVeiculo", CodigoVeiculo);
          __localMessage.WriteDateTime("Inicio", Inicio);
          __localMessage.WriteDateTime("Fim", Fim);
          __localMessage.FinalizeMessage();
          this.__ClientChannel.Dispatch(__localMessage);
          global::Client.Web.TGRota __localResult = (global::Client.Web.TGRota)__localMessage.Read("Result", typeof(global::Client.Web.TGRota), RemObjects.SDK.StreamingFormat.Default);
          __localMessage.Clear();
          return __localResult;
        }
        
        /// <summary>
        /// Mirrors BuscarHistoricoVeiculo, with CodigoSetor in place of the vehicle code.
        /// </summary>
        public virtual TGRota BuscarHistoricoSetor(int CodigoSetor, System.DateTime Inicio, System.DateTime Fim) {
            RemObjects.SDK.IMessage __localMessage = this.__GetMessage();
          __localMessage.InitializeRequestMessage(this.__ClientChannel, "WebService", this.__GetActiveInterfaceName(), "BuscarHistoricoSetor");
          __localMessage.WriteInt32("CodigoSetor", CodigoSetor);
          __localMessage.WriteDateTime("Inicio", Inicio);
          __localMessage.WriteDateTime("Fim", Fim);
          __localMessage.FinalizeMessage();
          this.__ClientChannel.Dispatch(__localMessage);
          global::Client.Web.TGRota __localResult = (global::Client.Web.TGRota)__localMessage.Read("Result", typeof(global::Client.Web.TGRota), RemObjects.SDK.StreamingFormat.Default);
          __localMessage.Clear();
          return __localResult;
        }
        
        /// <summary>
        /// Mixes a complex argument with simple ones: Rota is serialized as an object,
        /// ControladorEstados as a wide string, and UltimoPonto and CodigoSetor as Int32. The
        /// integer reply is returned unchanged.
        /// </summary>
        public virtual int SalvarAlteracoes(TGRota Rota, string ControladorEstados, int UltimoPonto, int CodigoSetor) {
            RemObjects.SDK.IMessage __localMessage = this.__GetMessage();
          __localMessage.InitializeRequestMessage(this.__ClientChannel, "WebService", this.__GetActiveInterfaceName(), "SalvarAlteracoes");
          // Write is given the declared TGRota type so the serializer knows how to stream the
          // object.
          __localMessage.Write("Rota", Rota, typeof(global::Client.Web.TGRota), RemObjects.SDK.StreamingFormat.Default);
          __localMessage.WriteWideString("ControladorEstados", ControladorEstados);
          __localMessage.WriteInt32("UltimoPonto", UltimoPonto);
          __localMessage.WriteInt32("CodigoSetor", CodigoSetor);
          __localMessage.FinalizeMessage();
          this.__ClientChannel.Dispatch(__localMessage);
          int __localResult = __localMessage.ReadInt32("Result");
          __localMessage.Clear();
          return __localResult;
        }
        
        /// <summary>
        /// Sends a route code and the Finalizada flag, and returns the boolean reply as it comes.
        /// </summary>
        public virtual bool excluirRota(int CodigoRota, bool Finalizada) {
            RemObjects.SDK.IMessage __localMessage = this.__GetMessage();
          __localMessage.InitializeRequestMessage(this.__ClientChannel, "WebService", this.__GetActiveInterfaceName(), "excluirRota");
          __localMessage.WriteInt32("CodigoRota", CodigoRota);
          __localMessage.WriteBoolean("Finalizada", Finalizada);
          __localMessage.FinalizeMessage();
          this.__ClientChannel.Dispatch(__localMessage);
          bool __localResult = __localMessage.ReadBoolean("Result");
          __localMessage.Clear();
          return __localResult;
        }
        
        /// <summary>
        /// Sends the whole route object together with DataAtivacao and CodigoSetor, and returns the
        /// server's integer reply.
        /// </summary>
        public virtual int finalizarRota(TGRota Rota, System.DateTime DataAtivacao, int CodigoSetor) {
            RemObjects.SDK.IMessage __localMessage = this.__GetMessage();
          __localMessage.InitializeRequestMessage(this.__ClientChannel, "WebService", this.__GetActiveInterfaceName(), "finalizarRota");
          __localMessage.Write("Rota", Rota, typeof(global::Client.Web.TGRota), RemObjects.SDK.StreamingFormat.Default);
          __localMessage.WriteDateTime("DataAtivacao", DataAtivacao);
          __localMessage.WriteInt32("CodigoSetor", CodigoSetor);
          __localMessage.FinalizeMessage();
          this.__ClientChannel.Dispatch(__localMessage);
          int __localResult = __localMessage.ReadInt32("Result");
          __localMessage.Clear();
          return __localResult;
        }
        
        /// <summary>
        /// Sends a route code and reads back an array of TGPacman.
        /// </summary>
        public virtual TGPacman[] BuscarPacman(int CodigoRota) {
            RemObjects.SDK.IMessage __localMessage = this.__GetMessage();
          __localMessage.InitializeRequestMessage(this.__ClientChannel, "WebService", this.__GetActiveInterfaceName(), "BuscarPacman");
          __localMessage.WriteInt32("CodigoRota", CodigoRota);
          __localMessage.FinalizeMessage();
          this.__ClientChannel.Dispatch(__localMessage);
          global::Client.Web.TGPacman[] __localResult = (global::Client.Web.TGPacman[])__localMessage.Read("Result", typeof(global::Client.Web.TGPacman[]), RemObjects.SDK.StreamingFormat.Default);
          __localMessage.Clear();
          return __localResult;
        }
        
        /// <summary>
        /// Streams the whole Pontos array in one field, followed by the route code. The fields are
        /// written in the same order as the method's parameters.
        /// </summary>
        public virtual bool SalvarPacmans(TGPacman[] Pontos, int CodigoRota) {
            RemObjects.SDK.IMessage __localMessage = this.__GetMessage();
          __localMessage.InitializeRequestMessage(this.__ClientChannel, "WebService", this.__GetActiveInterfaceName(), "SalvarPacmans");
          __localMessage.Write("Pontos", Pontos, typeof(global::Client.Web.TGPacman[]), RemObjects.SDK.StreamingFormat.Default);
          __localMessage.WriteInt32("CodigoRota", CodigoRota);
          __localMessage.FinalizeMessage();
          this.__ClientChannel.Dispatch(__localMessage);
          bool __localResult = __localMessage.ReadBoolean("Result");
          __localMessage.Clear();
          return __localResult;
        }
        
        /// <summary>
        /// Sends CodigoRotaTmp with a DataHora timestamp and returns the integer the server answers
        /// with.
        /// </summary>
        public virtual int AgendarGeocode(int CodigoRotaTmp, System.DateTime DataHora) {
            RemObjects.SDK.IMessage __localMessage = this.__GetMessage();
          __localMessage.InitializeRequestMessage(this.__ClientChannel, "WebService", this.__GetActiveInterfaceName(), "AgendarGeocode");
          __localMessage.WriteInt32("CodigoRotaTmp", CodigoRotaTmp);
          __localMessage.WriteDateTime("DataHora", DataHora);
          __localMessage.FinalizeMessage();
          this.__ClientChannel.Dispatch(__localMessage);
          int __localResult = __localMessage.ReadInt32("Result");
          __localMessage.Clear();
          return __localResult;
        }
        
        /// <summary>
        /// Sends only the route code and returns the server's boolean reply.
        /// </summary>
        public virtual bool VerificarProcessamentoGeocode(int CodigoRota) {
            RemObjects.SDK.IMessage __localMessage = this.__GetMessage();
          __localMessage.InitializeRequestMessage(this.__ClientChannel, "WebService", this.__GetActiveInterfaceName(), "VerificarProcessamentoGeocode");
          __localMessage.WriteInt32("CodigoRota", CodigoRota);
          __localMessage.FinalizeMessage();
          this.__ClientChannel.Dispatch(__localMessage);
          bool __localResult = __localMessage.ReadBoolean("Result");
          __localMessage.Clear();
          return __localResult;
        }
        
        /// <summary>
        /// Has the same request shape as VerificarProcessamentoGeocode but names the
        /// ExcluirAgendamentoGeocode operation.
        /// </summary>
        public virtual bool ExcluirAgendamentoGeocode(int CodigoRota) {
            RemObjects.SDK.IMessage __localMessage = this.__GetMessage();
          __localMessage.InitializeRequestMessage(this.__ClientChannel, "WebService", this.__GetActiveInterfaceName(), "ExcluirAgendamentoGeocode");
          __localMessage.WriteInt32("CodigoRota", CodigoRota);
          __localMessage.FinalizeMessage();
          this.__ClientChannel.Dispatch(__localMessage);
          bool __localResult = __localMessage.ReadBoolean("Result");
          __localMessage.Clear();
          return __localResult;
        }
        
        /// <summary>
        /// Sends a route code and reads back one TGRota, not an array.
        /// </summary>
        public virtual TGRota BuscarTrechos(int CodigoRota) {
            RemObjects.SDK.IMessage __localMessage = this.__GetMessage();
          __localMessage.InitializeRequestMessage(this.__ClientChannel, "WebService", this.__GetActiveInterfaceName(), "BuscarTrechos");
          __localMessage.WriteInt32("CodigoRota", CodigoRota);
          __localMessage.FinalizeMessage();
          this.__ClientChannel.Dispatch(__localMessage);
          global::Client.Web.TGRota __localResult = (global::Client.Web.TGRota)__localMessage.Read("Result", typeof(global::Client.Web.TGRota), RemObjects.SDK.StreamingFormat.Default);
          __localMessage.Clear();
          return __localResult;
        }
        
        /// <summary>
        /// Writes no arguments, so the request carries only the service, interface and operation
        /// names. The boolean reply is returned.
        /// </summary>
        public virtual bool Ping() {
            RemObjects.SDK.IMessage __localMessage = this.__GetMessage();
          __localMessage.InitializeRequestMessage(this.__ClientChannel, "WebService", this.__GetActiveInterfaceName(), "Ping");
          __localMessage.FinalizeMessage();
          this.__ClientChannel.Dispatch(__localMessage);
          bool __localResult = __localMessage.ReadBoolean("Result");
          __localMessage.Clear();
          return __localResult;
        }
        
        /// <summary>
        /// Sends CodigoGrupo under that exact key and returns the boolean reply.
        /// </summary>
        public virtual bool ExcluirEntidade(int CodigoGrupo) {
            RemObjects.SDK.IMessage __localMessage = this.__GetMessage();
          __localMessage.InitializeRequestMessage(this.__ClientChannel, "WebService", this.__GetActiveInterfaceName(), "ExcluirEntidade");
          __localMessage.WriteInt32("CodigoGrupo", CodigoGrupo);
          __localMessage.FinalizeMessage();
          this.__ClientChannel.Dispatch(__localMessage);
          bool __localResult = __localMessage.ReadBoolean("Result");
          __localMessage.Clear();
          return __localResult;
        }
        
        /// <summary>
        /// Reads the reply as a single FormaIcone object for the given CodigoForma.
        /// </summary>
        public virtual FormaIcone CarregarIconeForma(int CodigoForma) {
            RemObjects.SDK.IMessage __localMessage = this.__GetMessage();
          __localMessage.InitializeRequestMessage(this.__ClientChannel, "WebService", this.__GetActiveInterfaceName(), "CarregarIconeForma");
          __localMessage.WriteInt32("CodigoForma", CodigoForma);
          __localMessage.FinalizeMessage();
          this.__ClientChannel.Dispatch(__localMessage);
          global::Client.Web.FormaIcone __localResult = (global::Client.Web.FormaIcone)__localMessage.Read("Result", typeof(global::Client.Web.FormaIcone), RemObjects.SDK.StreamingFormat.Default);
          __localMessage.Clear();
          return __localResult;
        }
        
        /// <summary>
        /// Has the same shape as CarregarIconeForma, but sends CodigoTipo and reads back a
        /// FormaTipoVeiculo.
        /// </summary>
        public virtual FormaTipoVeiculo CarregarIconeTipoVeiculo(int CodigoTipo) {
            RemObjects.SDK.IMessage __localMessage = this.__GetMessage();
          __localMessage.InitializeRequestMessage(this.__ClientChannel, "WebService", this.__GetActiveInterfaceName(), "CarregarIconeTipoVeiculo");
          __localMessage.WriteInt32("CodigoTipo", CodigoTipo);
          __localMessage.FinalizeMessage();
          this.__ClientChannel.Dispatch(__localMessage);
          global::Client.Web.FormaTipoVeiculo __localResult = (global::Client.Web.FormaTipoVeiculo)__localMessage.Read("Result", typeof(global::Client.Web.FormaTipoVeiculo), RemObjects.SDK.StreamingFormat.Default);
          __localMessage.Clear();
          return __localResult;
        }
        
        /// <summary>
        /// Sends a table name and a list of field names, and reads back a string array.
        /// </summary>
        public virtual string[] CarregarRegistrosTabelaFisica(string nomeTabela, string[] camposTabela) {
            RemObjects.SDK.IMessage __localMessage = this.__GetMessage();
          __localMessage.InitializeRequestMessage(this.__ClientChannel, "WebService", this.__GetActiveInterfaceName(), "CarregarRegistrosTabelaFisica");
          // The table name uses WriteAnsiString, while ControladorEstados in SalvarAlteracoes uses
          // WriteWideString. Each string write has to stay the kind the server reads for that
          // field.
          __localMessage.WriteAnsiString("nomeTabela", nomeTabela);
          // The same StreamingFormat value is passed when writing camposTabela and when reading
          // Result below. Keep the two in step if either one changes.
          __localMessage.Write("camposTabela", camposTabela, typeof(string[]), (RemObjects.SDK.StreamingFormat)3);
          __localMessage.FinalizeMessage();
          this.__ClientChannel.Dispatch(__localMessage);
          string[] __localResult = (string[])__localMessage.Read("Result", typeof(string[]), (RemObjects.SDK.StreamingFormat)3);
          __localMessage.Clear();
          return __localResult;
        }
        
        /// <summary>
        /// Sends the old line code, the new line code and an activation time, in that order, and
        /// returns the boolean reply.
        /// </summary>
        public virtual bool AtivarLinha(int CodigoLinhaAntiga, int CodigoLinhaNova, System.DateTime ativacao) {
            RemObjects.SDK.IMessage __localMessage = this.__GetMessage();
          __localMessage.InitializeRequestMessage(this.__ClientChannel, "WebService", this.__GetActiveInterfaceName(), "AtivarLinha");
          __localMessage.WriteInt32("CodigoLinhaAntiga", CodigoLinhaAntiga);
          __localMessage.WriteInt32("CodigoLinhaNova", CodigoLinhaNova);
          __localMessage.WriteDateTime("ativacao", ativacao);
          __localMessage.FinalizeMessage();
          this.__ClientChannel.Dispatch(__localMessage);
          bool __localResult = __localMessage.ReadBoolean("Result");
          __localMessage.Clear();
          return __localResult;
        }
        
        /// <summary>
        /// Returns nothing. After Dispatch the message is cleared without reading any Result, but
        /// the call still goes through Dispatch before it returns.
        /// </summary>
        public virtual void AtualizarFCVsLinha(int CodigoLinha) {
            RemObjects.SDK.IMessage __localMessage = this.__GetMessage();
          __localMessage.InitializeRequestMessage(this.__ClientChannel, "WebService", this.__GetActiveInterfaceName(), "AtualizarFCVsLinha");
          __localMessage.WriteInt32("CodigoLinha", CodigoLinha);
          __localMessage.FinalizeMessage();
          this.__ClientChannel.Dispatch(__localMessage);
          __localMessage.Clear();
        }
    }
}
