/*
 * Pushes live vehicle updates to one SignalR connection for one user. On construction the object
 * registers itself as a listener with the shared DBClientMQObservable instance, and
 * UsuarioDesconectado removes it. Between the two, the Ao* callbacks other than AoRemoverPopup put
 * their work on the shared QueueTasks queue. That work later sends a PacoteEventosUsuario tagged
 * with a TiposEventos value to ConnectionID. Alarm work first queries the consultation service
 * with the user's operation list, and popups reach the user only for vehicles in the user's
 * vehicle list. Exceptions during sending are logged and not rethrown.
 */
using Dominio.VeiculosGenerico.Contratos.Aplicacao;
using Dominio.VeiculosGenerico.Enumeradores;
using Dominio.VeiculosGenerico.Especificacao.Eventos;
using Dominio.VeiculosGenerico.ObjetoValor;
using Dominio.VeiculosGenerico.ObjetoValor.Eventos;
using Contexto.VeiculosGenerico.Entidades;
using InfraEstrutura;
using InfraEstrutura.SignalR;
using System;
using System.Collections.Generic;
using System.Linq;
using Contexto.Comum.Entidades;
using Perfil = Contexto.Comum.Entidades.Perfil;

namespace Dominio.VeiculosGenerico.Eventos
{
    public class UsuarioVeiculoSignal : UsuarioSignalR, IDBClientListener
    {
        private readonly IVeiculosGenericoConsultaServico _veiculosConsulta;
        /// <summary>
        /// Operation codes passed to every alarm query, limiting popup and pending-count lookups to
        /// these operations.
        /// </summary>
        private readonly List<int> _listaOperacoes;
        /// <summary>
        /// Checked in AoAtualizarAlarmes to decide whether this user receives alarm updates at all.
        /// </summary>
        private readonly List<Perfil> _permissoesUsuario;
        /// <summary>
        /// Vehicles this user may see; a popup whose vehicle code is not in this list is dropped.
        /// </summary>
        private readonly List<int> _listaVeiculos;
        public FiltroUsuarioVeiculo Filtro { get; set; }
        public bool SemFiltro { get; set; }

        public UsuarioVeiculoSignal(int codigoUsuario, List<int> listaOperacoes, List<int> listaVeiculos, List<Perfil> permissoesUsuario, ISignalRController signalController, string connectionId, bool semFiltro,IVeiculosGenericoConsultaServico veiculosConsulta)
            : base(signalController, connectionId, codigoUsuario)
        {
            SemFiltro = semFiltro;
            _veiculosConsulta = veiculosConsulta;
            _listaOperacoes = listaOperacoes;
            _permissoesUsuario = permissoesUsuario;
            _listaVeiculos = listaVeiculos;
            // Registration comes after every field is assigned, because the callbacks it enables
            // read these fields.
            Init();
        }

        private void Init()
        {
            DBClientMQObservable.Instance().RegistrarListener(this);
        }

        public void AoAtualizarPeriodicos(IList<TPontoPeriodico> periodicos)
        {
            // Sending is queued rather than done here, so the thread raising the event does not
            // wait on the SignalR send. The lambda captures the list and sends whatever it holds
            // when the queued task runs.
            QueueTasks.Instance().Add(() => EnviarAtualizacaoDePeriodicos(periodicos));
        }

        public void AoAtualizarStatus(IList<TStatusVeiculo> status)
        {
            QueueTasks.Instance().Add(() => EnviarAtualizacaoDeStatus(status));
        }

        public void AoAtualizarStatusComandosTempoReal(TStatusComandoTempoReal statusComandosTempoReal)
        {
            QueueTasks.Instance().Add(() => AtualizarStatusComandosTempoReal(statusComandosTempoReal));
        }

        public void AoTratarAlarme(IList<VeiculoAlarme> alarmes)
        {
            QueueTasks.Instance().Add(() => ValidarAlarmesTratados(alarmes));
        }

        public void AoReceberNotificacaoManutencao(VeiculoEventoManutencao veiculo)
        {
            QueueTasks.Instance().Add(() => EnviarNotificacaoVeiculoManutencao(veiculo));
        }


        public void AoAtualizarAlarmes(IList<TNovoAlarme> alarmes)
        {
            // Alarm updates are queued only when some permission's Tag equals the hash code of
            // PermissoesVeiculos.Alarmes; otherwise they are discarded for this user.
            if (_permissoesUsuario.Any(permissao => permissao.Tag == PermissoesVeiculos.Alarmes.GetHashCode()))
                QueueTasks.Instance().Add(() => { EnviarAtualizacaoDeAlarmes(alarmes); });
        }

        /// <summary>
        /// Unlike the other callbacks, this sends right away on the calling thread rather than
        /// through the queue.
        /// </summary>
        public void AoRemoverPopup(PopUpVeiculo popup)
        {
            try
            {
                _signalController.SendMessage(
                    new PacoteEventosUsuario<PopUpVeiculo>(TiposEventos.RemoverPopup, popup),
                    ConnectionID);
            }
            catch (Exception excecao)
            {
                Logger.Error(excecao);
            }
        }

        private void EnviarAtualizacaoDePeriodicos(IList<TPontoPeriodico> periodicos)
        {
            try
            {
                _signalController.SendMessage(
                    new PacoteEventosUsuario<IList<TPontoPeriodico>>(TiposEventos.AtualizacaoPeriodicos, periodicos),
                    ConnectionID);
            }
            catch (Exception excecao)
            {
                Logger.Error(excecao);
            }
        }

        private void EnviarAtualizacaoDeAlarmes(IList<TNovoAlarme> alarmes)
        {
            try
            {
                foreach (var veiculoComNovoAlarme in alarmes)
                {
                    if (veiculoComNovoAlarme.ListaDeAlarmesNovos.Any())
                    {
                        // Each new alarm triggers both a popup and a pending-count message, so a
                        // vehicle with three new alarms gets three count messages. The helpers
                        // have no try/catch of their own, so an exception stops the rest of the
                        // batch and is logged by the catch below.
                        foreach (var alarmeVeiculo in veiculoComNovoAlarme.ListaDeAlarmesNovos)
                        {
                            EnviarEventoPopup(alarmeVeiculo.CodigoVeiculo, alarmeVeiculo.CodigoAlarmeEvento);
                            EnviarEventoQuantidadeAlarmes(alarmeVeiculo.CodigoVeiculo);
                        }
                    }
                }
            }
            catch (Exception excecao)
            {
                Logger.Error(excecao);
            }
        }

        private void AtualizarStatusComandosTempoReal(TStatusComandoTempoReal statusComandosTempoReal)
        {
            try
            {
                // Positions are reordered newest first by DataHora, and the sorted list is written
                // back to Posicoes before sending.
                statusComandosTempoReal.Posicoes = statusComandosTempoReal.Posicoes.OrderByDescending(r => r.DataHora).ToList();
                _signalController.SendMessage(
                    new PacoteEventosUsuario<TStatusComandoTempoReal>(TiposEventos.StatusTempoReal, statusComandosTempoReal),
                    ConnectionID);
            }
            catch (Exception excecao)
            {
                Logger.Error(excecao);
            }
        }

        private void EnviarAtualizacaoDeStatus(IList<TStatusVeiculo> status)
        {
            try
            {
                _signalController.SendMessage(
                    new PacoteEventosUsuario<IList<TStatusVeiculo>>(TiposEventos.AtualizacaoStatus, status),
                    ConnectionID);
            }
            catch (Exception excecao)
            {
                Logger.Error(excecao);
            }
        }

        private void ValidarAlarmesTratados(IList<VeiculoAlarme> alarmes)
        {
            try
            {
                // Counts go out once per distinct vehicle before the popups. Alarms for vehicles
                // 5, 5 and 9 give two count messages (5, then 9) followed by three popup lookups.
                var listaVeiculo = alarmes.Select(v => v.CodigoVeiculo).Distinct().ToList();

                foreach (var codigoVeiculo in listaVeiculo)
                {
                    EnviarEventoQuantidadeAlarmes(codigoVeiculo);
                }

                foreach (var alarmeVeiculo in alarmes)
                {
                    EnviarEventoPopup(alarmeVeiculo.CodigoVeiculo, alarmeVeiculo.CodigoAlarmeEvento);
                }
            }
            catch (Exception excecao)
            {
                Logger.Error(excecao);
            }
        }

        public override void UsuarioDesconectado()
        {
            // Unregisters so the observable stops calling this listener for the disconnected
            // connection.
            DBClientMQObservable.Instance().RemoverListener(this);
        }

        #region Funcões Acessórias
        private void EnviarEventoPopup(int codigoVeiculo, int codigoAlarmeEvento)
        {
            // The lookup is scoped by the user's operations; a null result sends nothing.
            var popUpVeiculo = _veiculosConsulta.CarregarVeiculosAlarmesResumoCodigoVeiculoAlarmeEvento(codigoVeiculo, codigoAlarmeEvento, _listaOperacoes);

            if (popUpVeiculo != null && _listaVeiculos.Contains(popUpVeiculo.CodigoVeiculo))
            {
                _signalController.SendMessage(
                new PacoteEventosUsuario<PopUpVeiculo>(TiposEventos.NotificacaoAlarme, popUpVeiculo),
                ConnectionID);
            }
        }

        private void EnviarEventoQuantidadeAlarmes(int codigoVeiculo)
        {
            // The pending count is not checked against _listaVeiculos, so it is sent for any
            // vehicle code passed in, even one the popup check would drop.
            var quantidadePendentes = _veiculosConsulta.CarregarQuantidadeAlarmesPendentesPorVeiculo(codigoVeiculo, _listaOperacoes);

            var veiculoQuantidadeAlarmes = new VeiculoQuantidadeAlarmes
            {
                CodigoVeiculo = codigoVeiculo,
                QuantidadePendentes = quantidadePendentes
            };

            _signalController.SendMessage(
            new PacoteEventosUsuario<VeiculoQuantidadeAlarmes>(TiposEventos.NotificacaoQuantidadeAlarme, veiculoQuantidadeAlarmes),
            ConnectionID);
        }

        private void EnviarNotificacaoVeiculoManutencao(VeiculoEventoManutencao veiculo)
        {
            try
            {
                _signalController.SendMessage(
                    new PacoteEventosUsuario<VeiculoEventoManutencao>(TiposEventos.NotificacaoManutencao, veiculo),
                    ConnectionID);
            }
            catch (Exception excecao)
            {
                Logger.Error(excecao);
            }
        }

        #endregion
    }
}
