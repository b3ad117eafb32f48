/*
 * A process-wide singleton receives ActiveMQ messages through a ConsumidorMQHandler, turns each
 * one from JSON into an EventoEditorRotas, and hands it to every registered IEditorRotasListener.
 * One static lock guards both creating the instance and changing the listener list. InstanceStatic
 * disposes the current instance and moves its listeners to a fresh one.
 */
using Dominio.EditorRotas.Contratos.Eventos;
using System;
using System.Collections.Generic;
using InfraEstrutura;
using InfraEstrutura.ActiveMQ;

namespace Dominio.EditorRotas.Eventos {
    public class EditorRotasMQObserver : IDisposable
    {
        private static EditorRotasMQObserver instance = null;
        private ConsumidorMQHandler handler;
        private static readonly Object _lock = new Object();

        public static EditorRotasMQObserver Instance() 
        {
            lock (_lock)
            {
                if (instance == null) instance = new EditorRotasMQObserver();
                return instance;
            }
        }

        private List<IEditorRotasListener> listeners = null;
						
        private EditorRotasMQObserver()
        {
            handler = new ConsumidorMQHandler(ProcessarEventos, TipoMQ.ActiveMQ);
            listeners = new List<IEditorRotasListener>();
        }

        private Object ProcessarEventos(MensagemMQ mensagem)
        {
            List<IEditorRotasListener> copia;
            // The snapshot is taken under the lock so callbacks run without holding it, and a
            // listener can register or remove listeners during dispatch without changing the list
            // being iterated.
            lock (_lock) copia = new List<IEditorRotasListener>(listeners);
            copia.ForEach(l =>
            {
                // The JSON is deserialized again for each listener, and an exception thrown by one
                // callback stops delivery to the listeners after it.
                l.AoProcessarEventos(mensagem.GetConteudoCru().JsonToObject<Dominio.EditorRotas.ObjetoValor.EventoEditorRotas>());
            });

            return mensagem;
        }
        public void RemoverListener(IEditorRotasListener listener) { lock (_lock) listeners.Remove(listener); }

        public void RegistrarListener(IEditorRotasListener listener) { lock (_lock) listeners.Add(listener); }

        /// <summary>
        /// Caso for preciso manter subscribes, isso irá manter.
        /// Remove a instância atual para uma nova subir.
        /// </summary>
        public void InstanceStatic()
        {
            var temporario = new List<IEditorRotasListener>();
            // The listeners are copied before Dispose, because Dispose sets the list to null.
            lock (_lock) temporario.AddRange(this.listeners);
            Dispose();
            lock (_lock)
            {
                // The static reference is cleared only if it still points here, so an instance
                // created by another caller is kept.
                if (instance == this) instance = null;
            }
            Instance();
            lock (_lock) instance.listeners.AddRange(temporario);
        }

        #region IDisposable Support
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                handler.Dispose();
                this.listeners = null;
                this.handler = null;
            }
        }
        // finalizer
        ~EditorRotasMQObserver() {
            // Passing false skips releasing the handler during finalization.
            Dispose(false);
        }
        #endregion
    }
}
