/*
 * Receives demand and task feedback messages from two ActiveMQ queues and passes each one to every
 * registered IDemandaTarefaListener. One shared instance owns both queue consumers and the
 * listener list, and it is created lazily under a static lock. Each consumer callback reads the
 * event type from the message's function, turns the raw JSON content into the matching event
 * object and calls the matching listener method. Listeners are added and removed by swapping in a
 * changed copy of the list, so a dispatch already running keeps iterating the list it started
 * with.
 */
using Contexto.DemandaTarefa.Entidades;
using Dominio.DemandaTarefa.Especificacao.Eventos;
using Dominio.DemandaTarefa.ObjetoValor.Eventos;
using InfraEstrutura;
using InfraEstrutura.ActiveMQ;
using System;
using System.Collections.Generic;

namespace Dominio.DemandaTarefa.Eventos
{
    public class DemandaTarefaMQObserver : IDisposable
    {
        /// <summary>
        /// The first call builds the instance. The lock stops two concurrent first calls from
        /// creating two sets of queue consumers.
        /// </summary>
        public static DemandaTarefaMQObserver Instance()
        {
            lock (_lock)
            {
                if (instance == null) instance = new DemandaTarefaMQObserver();

                return instance;
            }
        }

        private static DemandaTarefaMQObserver instance = null;
        private static object _lock = new object();

        private DemandaTarefaMQObserver()
        {
            // Each handler binds one queue type to one callback: demand events go to
            // ProcessarDemandasRecebidas and task events go to ProcessarTarefasRecebidas.
            handlerDemandas = new ConsumidorMQHandler(new MQMessageListener(ProcessarDemandasRecebidas), TipoMQ.BIG_DECIDE_FEEDBACK_CONSULTA_DEMANDA);
            handlerTarefas = new ConsumidorMQHandler(new MQMessageListener(ProcessarTarefasRecebidas), TipoMQ.BIG_DECIDE_FEEDBACK_CONSULTA_TAREFA);
            listeners = new List<IDemandaTarefaListener>();
        }

        private List<IDemandaTarefaListener> listeners = null;

        private ConsumidorMQHandler handlerDemandas = null, handlerTarefas = null;

        /// <summary>
        /// The JSON is parsed inside each lambda, so it is parsed once per registered listener, and
        /// not at all when there are no listeners. An event type that is not in the switch is
        /// ignored, and the message is still returned.
        /// </summary>
        private object ProcessarDemandasRecebidas(MensagemMQ mensagem)
        {
            var tipoEvento = mensagem.GetFuncao<TipoEventoDemanda>();

            switch (tipoEvento)
            {
                case TipoEventoDemanda.NovaDemanda:
                    listeners.ForEach(l => l.AoReceberNovasDemanda(mensagem.GetConteudoCru().JsonToObject<DemandaEvento>()));
                    break;
                
                case TipoEventoDemanda.ApontamentoDemanda:
                    listeners.ForEach(l => l.AoReceberApontamentosDemanda(mensagem.GetConteudoCru().JsonToObject<DemandaApontamento>()));
                    break;

                case TipoEventoDemanda.AlteracaoDemanda:
                    listeners.ForEach(l => l.AoReceberAlteracaoDemanda(mensagem.GetConteudoCru().JsonToObject<DemandaEvento>()));
                    break;

                case TipoEventoDemanda.ExclusaoDemanda:
                    listeners.ForEach(l => l.AoReceberExclusaoDemanda(mensagem.GetConteudoCru().JsonToObject<DemandaEvento>()));
                    break;
            }

            return mensagem;
        }

        private object ProcessarTarefasRecebidas(MensagemMQ mensagem)
        {
            var tipoEvento = mensagem.GetFuncao<TipoEventoTarefa>();

            switch (tipoEvento)
            {
                case TipoEventoTarefa.ApontamentoTarefa:
                    listeners.ForEach(l => l.AoReceberApontamentosTarefa(mensagem.GetConteudoCru().JsonToObject<TarefaApontamento>()));
                    break;

                case TipoEventoTarefa.AlteracaoTarefa:
                    listeners.ForEach(l => l.AoReceberAlteracaoTarefa(mensagem.GetConteudoCru().JsonToObject<TarefaEvento>()));
                    break;

                case TipoEventoTarefa.NovaTarefa:
                    listeners.ForEach(l => l.AoReceberNovaTarefa(mensagem.GetConteudoCru().JsonToObject<TarefaEvento>()));
                    break;

                case TipoEventoTarefa.ExclusaoTarefa:
                    listeners.ForEach(l => l.AoReceberExclusaoTarefa(mensagem.GetConteudoCru().JsonToObject<TarefaEvento>()));
                    break;
            }

            return mensagem;
        }

        public void RemoverListener(IDemandaTarefaListener listener)
        {
            lock (_lock)
            {
                // The list is copied, changed and then swapped instead of edited in place, so a
                // ForEach running in a consumer callback never sees it change. Removing a listener
                // that is not registered leaves the list as it was.
                var novos = new List<IDemandaTarefaListener>(listeners);
                novos.Remove(listener);
                listeners = novos;
            }
        }

        public void RegistrarListener(IDemandaTarefaListener listener)
        {
            lock (_lock)
            {
                // Registering the same listener twice adds it twice, and it then receives each
                // event twice.
                var novos = new List<IDemandaTarefaListener>(listeners);
                novos.Add(listener);
                listeners = novos;
            }
        }

        /// <summary>
        /// Stops both consumers and clears the shared instance, so the next Instance() call builds
        /// a fresh observer with an empty list.
        /// </summary>
        public void Dispose()
        {
            handlerDemandas.Dispose();
            handlerTarefas.Dispose();

            listeners = null;
            handlerDemandas = null;
            handlerTarefas = null;
            instance = null;
        }

        /// <summary>
        /// Copies the listeners before Dispose sets the list to null, builds a new instance, and
        /// adds the copies to that instance.
        /// </summary>
        public void InstanceStatic()
        {
            List<IDemandaTarefaListener> listeners_ = new List<IDemandaTarefaListener>();

            listeners_.AddRange(listeners);

            Dispose();

            Instance();

            instance.listeners.AddRange(listeners_);
        }
    }
}
