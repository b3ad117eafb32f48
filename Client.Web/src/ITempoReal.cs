/*
 * Declares the real-time service contract: it lists entities, metadata and table lines, and
 * fetches shapes and itinerary coordinates for a given line. It also reads one table line, and
 * finalizes, cancels or creates vehicle alarms. ITempoReal_Async mirrors each operation as a
 * Begin/End pair.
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
    
    
    public interface ITempoReal : RemObjects.DataAbstract.Server.IDataAbstractService
    {
        entidades2[] GetListaEntidades();
        
        /// <summary>
        /// Table lines come back as FcvOP, the same type the EventosBus sink pushes through
        /// enviaAddLinhaTabela and enviaAtualizacoesTabelasLinhas, so a full list and later
        /// incremental updates share one shape.
        /// </summary>
        Dominio.Operacao.ObjetoValor.FcvOP[] GetListaLinhasTabelas();
        
        /// <summary>
        /// Differs from GetListaLinhasTabelas only by the finalizadas flag argument.
        /// </summary>
        Dominio.Operacao.ObjetoValor.FcvOP[] GetListaLinhasTabelasEstado(bool finalizadas);
        
        metadadosTabelas2[] GetListaMetadados();
        
        /// <summary>
        /// Both per-line queries take codigoLinha and return arrays, one of entity shapes and one
        /// of itinerary link coordinates.
        /// </summary>
        linhasEntidadesFormas2[] GetListaEntidadesFormas(int codigoLinha);
        
        linhasEnlacesItinerariosCoordenadas2[] GetListaEnlacesItinerariosCoordenadas(int codigoLinha);
        
        /// <summary>
        /// Takes the same VeiculoAlarme type that IEventosBus.enviaFinalizarAlarme carries and that
        /// Listener queues in FinalizarAlarmes.
        /// </summary>
        void FinalizarAlarme(Contexto.Operacao.Entidades.VeiculoAlarme alarme);
        
        Dominio.Operacao.ObjetoValor.FcvOP GetLinhaTabela(int codigoLinhaTabela);
        
        /// <summary>
        /// Works from the parent alarm code alone, whereas CriarAlarmesComboio takes a full array
        /// of VeiculoAlarme objects.
        /// </summary>
        void CancelarAlarmesDerivados(int CodigoAlarmePai);
        
        void CriarAlarmesComboio(Contexto.Operacao.Entidades.VeiculoAlarme[] alarmes);
    }
    
    /// <summary>
    /// Void operations such as FinalizarAlarme still have an End member, which returns nothing but
    /// completes the call.
    /// </summary>
    public interface ITempoReal_Async : RemObjects.DataAbstract.Server.IDataAbstractService_Async, RemObjects.SDK.IROService_Async, RemObjects.SDK.IROService
    {
        IAsyncResult BeginGetListaEntidades(AsyncCallback __Callback, Object __UserData);
        
        entidades2[] EndGetListaEntidades(IAsyncResult __AsyncResult);
        
        IAsyncResult BeginGetListaLinhasTabelas(AsyncCallback __Callback, Object __UserData);
        
        Dominio.Operacao.ObjetoValor.FcvOP[] EndGetListaLinhasTabelas(IAsyncResult __AsyncResult);
        
        IAsyncResult BeginGetListaLinhasTabelasEstado(bool finalizadas, AsyncCallback __Callback, Object __UserData);
        
        Dominio.Operacao.ObjetoValor.FcvOP[] EndGetListaLinhasTabelasEstado(IAsyncResult __AsyncResult);
        
        IAsyncResult BeginGetListaMetadados(AsyncCallback __Callback, Object __UserData);
        
        metadadosTabelas2[] EndGetListaMetadados(IAsyncResult __AsyncResult);
        
        IAsyncResult BeginGetListaEntidadesFormas(int codigoLinha, AsyncCallback __Callback, Object __UserData);
        
        linhasEntidadesFormas2[] EndGetListaEntidadesFormas(IAsyncResult __AsyncResult);
        
        IAsyncResult BeginGetListaEnlacesItinerariosCoordenadas(int codigoLinha, AsyncCallback __Callback, Object __UserData);
        
        linhasEnlacesItinerariosCoordenadas2[] EndGetListaEnlacesItinerariosCoordenadas(IAsyncResult __AsyncResult);
        
        IAsyncResult BeginFinalizarAlarme(Contexto.Operacao.Entidades.VeiculoAlarme alarme, AsyncCallback __Callback, Object __UserData);
        
        void EndFinalizarAlarme(IAsyncResult __AsyncResult);
        
        IAsyncResult BeginGetLinhaTabela(int codigoLinhaTabela, AsyncCallback __Callback, Object __UserData);
        
        Dominio.Operacao.ObjetoValor.FcvOP EndGetLinhaTabela(IAsyncResult __AsyncResult);
        
        IAsyncResult BeginCancelarAlarmesDerivados(int CodigoAlarmePai, AsyncCallback __Callback, Object __UserData);
        
        void EndCancelarAlarmesDerivados(IAsyncResult __AsyncResult);
        
        IAsyncResult BeginCriarAlarmesComboio(Contexto.Operacao.Entidades.VeiculoAlarme[] alarmes, AsyncCallback __Callback, Object __UserData);
        
        void EndCriarAlarmesComboio(IAsyncResult __AsyncResult);
    }
}
