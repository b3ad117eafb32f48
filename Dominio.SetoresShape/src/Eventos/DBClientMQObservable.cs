/*
 * Singleton hub that listens to three message-queue types and passes each decoded payload to every
 * registered IDBClientListener, such as the cache observer and the per-connection SignalR
 * listeners. CreateInstance must run before anything calls Instance(), which only returns the
 * current field and may give null. A timer also polls the query service for the vehicle grid and
 * pushes the vehicles whose VerificadorVelocidade is false as stopped. On each register or remove
 * the listener list is replaced, never edited.
 */
using Dominio.SetoresShape.Contratos.Aplicacao;
using Dominio.SetoresShape.Especificacao.Eventos;
using Dominio.SetoresShape.ObjetoValor;
using Dominio.SetoresShape.ObjetoValor.Eventos;
using InfraEstrutura.ActiveMQ;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dominio.SetoresShape.Eventos
{
    public class DBClientMQObservable
    {
        /// <summary>
        /// Guards both the singleton field and the replacement of the listener list.
        /// </summary>
        private static object _lock = new object();
        private static DBClientMQObservable instance = null;

        private ISetoresShapeConsultaServico _servicoConsulta;

        /// <summary>
        /// Copy-on-write: a broadcast iterates whichever list was current when it read the field,
        /// so a registration during a broadcast does not disturb it. A listener added at that
        /// moment first hears the next event.
        /// </summary>
        private List<IDBClientListener> listeners = null;
        private object _syncVeiculos = new object();

        System.Threading.Timer _timer = null;

        public static DBClientMQObservable Instance()
        {
            lock (_lock)
            {
                return instance;
            }
        }

        public static DBClientMQObservable CreateInstance(ISetoresShapeConsultaServico servicoConsulta)
        {
            lock (_lock)
            {
                if (instance == null)
                    instance = new DBClientMQObservable(servicoConsulta);

                return instance;
            }
        }

        private DBClientMQObservable(ISetoresShapeConsultaServico servicoConsulta)
        {
            _servicoConsulta = servicoConsulta;

            listeners = new List<IDBClientListener>();

            // Each consumer handler is created with its callback and queue type and is not kept in
            // a field.
            new ConsumidorMQHandler(ProcessarStatusRecebidos, TipoMQ.DBClientStatus);
            new ConsumidorMQHandler(ProcessarPeriodicosRecebidos, TipoMQ.DBClientPeriodicos);
            new ConsumidorMQHandler(ProcessarStatusComandosTempoRealRecebidos, TipoMQ.DBClientStatusComandosTempoReal);

            // The first check runs 60000 ms after construction and then every 30000 ms, on a
            // thread-pool thread.
            _timer = new System.Threading.Timer(new System.Threading.TimerCallback(VerificarTempoParadoVeiculos), null, 60000, 30000);
        }

        /// <summary>
        /// A failure while decoding or notifying is logged, with the raw payload first and then the
        /// exception. The message is returned either way.
        /// </summary>
        private object ProcessarPeriodicosRecebidos(MensagemMQ mensagem)
        {
            try
            {
                var periodicos = mensagem.GetConteudo<IList<TPontoPeriodico>>();
                // If one listener throws, ForEach stops and the listeners after it miss this
                // batch.
                listeners.ForEach(l => l.AoAtualizarPeriodicos(periodicos));
            }
            catch (Exception erro)
            {
                InfraEstrutura.Logger.Info(string.Format("Conteúdo Recebido Que gerou o erro que vem logo em seguida: {0}", mensagem.GetConteudoCru()), InfraEstrutura.TipoInfoLogger.Eventos);
                InfraEstrutura.Logger.Error(erro);
            }

            return mensagem;
        }

        private object ProcessarStatusRecebidos(MensagemMQ mensagem)
        {
            try
            {
                var status = mensagem.GetConteudo<IList<TStatusVeiculo>>();
                listeners.ForEach(l => l.AoAtualizarStatus(status));
            }
            catch (Exception erro)
            {
                InfraEstrutura.Logger.Info(string.Format("Conteúdo Recebido Que gerou o erro que vem logo em seguida: {0}", mensagem.GetConteudoCru()), InfraEstrutura.TipoInfoLogger.Eventos);
                InfraEstrutura.Logger.Error(erro);
            }

            return mensagem;
        }

        private object ProcessarStatusComandosTempoRealRecebidos(MensagemMQ mensagem)
        {
            try
            {
                var statusComandosTempoReal = mensagem.GetConteudo<TStatusComandoTempoReal>();
                listeners.ForEach(l => l.AoAtualizarStatusComandosTempoReal(statusComandosTempoReal));
            }
            catch (Exception erro)
            {
                InfraEstrutura.Logger.Info(string.Format("Conteúdo Recebido Que gerou o erro que vem logo em seguida: {0}", mensagem.GetConteudoCru()), InfraEstrutura.TipoInfoLogger.Eventos);
                InfraEstrutura.Logger.Error(erro);
            }

            return mensagem;
        }

        private void VerificarTempoParadoVeiculos(object stateInfo)
        {
            try
            {
                // A tick that runs longer than 30 seconds would overlap the next one; this lock
                // makes the ticks wait for each other.
                lock (_syncVeiculos)
                {
                    var veiculos = _servicoConsulta.CarregarVeiculosPeriodicosGrid();

                    // A null or empty result ends the tick without notifying anyone.
                    if (veiculos != null && veiculos.Count() > 0)
                    {
                        // The vehicles whose VerificadorVelocidade is false are the ones reported
                        // as stopped. If there are none, no event is sent.
                        List<VeiculoItemGrid> veiculosParados = veiculos.Where(r => !r.VerificadorVelocidade).ToList();

                        if (veiculosParados != null && veiculosParados.Count > 0)
                            listeners.ForEach(l => l.AoAtualizarVeiculosParados(veiculosParados));
                    }
                }
            }
            catch (Exception erro)
            {
                InfraEstrutura.Logger.Error(erro);
            }
        }

        /// <summary>
        /// Removing a listener that is not registered leaves the list's contents unchanged, and
        /// List.Remove drops only the first match.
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

        /// <summary>
        /// There is no duplicate check, so registering the same object twice makes it receive every
        /// event twice.
        /// </summary>
        public void RegistrarListener(IDBClientListener listener)
        {
            lock (_lock)
            {
                var novos = new List<IDBClientListener>(listeners);
                novos.Add(listener);
                listeners = novos;
            }
        }

        /// <summary>
        /// Lets other code push a real-time command status to all listeners as if it had come from
        /// the queue. A listener that throws stops delivery to the rest, and the error is logged.
        /// </summary>
        public void FinalizacaoTempoReal(TStatusComandoTempoReal statusComandosTempoReal)
        {
            try
            {
                listeners.ForEach(l => l.AoAtualizarStatusComandosTempoReal(statusComandosTempoReal));
            }
            catch (Exception erro)
            {
                InfraEstrutura.Logger.Error(erro);
            }
        }
    }
}
