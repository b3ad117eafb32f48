/*
 * Defines the bus service contract with its Begin/End asynchronous twin, plus the EventosBus sink
 * through which changes reach clients. EventBridge in Service/Cliente.cs implements the sink. Each
 * of its event methods first drops listeners not read for five minutes. It then queues the payload
 * into every remaining Listener and pulses it.
 */
namespace Client.Web
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Reflection;
    using RemObjects.SDK;


    public interface IBusClassesServico : RemObjects.SDK.IROService
    {
        void AtualizarHistorico(linhasHistoricoAtualizacao2[] AtualizacoesHistorico);
        
        void AtualizarTabelasLinhas(linhaTabelaAtualizacao2[] AtualizacoesTabelasLinhas);
        
        void InformarNovosAlarmesBus(avisoNovosAlarmesBus2[] ListaProcessadaBus);
        
        void InformarLinhasTabelas_Del_Add();
        
        void RecarragarLinhasTabelas();
    }
    
    /// <summary>
    /// EventBridge runs all seven event methods under one shared lock, so payloads are queued to
    /// listeners one call at a time and in arrival order.
    /// </summary>
    [EventSink(Name="EventosBus", InvokerClass=typeof(EventosBus_EventSinkInvoker))]
    [Obfuscation(Exclude=true)]
    public interface IEventosBus : RemObjects.SDK.IROEventSink
    {
        void enviaAtualizacoesHistorico(Dominio.Operacao.ObjetoValor.Eventos.PosicaoAtualizacao[] lista);
        
        void enviaAtualizacoesTabelasLinhas(Dominio.Operacao.ObjetoValor.FcvOP[] Lista);
        
        void enviaAtualizacoesAlarmes(Contexto.Operacao.Entidades.VeiculoAlarme[] listaAlarmes);
        
        void enviaAddLinhaTabela(Dominio.Operacao.ObjetoValor.FcvOP novaFcvOP);
        
        void enviaRemoverLinhaTabela(int codigo);
        
        /// <summary>
        /// EventBridge turns this into a boolean flag on each listener, so several reload events
        /// before the next read collapse into one. The list-based events, by contrast, accumulate
        /// every payload.
        /// </summary>
        void enviaRecarregarLinhasTabelas();
        
        void enviaFinalizarAlarme(Contexto.Operacao.Entidades.VeiculoAlarme alarme);
    }
    
    public interface IBusClassesServico_Async : RemObjects.SDK.IROService_Async, RemObjects.SDK.IROService
    {
        IAsyncResult BeginAtualizarHistorico(linhasHistoricoAtualizacao2[] AtualizacoesHistorico, AsyncCallback __Callback, Object __UserData);
        void EndAtualizarHistorico(IAsyncResult __AsyncResult);
        IAsyncResult BeginAtualizarTabelasLinhas(linhaTabelaAtualizacao2[] AtualizacoesTabelasLinhas, AsyncCallback __Callback, Object __UserData);
        void EndAtualizarTabelasLinhas(IAsyncResult __AsyncResult);
        IAsyncResult BeginInformarNovosAlarmesBus(avisoNovosAlarmesBus2[] ListaProcessadaBus, AsyncCallback __Callback, Object __UserData);
        void EndInformarNovosAlarmesBus(IAsyncResult __AsyncResult);
        IAsyncResult BeginInformarLinhasTabelas_Del_Add(AsyncCallback __Callback, Object __UserData);
        void EndInformarLinhasTabelas_Del_Add(IAsyncResult __AsyncResult);
        IAsyncResult BeginRecarragarLinhasTabelas(AsyncCallback __Callback, Object __UserData);
        void EndRecarragarLinhasTabelas(IAsyncResult __AsyncResult);
    }
}
