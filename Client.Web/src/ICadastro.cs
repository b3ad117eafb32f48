/*
 * Declares the registration service: lookups of sectors, routes and vehicles by company and user,
 * and route history over a date range. It also covers saving, finalizing and deleting routes,
 * Pacman points, geocode scheduling, icon loading, raw table reads and line activation.
 * ICadastro_Async repeats every operation as a Begin/End pair in the .NET asynchronous programming
 * model. Callers may block on the synchronous member, or start the call and collect its result
 * later.
 */
namespace Client.Web
{
    using System;
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;
    using RemObjects.DataAbstract;
    using RemObjects.DataAbstract.Server;
    using RemObjects.SDK;
    using RemObjects.SDK.Server;
    
    
    public interface ICadastro : RemObjects.DataAbstract.Server.IDataAbstractService
    {
        TGSetor[] BuscaSetor(int Empresa, int CodigoUsuario);
        
        TGRota[] BuscaRota(int CodigoSetor);
        
        TRotasVeiculo[] BuscarVeiculo(int Empresa, int CodigoUsuario);
        
        /// <summary>
        /// Both history lookups take an Inicio–Fim window and return a single TGRota rather than an
        /// array, unlike BuscaRota.
        /// </summary>
        TGRota BuscarHistoricoVeiculo(int CodigoVeiculo, System.DateTime Inicio, System.DateTime Fim);
        
        TGRota BuscarHistoricoSetor(int CodigoSetor, System.DateTime Inicio, System.DateTime Fim);
        
        /// <summary>
        /// SalvarAlteracoes and finalizarRota both take the route and CodigoSetor and return an
        /// int. finalizarRota adds the activation date, while SalvarAlteracoes carries
        /// ControladorEstados and UltimoPonto.
        /// </summary>
        int SalvarAlteracoes(TGRota Rota, string ControladorEstados, int UltimoPonto, int CodigoSetor);
        
        bool excluirRota(int CodigoRota, bool Finalizada);
        
        int finalizarRota(TGRota Rota, System.DateTime DataAtivacao, int CodigoSetor);
        
        TGPacman[] BuscarPacman(int CodigoRota);
        
        bool SalvarPacmans(TGPacman[] Pontos, int CodigoRota);
        
        /// <summary>
        /// Scheduling takes CodigoRotaTmp and returns an int, while checking and cancelling take
        /// CodigoRota, so callers must pass the route code each geocode call expects.
        /// </summary>
        int AgendarGeocode(int CodigoRotaTmp, System.DateTime DataHora);
        
        bool VerificarProcessamentoGeocode(int CodigoRota);
        
        bool ExcluirAgendamentoGeocode(int CodigoRota);
        
        TGRota BuscarTrechos(int CodigoRota);
        
        bool Ping();
        
        bool ExcluirEntidade(int CodigoGrupo);
        
        FormaIcone CarregarIconeForma(int CodigoForma);
        
        FormaTipoVeiculo CarregarIconeTipoVeiculo(int CodigoTipo);
        
        /// <summary>
        /// Takes a table name and a list of field names and returns a flat string array, so the
        /// contract does not express the row and field layout of the result.
        /// </summary>
        string[] CarregarRegistrosTabelaFisica(string nomeTabela, string[] camposTabela);
        
        /// <summary>
        /// Takes both the old and the new line code with an activation time, and reports the
        /// outcome as a bool.
        /// </summary>
        bool AtivarLinha(int CodigoLinhaAntiga, int CodigoLinhaNova, System.DateTime ativacao);
        
        void AtualizarFCVsLinha(int CodigoLinha);
    }
    
    /// <summary>
    /// Each Begin member takes the synchronous parameters plus a callback and user state, and
    /// returns an IAsyncResult. The matching End member takes that IAsyncResult and yields the
    /// synchronous return type. Names are formed by prefixing Begin or End verbatim, so lowercase
    /// operations become BeginexcluirRota and EndfinalizarRota.
    /// </summary>
    public interface ICadastro_Async : RemObjects.DataAbstract.Server.IDataAbstractService_Async, RemObjects.SDK.IROService_Async, RemObjects.SDK.IROService
    {
        IAsyncResult BeginBuscaSetor(int Empresa, int CodigoUsuario, AsyncCallback __Callback, Object __UserData);
        
        TGSetor[] EndBuscaSetor(IAsyncResult __AsyncResult);
        
        IAsyncResult BeginBuscaRota(int CodigoSetor, AsyncCallback __Callback, Object __UserData);
        
        TGRota[] EndBuscaRota(IAsyncResult __AsyncResult);
        
        IAsyncResult BeginBuscarVeiculo(int Empresa, int CodigoUsuario, AsyncCallback __Callback, Object __UserData);
        
        TRotasVeiculo[] EndBuscarVeiculo(IAsyncResult __AsyncResult);
        
        IAsyncResult BeginBuscarHistoricoVeiculo(int CodigoVeiculo, System.DateTime Inicio, System.DateTime Fim, AsyncCallback __Callback, Object __UserData);
        
        TGRota EndBuscarHistoricoVeiculo(IAsyncResult __AsyncResult);
        
        IAsyncResult BeginBuscarHistoricoSetor(int CodigoSetor, System.DateTime Inicio, System.DateTime Fim, AsyncCallback __Callback, Object __UserData);
        
        TGRota EndBuscarHistoricoSetor(IAsyncResult __AsyncResult);
        
        IAsyncResult BeginSalvarAlteracoes(TGRota Rota, string ControladorEstados, int UltimoPonto, int CodigoSetor, AsyncCallback __Callback, Object __UserData);
        
        int EndSalvarAlteracoes(IAsyncResult __AsyncResult);
        
        IAsyncResult BeginexcluirRota(int CodigoRota, bool Finalizada, AsyncCallback __Callback, Object __UserData);
        
        bool EndexcluirRota(IAsyncResult __AsyncResult);
        
        IAsyncResult BeginfinalizarRota(TGRota Rota, System.DateTime DataAtivacao, int CodigoSetor, AsyncCallback __Callback, Object __UserData);
        
        int EndfinalizarRota(IAsyncResult __AsyncResult);
        
        IAsyncResult BeginBuscarPacman(int CodigoRota, AsyncCallback __Callback, Object __UserData);
        
        TGPacman[] EndBuscarPacman(IAsyncResult __AsyncResult);
        
        IAsyncResult BeginSalvarPacmans(TGPacman[] Pontos, int CodigoRota, AsyncCallback __Callback, Object __UserData);
        
        bool EndSalvarPacmans(IAsyncResult __AsyncResult);
        
        IAsyncResult BeginAgendarGeocode(int CodigoRotaTmp, System.DateTime DataHora, AsyncCallback __Callback, Object __UserData);
        
        int EndAgendarGeocode(IAsyncResult __AsyncResult);
        
        IAsyncResult BeginVerificarProcessamentoGeocode(int CodigoRota, AsyncCallback __Callback, Object __UserData);
        
        bool EndVerificarProcessamentoGeocode(IAsyncResult __AsyncResult);
        
        IAsyncResult BeginExcluirAgendamentoGeocode(int CodigoRota, AsyncCallback __Callback, Object __UserData);
        
        bool EndExcluirAgendamentoGeocode(IAsyncResult __AsyncResult);
        
        IAsyncResult BeginBuscarTrechos(int CodigoRota, AsyncCallback __Callback, Object __UserData);
        
        TGRota EndBuscarTrechos(IAsyncResult __AsyncResult);
        
        /// <summary>
        /// BeginPing takes only the callback and state, since Ping has no parameters of its own.
        /// </summary>
        IAsyncResult BeginPing(AsyncCallback __Callback, Object __UserData);
        
        bool EndPing(IAsyncResult __AsyncResult);
        
        IAsyncResult BeginExcluirEntidade(int CodigoGrupo, AsyncCallback __Callback, Object __UserData);
        
        bool EndExcluirEntidade(IAsyncResult __AsyncResult);
        
        IAsyncResult BeginCarregarIconeForma(int CodigoForma, AsyncCallback __Callback, Object __UserData);
        
        FormaIcone EndCarregarIconeForma(IAsyncResult __AsyncResult);
        
        IAsyncResult BeginCarregarIconeTipoVeiculo(int CodigoTipo, AsyncCallback __Callback, Object __UserData);
        
        FormaTipoVeiculo EndCarregarIconeTipoVeiculo(IAsyncResult __AsyncResult);
        
        IAsyncResult BeginCarregarRegistrosTabelaFisica(string nomeTabela, string[] camposTabela, AsyncCallback __Callback, Object __UserData);
        
        string[] EndCarregarRegistrosTabelaFisica(IAsyncResult __AsyncResult);
        
        IAsyncResult BeginAtivarLinha(int CodigoLinhaAntiga, int CodigoLinhaNova, System.DateTime ativacao, AsyncCallback __Callback, Object __UserData);
        
        bool EndAtivarLinha(IAsyncResult __AsyncResult);
        
        IAsyncResult BeginAtualizarFCVsLinha(int CodigoLinha, AsyncCallback __Callback, Object __UserData);
        
        /// <summary>
        /// EndAtualizarFCVsLinha returns nothing, yet under the Begin/End pattern it is still where
        /// the call's completion, and any failure, is observed.
        /// </summary>
        void EndAtualizarFCVsLinha(IAsyncResult __AsyncResult);
    }
}
