/*
 * Bridges message-queue consumers to in-process listeners through a lazily created singleton.
 * Construction opens five subscriptions. Four go through ConsumidorMQHandler, and the periodic one
 * goes through the static RabbitMQ connection. Each is bound to a private method that deserializes
 * the payload and calls the matching callback on each registered IDBClientListener. Two public
 * methods push alarm handling and popup removal through the same fan-out without a queue.
 * InstanceStatic rebuilds the singleton and its subscriptions while carrying the listeners over.
 */
using Contexto.VeiculosGenerico.Entidades;
using Dominio.VeiculosGenerico.ObjetoValor;
using Dominio.VeiculosGenerico.ObjetoValor.Eventos;
using Dominio.VeiculosGenerico.Especificacao.Eventos;
using InfraEstrutura;
using InfraEstrutura.ActiveMQ;
using Dalnolia.Infra.RabbitMQ;
using Dalnolia.Infra.RabbitMQ.interfaces;
using RabbitMQ.Client;
using System;
using System.Collections.Generic;

namespace Dominio.VeiculosGenerico.Eventos
{
   public class DBClientMQObservable:IDisposable
    {
        /// <summary>
        /// Used by both Instance overloads, listener registration and InstanceStatic, so singleton
        /// creation and listener list replacement are serialized.
        /// </summary>
        private static object _lock = new object();
        private List<IDBClientListener> listeners = null;
        private static DBClientMQObservable instance = null;
        private readonly ConsumidorMQHandler handlerStatus = null;
        private readonly ConsumidorMQHandler handlerAlarmes = null;
        private readonly ConsumidorMQHandler handlerPeriodicos = null;
        private readonly ConsumidorMQHandler handlerTempoReal = null;
        private readonly ConsumidorMQHandler handlerNotificacaoManutencao;
        private readonly IModel handlerPeriodicosMQ;
        /// <summary>
        /// Static so the constructor can read it. Only the overload that takes a connection sets
        /// it, and it is kept for later constructions, including the rebuild in InstanceStatic.
        /// </summary>
        static private IConnectionRabbitMQ _connectionRabbitMQ;

        public static DBClientMQObservable Instance()
        {
            lock (_lock)
            {
                if (instance == null)
                    instance = new DBClientMQObservable();
                return instance;
            }
        }
        /// <summary>
        /// Stores the connection on every call, even when the singleton already exists, so the
        /// connection only matters to a later construction. This overload must run before the first
        /// construction, because the constructor subscribes through _connectionRabbitMQ.
        /// </summary>
        public static DBClientMQObservable Instance(IConnectionRabbitMQ connectionRabbitMQ)
        {
            lock (_lock)
            {
                _connectionRabbitMQ = connectionRabbitMQ;
                if (instance == null)
                    instance = new DBClientMQObservable();
                return instance;
            }
        }

        private DBClientMQObservable()
        {
            handlerStatus = new ConsumidorMQHandler(this.ProcessarStatusRecebidos, TipoMQ.REGISTROS);
            handlerAlarmes = new ConsumidorMQHandler(this.ProcessarAlarmesRecebidos, TipoMQ.ALARMES);
            // Periodic points arrive through RabbitMQ directly instead of a ConsumidorMQHandler.
            // The returned channel is kept so Dispose can release the subscription.
            handlerPeriodicosMQ = _connectionRabbitMQ.Subscribe(TipoMQ.PERIODICOS.Descricao(), ProcessarPeriodicosRecebidos);
            handlerTempoReal = new ConsumidorMQHandler(this.ProcessarStatusComandosTempoRealRecebidos, TipoMQ.STATUSTEMPOREAL);
            handlerNotificacaoManutencao = new ConsumidorMQHandler(ProcessarNotificacaoManutencao,TipoMQ.MANUTENCAO);
            listeners = new List<IDBClientListener>();
        }

        /// <summary>
        /// Unlike the other queue callbacks, this one tolerates a null list and null entries, and
        /// it parses with ParseConteudo rather than GetConteudo.
        /// </summary>
        private object ProcessarNotificacaoManutencao(MensagemMQ mensagem)
        {
            try
            {
                VeiculoEventoManutencao veiculo = mensagem.ParseConteudo<VeiculoEventoManutencao>();
                listeners?.ForEach(l =>
                {
                    if (l == null) return;
                    l.AoReceberNotificacaoManutencao(veiculo);
                });
            }
            catch (Exception excp)
            {
                // A failure in parsing or in any listener lands here. The raw payload is logged
                // first so the error entry that follows can be matched to it, and the message is
                // still returned. A listener that throws stops delivery to the listeners after it
                // for this message.
                Logger.Info("Conteúdo Recebido Que gerou o erro que vem logo em seguida: " + mensagem.GetConteudoCru());
                Logger.Error(excp);
            }
            return mensagem;
        }
        
        /// <summary>
        /// Callback for the RabbitMQ subscription. It returns nothing, whereas the
        /// ConsumidorMQHandler callbacks hand the message back.
        /// </summary>
        private void ProcessarPeriodicosRecebidos(MessageRabbitMQ mensagem)
        {
            try
            {
                IList<TPontoPeriodico> periodicos = mensagem.GetConteudo<IList<TPontoPeriodico>>();
                if(listeners != null)
                    listeners.ForEach(l => l.AoAtualizarPeriodicos(periodicos));

            }
            catch (Exception excp)
            {
                Logger.Info("Conteúdo Recebido Que gerou o erro que vem logo em seguida: " + mensagem.GetConteudoCru());
                Logger.Error(excp);
            }
        }

        private object ProcessarAlarmesRecebidos(MensagemMQ mensagem)
        {
            try
            {
                IList<TNovoAlarme> alarmes = mensagem.GetConteudo<IList<TNovoAlarme>>();
                // Logs both the deserialized alarms and the raw text on every alarm message, not
                // only on error.
                Logger.Info(alarmes.ToJson());
                Logger.Info(mensagem.GetConteudoCru());
                listeners.ForEach(l => l.AoAtualizarAlarmes(alarmes));
            }
            catch (Exception excp)
            {
                Logger.Info("Conteúdo Recebido Que gerou o erro que vem logo em seguida: " + mensagem.GetConteudoCru());
                Logger.Error(excp);
            }

            return mensagem;
        }

        private object ProcessarStatusRecebidos(MensagemMQ mensagem)
        {
            try
            {
                IList<TStatusVeiculo> status = mensagem.GetConteudo<IList<TStatusVeiculo>>();
                listeners.ForEach(l => l.AoAtualizarStatus(status));

            }
            catch (Exception excp)
            {
                Logger.Info("Conteúdo Recebido Que gerou o erro que vem logo em seguida: " + mensagem.GetConteudoCru());
                Logger.Error(excp);
            }
            return mensagem;
        }
        /// <summary>
        /// Not bound to a queue, so the catch logs the alarms as JSON because there is no raw
        /// message to show.
        /// </summary>
        public void ProcessarAlarmesTratados(IList<VeiculoAlarme> alarmes)
        {
            try
            {
                listeners.ForEach(l => l.AoTratarAlarme(alarmes));
                
            }
            catch (Exception excp)
            {
                Logger.Info("Conteúdo Recebido Que gerou o erro que vem logo em seguida: " + alarmes.ToJson());
                Logger.Error(excp);
            }
        }
        private object ProcessarStatusComandosTempoRealRecebidos(MensagemMQ mensagem)
        {
            try
            {
                TStatusComandoTempoReal statusComandosTempoReal = mensagem.GetConteudo<TStatusComandoTempoReal>();
                listeners.ForEach(l => l.AoAtualizarStatusComandosTempoReal(statusComandosTempoReal));
            }
            catch (Exception excp)
            {
                Logger.Info("Conteúdo Recebido Que gerou o erro que vem logo em seguida: " + mensagem.GetConteudoCru());
                Logger.Error(excp);
            }
            return mensagem;
        }
        public void ProcessarRemocaoPopups(PopUpVeiculo popup)
        {
            try
            {
                listeners.ForEach(l => l.AoRemoverPopup(popup) );
            }
            catch (Exception excp)
            {
                Logger.Info("Conteúdo Recebido Que gerou o erro que vem logo em seguida: " + popup.ToJson());
                Logger.Error(excp);
            }
        }
        

        /// <summary>
        /// Copy-on-write under the lock: a dispatch in progress keeps iterating the list it started
        /// with.
        /// </summary>
        public void RemoverListener(IDBClientListener listener)
        {
            lock (_lock)
            {
                var novos = new List<IDBClientListener>(listeners);
                novos.Remove(listener);
                listeners = novos;
            }
        }
        public void RegistrarListener(IDBClientListener listener)
        {
            lock (_lock)
            {
                // Uses the same copy-on-write as removal. Adding one listener twice registers it
                // twice, so it is called twice per event until removed twice, since Remove drops
                // only the first match.
                var novos = new List<IDBClientListener>(listeners);
                novos.Add(listener);
                listeners = novos;
            }
        }
        /// <summary>
        /// Snapshots the listeners, disposes this instance's subscriptions, and clears the static
        /// reference only if it still points here. It then obtains an instance through Instance(),
        /// which reuses the stored connection, and appends the snapshot. If another instance had
        /// already replaced this one, the snapshot is appended to that existing instance. Callers
        /// holding the old reference keep a disposed object.
        /// </summary>
        public void InstanceStatic()
        { 
            var currentList = new List<IDBClientListener>();
            currentList.AddRange(listeners);

            Dispose();
            lock (_lock)
            {
                if (instance == this)
                    instance = null;
            }
            Instance();

            instance.listeners.AddRange(currentList);

        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Only the managed path does work. When called from the finalizer with false, nothing is
        /// disposed, following the standard dispose pattern of not touching other managed objects
        /// during finalization.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                //despose managed resources
                handlerStatus?.Dispose();
                handlerAlarmes?.Dispose();
                handlerPeriodicos?.Dispose();
                handlerTempoReal?.Dispose();
                handlerNotificacaoManutencao?.Dispose();
                handlerPeriodicosMQ?.Dispose();
            }
        }
        ~DBClientMQObservable()
        {
            Dispose(false);
        }
    }
}
