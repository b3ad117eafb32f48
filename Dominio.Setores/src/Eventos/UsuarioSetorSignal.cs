/*
 * Pushes real-time sector, alarm, vehicle and contestation events to a single SignalR connection
 * for one user and company. The constructor registers the instance as a listener on the shared
 * DBClientMQObservable, and UsuarioDesconectado removes it. Most Ao... callbacks only add work to
 * QueueTasks and return. The queued Enviar... method wraps the payload in a PacoteEventosUsuario
 * with an event type and sends it to this ConnectionID, logging any exception instead of throwing.
 * Sector updates are filtered by the user's company, operations and vehicles. Handled alarms are
 * turned into pending counts queried again per vehicle.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.Linq;
using Aplicacao.Geral;
using Contexto.Setores.Entidades;
using Dominio.Setores.Contratos.Aplicacao;
using Dominio.Setores.Especificacao.Eventos;
using Dominio.Setores.ObjetoValor;
using Dominio.Setores.ObjetoValor.Eventos;
using Dominio.Comum.Alarmes.Contrato.Aplicacao;
using InfraEstrutura;
using InfraEstrutura.SignalR;

#endregion

namespace Dominio.Setores.Eventos
{
	public class UsuarioSetorSignal : UsuarioSignalR, IDBClientListener
	{
		#region Atributos

		private readonly ISetoresConsultaServico _setoresServico;
		private readonly IAlarmesConsultaServico _comumServico;

		/// <summary>
		/// Both lists are kept by reference, not copied, so a later change the caller makes to them
		/// changes what this user is sent.
		/// </summary>
		private readonly List<int> listaOperacoes;
		private readonly List<int> listaVeiculos;

		#endregion

		#region Construtores

		public UsuarioSetorSignal(int codigoUsuario, int codigoEmpresa, List<int> listaOperacoes,
								  List<int> listaVeiculos, ISignalRController signalController, string connectionId,
								  ISetoresConsultaServico setoresServico,
								  IAlarmesConsultaServico comumServico)
			: base(signalController, connectionId, codigoUsuario, codigoEmpresa)
		{
			// Each instance must be paired with RemoverListener in UsuarioDesconectado, or it
			// stays registered and keeps receiving events.
			DBClientMQObservable.Instance(setoresServico).RegistrarListener(this);

			_setoresServico = setoresServico;
			_comumServico = comumServico;

			this.listaOperacoes = listaOperacoes;
			this.listaVeiculos = listaVeiculos;
		}

		#endregion

		#region Eventos

		public override void UsuarioDesconectado()
		{
			DBClientMQObservable.Instance(_setoresServico).RemoverListener(this);
		}

		/// <summary>
		/// Queuing keeps the notifying observable from waiting on network sends. The lambda
		/// captures the list reference, so the list is read when the task runs, not when the event
		/// arrives.
		/// </summary>
		public void AoAtualizarPacmans(IList<TSetorCumprimentoPacMan> pacmans)
		{
			QueueTasks.Instance().Add(() => { EnviarAtualizacaoDePacmans(pacmans); });
		}

		public void AoAtualizarPeriodicos(IList<TPontoPeriodico> periodicos)
		{
			QueueTasks.Instance().Add(() => { EnviarAtualizacaoDePeriodicos(periodicos); });
		}

		public void AoAtualizarAlarmes(IList<TNovoAlarme> alarmes)
		{
			QueueTasks.Instance().Add(() => { EnviarAtualizacaoDeAlarmes(alarmes); });
		}

		public void AoAtualizarStatus(IList<TStatusVeiculo> status)
		{
			QueueTasks.Instance().Add(() => { EnviarAtualizacaoDeStatus(status); });
		}

		public void AoAtualizarSetores(IList<TSetor> setores, TiposFuncoesDBClient funcao)
		{
			QueueTasks.Instance().Add(() => { EnviarAtualizacaoDeSetores(setores, funcao); });
		}

		public void AoUltimoValorTrena(TVeiculoUltimaTrena ultimaTrenas)
		{
			QueueTasks.Instance().Add(() => { EnviarAtualizacaoUltimaTrena(ultimaTrenas); });
		}

		public void AoTratarAlarme(IList<VeiculoAlarme> alarmes)
		{
			QueueTasks.Instance().Add(() => { EnviarAtualizacaoDeAlarmesTratados(alarmes); });
		}

		public void AoRecarregarSetores()
		{
			QueueTasks.Instance().Add(() => { EnviarAtualizacaoDeRecarregarSetores(); });
		}

		public void AoCriarNovaContestacao(NovaContestacao contestacao)
		{
			QueueTasks.Instance().Add(() => { EnviarAtualizacaoDeNovaContestacao(contestacao); });
		}

		public void AoAtualizarContestacao(NovaContestacao contestacao)
		{
			QueueTasks.Instance().Add(() => { EnviarAtualizacaoDeContestacao(contestacao); });
		}

		public void AoAtualizarCache(EventoSetores<string> evento)
		{
			QueueTasks.Instance().Add(() => EnviarAtualizacaoDeCache(evento));
		}

		#endregion

		#region Métodos

		private void EnviarAtualizacaoDeCache(EventoSetores<string> evento)
		{
			try
			{
				_signalController.SendMessage(
					new PacoteEventosUsuario<EventoSetores<string>>(TiposEventos.AtualizacaoCache,
																	evento), ConnectionID);
			}
			catch (Exception exception)
			{
				Logger.Error(exception);
			}
		}

		private void EnviarAtualizacaoDePacmans(IList<TSetorCumprimentoPacMan> pacmans)
		{
			try
			{
				// ToList copies the list but not its items, so the rounding changes the caller's
				// objects in place, for example 12.3456 becomes 12.35. Math.Round rounds midpoints
				// to even by default.
				pacmans.ToList().ForEach(delegate(TSetorCumprimentoPacMan x)
				{
					x.Porcentagem = Math.Round(x.Porcentagem, 2);
					x.PorcentagemForaOrdem = Math.Round(x.PorcentagemForaOrdem, 2);
				});

				_signalController.SendMessage(
					new PacoteEventosUsuario<IList<TSetorCumprimentoPacMan>>(
						TiposEventos.AtualizacaoPacman, pacmans), ConnectionID);
			}
			catch (Exception exception)
			{
				Logger.Error(exception);
			}
		}

		private void EnviarAtualizacaoDePeriodicos(IList<TPontoPeriodico> periodicos)
		{
			try
			{
				_signalController.SendMessage(
					new PacoteEventosUsuario<IList<TPontoPeriodico>>(
						TiposEventos.AtualizacaoPeriodicos, periodicos), ConnectionID);
			}
			catch (Exception exception)
			{
				Logger.Error(exception);
			}
		}

		private void EnviarAtualizacaoDeAlarmes(IList<TNovoAlarme> alarmes)
		{
			try
			{
				_signalController.SendMessage(
					new PacoteEventosUsuario<IList<TNovoAlarme>>(TiposEventos.AtualizacaoAlarmes,
																 alarmes), ConnectionID);
			}
			catch (Exception exception)
			{
				Logger.Error(exception);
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
			catch (Exception exception)
			{
				Logger.Error(exception);
			}
		}

		private void EnviarAtualizacaoUltimaTrena(TVeiculoUltimaTrena ultimaTrena)
		{
			try
			{
				_signalController.SendMessage(
					new PacoteEventosUsuario<TVeiculoUltimaTrena>(TiposEventos.UltimoValorTrena, ultimaTrena),
					ConnectionID);
			}
			catch (Exception exception)
			{
				Logger.Error(exception);
			}
		}

		private void EnviarAtualizacaoDeSetores(IList<TSetor> setoresEventos, TiposFuncoesDBClient funcao)
		{
			try
			{
				var setoresGrid = new List<GridSetores>();

				// Other companies' sectors are dropped before the per-sector lookup. A null result
				// from CarregarSetorVeiculoCache skips that sector without adding anything.
				setoresEventos.Where(setor => setor.CodigoEmpresa == CodigoEmpresa)
					.ToList()
					.ForEach(delegate(TSetor setor)
					{
						var setorEvento = _setoresServico.CarregarSetorVeiculoCache(setor);

						if (setorEvento == null) return;
						
						// A sector code of 0 is turned into null before mapping, so clients
						// receive null instead of 0.
						setorEvento.CodigoSetor = setorEvento.CodigoSetor == 0 ? null : setorEvento.CodigoSetor;
						setoresGrid.Add(setorEvento.MapearPara<GridSetores>());
					});

				// Only sectors in the user's operations are sent. Their vehicle must also be
				// absent (null or 0) or in the user's vehicles. An empty result sends nothing.
				var setoresUsuario = setoresGrid.Where(x => listaOperacoes.Contains(x.CodigoOperacao) && (x.CodigoVeiculo == null || x.CodigoVeiculo == 0 || listaVeiculos.Contains((int)x.CodigoVeiculo))).ToList();
				// The funcao received with the event is passed on in PacoteEventoSetor, so the
				// client knows which operation produced these rows.
				var existeEvento = setoresUsuario.Any();

				if (existeEvento)
					_signalController.SendMessage(new PacoteEventosUsuario<PacoteEventoSetor>(TiposEventos.AtualizacaoSetores, new PacoteEventoSetor(setoresUsuario, funcao)), ConnectionID);
			}
			catch (Exception exception)
			{
				Logger.Error(exception);
			}
		}

		private void EnviarAtualizacaoDeAlarmesTratados(IList<VeiculoAlarme> alarmes)
		{
			try
			{
				// Vehicle codes are deduplicated before the query: alarms for vehicles 3, 3 and 8
				// query [3, 8], limited to the user's operations. The key/value results become
				// anonymous {CodigoVeiculo, QuantidadeAlarmesPendentes} objects. The projection is
				// lazy and is enumerated only when SendMessage consumes it.
				var alarmesVeiculo = _comumServico.CarregarQuantidadeAlarmesPendentesPorVeiculo(alarmes.Select(x => x.CodigoVeiculo).Distinct().ToList(), listaOperacoes);

				var lista = alarmesVeiculo.Select(x => new { CodigoVeiculo = x.Key, QuantidadeAlarmesPendentes = x.Value });
				_signalController.SendMessage(new PacoteEventosUsuario<object>(TiposEventos.AtualizacaoQuantidadeAlarmes, lista), ConnectionID);
			}
			catch (Exception exception)
			{
				Logger.Error(exception);
			}
		}

		private void EnviarAtualizacaoDeRecarregarSetores()
		{
			try
			{
				// A reload carries an empty sector list with RecarregarSetores. It tells the
				// client to reload rather than carrying data, and it is sent without any company
				// or operation filter.
				_signalController.SendMessage(new PacoteEventosUsuario<PacoteEventoSetor>(TiposEventos.AtualizacaoSetores, new PacoteEventoSetor(new List<GridSetores>(), TiposFuncoesDBClient.RecarregarSetores)), ConnectionID);
			}
			catch (Exception exception)
			{
				Logger.Error(exception);
			}
		}

		private void EnviarAtualizacaoDeContestacao(NovaContestacao contestacao)
		{
			try
			{
				_signalController.SendMessage(
					new PacoteEventosUsuario<NovaContestacao>(TiposEventos.AtualizacaoContestacao, contestacao),
					ConnectionID);
			}
			catch (Exception exception)
			{
				Logger.Error(exception);
			}
		}

		private void EnviarAtualizacaoDeNovaContestacao(NovaContestacao contestacao)
		{
			try
			{
				_signalController.SendMessage(
					new PacoteEventosUsuario<NovaContestacao>(TiposEventos.NovaContestacao, contestacao),
					ConnectionID);
			}
			catch (Exception exception)
			{
				Logger.Error(exception);
			}
		}

		/// <summary>
		/// Unlike the other callbacks, this one sends at once on the caller's thread without
		/// QueueTasks, so the notifier waits for the send. Failures are still only logged.
		/// </summary>
		public void AoReceberSetorEmAtraso(NotificacaoSetoresEmAtraso notificacaoSetoresEmAtraso)
		{
			try
			{
				_signalController.SendMessage(
					new PacoteEventosUsuario<NotificacaoSetoresEmAtraso>(TiposEventos.SetorAtrasado,
						notificacaoSetoresEmAtraso),
					ConnectionID);
			}
			catch (Exception exception)
			{
				Logger.Error(exception);
			}
		}

		#endregion
	}
}
