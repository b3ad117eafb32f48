/*
 * Relays message-queue events to one SignalR connection for one user. On construction it registers
 * with DBClientMQObservable, and UsuarioDesconectado removes it, so the observable must already
 * exist. Each Ao* callback only adds a task to QueueTasks rather than sending inline. The matching
 * private Atualizar* method then wraps the payload in a PacoteEventosUsuario tagged with its
 * TiposEventos value, sends it to ConnectionID and logs any failure, so one failed send does not
 * reach the observable.
 */
using Dominio.SetoresShape.Especificacao.Eventos;
using Dominio.SetoresShape.ObjetoValor;
using Dominio.SetoresShape.ObjetoValor.Eventos;
using InfraEstrutura;
using InfraEstrutura.SignalR;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dominio.SetoresShape.Eventos
{
    public class UsuarioVeiculoSignal : UsuarioSignalR, IDBClientListener
    {
        #region Construtores
        public UsuarioVeiculoSignal(int codigoUsuario, ISignalRController signalController, string connectionId)
            : base(signalController, connectionId, codigoUsuario)
        {
            DBClientMQObservable.Instance().RegistrarListener(this);
        }
        #endregion

        #region Atualizar

        public void AoAtualizarPeriodicos(IList<TPontoPeriodico> periodicos)
        {
            // The lambda captures the list reference, so the send uses whatever that list holds
            // when the task runs.
            QueueTasks.Instance().Add(() =>
            {
                AtualizarPeriodicos(periodicos);
            });
        }

        private void AtualizarPeriodicos(IList<TPontoPeriodico> periodicos)
        {
            try
            {
                _signalController.SendMessage<PacoteEventosUsuario<IList<TPontoPeriodico>>>(new PacoteEventosUsuario<IList<TPontoPeriodico>>(TiposEventos.AtualizacaoPeriodicos, periodicos), ConnectionID);
            }
            catch (Exception erro)
            {
                Logger.Error(erro);
            }
        }

        public void AoAtualizarStatus(IList<TStatusVeiculo> status)
        {
            QueueTasks.Instance().Add(() =>
            {
                AtualizarStatus(status);
            });
        }

        private void AtualizarStatus(IList<TStatusVeiculo> status)
        {
            try
            {
                _signalController.SendMessage<PacoteEventosUsuario<IList<TStatusVeiculo>>>(new PacoteEventosUsuario<IList<TStatusVeiculo>>(TiposEventos.AtualizacaoStatus, status), ConnectionID);
            }
            catch (Exception erro)
            {
                Logger.Error(erro);
            }
        }

        public void AoAtualizarStatusComandosTempoReal(TStatusComandoTempoReal statusComandosTempoReal)
        {
            QueueTasks.Instance().Add(() =>
            {
                AtualizarStatusComandosTempoReal(statusComandosTempoReal);
            });
        }

        private void AtualizarStatusComandosTempoReal(TStatusComandoTempoReal statusComandosTempoReal)
        {
            try
            {
                // Positions are sent newest first. The status object is the single instance handed
                // to every listener, so this replaces Posicoes on it for all of them. A null list
                // is sent as it is.
                if (statusComandosTempoReal.Posicoes != null)
                    statusComandosTempoReal.Posicoes = statusComandosTempoReal.Posicoes.OrderByDescending(r => r.DataHora).ToList();

                _signalController.SendMessage<PacoteEventosUsuario<TStatusComandoTempoReal>>(new PacoteEventosUsuario<TStatusComandoTempoReal>(TiposEventos.StatusTempoReal, statusComandosTempoReal), ConnectionID);
            }
            catch (Exception erro)
            {
                Logger.Error(erro);
            }
        }

        public void AoAtualizarVeiculosParados(IList<VeiculoItemGrid> veiculos)
        {
            QueueTasks.Instance().Add(() =>
            {
                AtualizarVeiculosParados(veiculos);
            });
        }

        private void AtualizarVeiculosParados(IList<VeiculoItemGrid> veiculos)
        {
            try
            {
                // The list is the one the observable built for this tick, holding only the
                // vehicles it judged stopped.
                _signalController.SendMessage<PacoteEventosUsuario<IList<VeiculoItemGrid>>>(new PacoteEventosUsuario<IList<VeiculoItemGrid>>(TiposEventos.VeiculosParados, veiculos), ConnectionID);
            }
            catch (Exception erro)
            {
                Logger.Error(erro);
            }
        }

        #endregion

        /// <summary>
        /// Removes this object from the observable. Until this runs, every queue event still adds a
        /// send for this connection.
        /// </summary>
        public override void UsuarioDesconectado()
        {
            DBClientMQObservable.Instance().RemoverListener(this);
        }
    }
}
