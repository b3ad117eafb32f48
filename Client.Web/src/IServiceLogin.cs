/*
 * Declares the login service: Login exchanges a token for a usuarioLogado, and RegistrarEventosBus
 * takes a flag to turn bus event registration on or off. The _Async interface offers both as
 * Begin/End pairs.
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
    
    
    public interface IServiceLogin : RemObjects.DataAbstract.Server.IDataAbstractService
    {
        usuarioLogado Login(string token);
        
        void RegistrarEventosBus(bool registrar);
    }
    
    public interface IServiceLogin_Async : RemObjects.DataAbstract.Server.IDataAbstractService_Async, RemObjects.SDK.IROService_Async, RemObjects.SDK.IROService
    {
        IAsyncResult BeginLogin(string token, AsyncCallback __Callback, Object __UserData);
        
        usuarioLogado EndLogin(IAsyncResult __AsyncResult);
        
        IAsyncResult BeginRegistrarEventosBus(bool registrar, AsyncCallback __Callback, Object __UserData);
        
        /// <summary>
        /// EndRegistrarEventosBus returns void but must still be called to finish the operation
        /// under the Begin/End pattern.
        /// </summary>
        void EndRegistrarEventosBus(IAsyncResult __AsyncResult);
    }
}
