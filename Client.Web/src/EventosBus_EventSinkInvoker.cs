/*
 * Delivers event messages to local handlers. Each static Invoke_ method reads that event's
 * arguments from the IMessage by name, then calls the matching IEventosBus method on every entry
 * of __Handlers in index order, and all handlers receive the same deserialized instance. Methods
 * whose argument is an object or array register it with an ObjectDisposer and call its Dispose in
 * a finally block, so disposal runs after the handler loop or when a handler throws. The
 * int-argument and no-argument events skip this step. A handler that throws stops the loop, so
 * later handlers miss that event.
 */
using System.Reflection;
using RemObjects.SDK;

#pragma warning disable 1591

namespace Client.Web
{
  [System.Reflection.Obfuscation(Exclude=true)]
  public class EventosBus_EventSinkInvoker : RemObjects.SDK.EventSinkInvoker 
  { 
    [System.Reflection.Obfuscation(Exclude=true)]
    public static void Invoke_enviaAtualizacoesHistorico(RemObjects.SDK.IROEventSinkHandlers __Handlers, RemObjects.SDK.IMessage __Message)
    {
			// Created before the try so the finally block can always reach it; it holds the one
			// value read below.
			ObjectDisposer temp = new ObjectDisposer(1);
      try
                {
                    // The name passed to Read must match the parameter name the sender wrote,
                    // including case: this event uses "lista", while the table-lines event uses
                    // "Lista".
                    Dominio.Operacao.ObjetoValor.Eventos.PosicaoAtualizacao[] lista = (Dominio.Operacao.ObjetoValor.Eventos.PosicaoAtualizacao[])__Message.Read("lista", typeof(Dominio.Operacao.ObjetoValor.Eventos.PosicaoAtualizacao[]), RemObjects.SDK.StreamingFormat.Default);
					temp.Add(lista);
         // Each handler must implement IEventosBus; otherwise the as cast yields null and the call
         // throws, which ends the loop for the remaining handlers.
         for (int i=0; i<__Handlers.Count; i++)
           (__Handlers[i] as IEventosBus).enviaAtualizacoesHistorico(lista);
      } finally { temp.Dispose(); }
    } 
    [System.Reflection.Obfuscation(Exclude=true)]
    public static void Invoke_enviaAtualizacoesTabelasLinhas(RemObjects.SDK.IROEventSinkHandlers __Handlers, RemObjects.SDK.IMessage __Message)
    {
			ObjectDisposer temp = new ObjectDisposer(1);
      try
                {
                    Dominio.Operacao.ObjetoValor.FcvOP[] Lista = (Dominio.Operacao.ObjetoValor.FcvOP[])__Message.Read("Lista", typeof(Dominio.Operacao.ObjetoValor.FcvOP[]), RemObjects.SDK.StreamingFormat.Default);
					temp.Add(Lista);
         for (int i=0; i<__Handlers.Count; i++)
           (__Handlers[i] as IEventosBus).enviaAtualizacoesTabelasLinhas(Lista);
      } finally { temp.Dispose(); }
    } 
    [System.Reflection.Obfuscation(Exclude=true)]
    public static void Invoke_enviaAtualizacoesAlarmes(RemObjects.SDK.IROEventSinkHandlers __Handlers, RemObjects.SDK.IMessage __Message)
    {
			ObjectDisposer temp = new ObjectDisposer(1);
      try
                {
                    Contexto.Operacao.Entidades.VeiculoAlarme[] listaAlarmes = (Contexto.Operacao.Entidades.VeiculoAlarme[])__Message.Read("listaAlarmes", typeof(Contexto.Operacao.Entidades.VeiculoAlarme[]), RemObjects.SDK.StreamingFormat.Default);
					temp.Add(listaAlarmes);
         for (int i=0; i<__Handlers.Count; i++)
           (__Handlers[i] as IEventosBus).enviaAtualizacoesAlarmes(listaAlarmes);
      } finally { temp.Dispose(); }
    } 
    [System.Reflection.Obfuscation(Exclude=true)]
    public static void Invoke_enviaAddLinhaTabela(RemObjects.SDK.IROEventSinkHandlers __Handlers, RemObjects.SDK.IMessage __Message)
    {
			ObjectDisposer temp = new ObjectDisposer(1);
      try
                {
                    Dominio.Operacao.ObjetoValor.FcvOP novaFcvOP = (Dominio.Operacao.ObjetoValor.FcvOP)__Message.Read("novaFcvOP", typeof(Dominio.Operacao.ObjetoValor.FcvOP), RemObjects.SDK.StreamingFormat.Default);
					temp.Add(novaFcvOP);
         for (int i=0; i<__Handlers.Count; i++)
           (__Handlers[i] as IEventosBus).enviaAddLinhaTabela(novaFcvOP);
      } finally { temp.Dispose(); }
    } 
    [System.Reflection.Obfuscation(Exclude=true)]
    public static void Invoke_enviaRemoverLinhaTabela(RemObjects.SDK.IROEventSinkHandlers __Handlers, RemObjects.SDK.IMessage __Message)
    {
			// A plain Int32 needs no disposal, so this event reads the value and loops without a
			// try/finally.
			int codigo = __Message.ReadInt32("codigo");

         for (int i=0; i<__Handlers.Count; i++)
           (__Handlers[i] as IEventosBus).enviaRemoverLinhaTabela(codigo);
    } 
    [System.Reflection.Obfuscation(Exclude=true)]
    public static void Invoke_enviaRecarregarLinhasTabelas(RemObjects.SDK.IROEventSinkHandlers __Handlers, RemObjects.SDK.IMessage __Message)
    {
			 // This event carries no arguments, so nothing is read from __Message.
			 for (int i=0; i<__Handlers.Count; i++)
           (__Handlers[i] as IEventosBus).enviaRecarregarLinhasTabelas();
    } 
    [System.Reflection.Obfuscation(Exclude=true)]
    public static void Invoke_enviaFinalizarAlarme(RemObjects.SDK.IROEventSinkHandlers __Handlers, RemObjects.SDK.IMessage __Message)
    {
			ObjectDisposer temp = new ObjectDisposer(1);
      try
                {
                    // Every handler receives this same alarme instance. It is added to temp before
                    // the loop, so the finally block releases it only after all handlers have run
                    // or one has thrown.
                    Contexto.Operacao.Entidades.VeiculoAlarme alarme = (Contexto.Operacao.Entidades.VeiculoAlarme)__Message.Read("alarme", typeof(Contexto.Operacao.Entidades.VeiculoAlarme), RemObjects.SDK.StreamingFormat.Default);
					temp.Add(alarme);
         for (int i=0; i<__Handlers.Count; i++)
           (__Handlers[i] as IEventosBus).enviaFinalizarAlarme(alarme);
      } finally { temp.Dispose(); }
    } 
  }
} 
#pragma warning restore 1591
