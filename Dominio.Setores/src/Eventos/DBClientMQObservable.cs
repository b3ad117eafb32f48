/*
 * Keeps one shared object that subscribes to several message queues when it is built, decodes each
 * incoming message and passes the result to every registered IDBClientListener. The static
 * services stored by the Instance overloads are read at message time by the cache handlers. The
 * three-argument overload has to run before the first construction, because the constructor
 * subscribes through the stored RabbitMQ connection. The listener list is swapped for a new copy
 * under the shared lock. Most handlers log the raw content and the exception when decoding or a
 * listener fails, rather than passing the exception up.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Dominio.Setores.Especificacao.Eventos;
using Dominio.Setores.ObjetoValor.Eventos;
using InfraEstrutura;
using Contexto.Setores.Entidades;
using InfraEstrutura.ActiveMQ;
using Dominio.Comum.Alarmes.Contrato.Aplicacao;
using Dalnolia.Infra.RabbitMQ.interfaces;
using RabbitMQ.Client;
using Dalnolia.Infra.RabbitMQ;
using Dominio.Setores.Contratos.Aplicacao;

namespace Dominio.Setores.Eventos {
    public sealed class DBClientMQObservable : IDisposable {

		#region Instancia Statica
		/// <summary>
		/// One lock guards both the creation of the singleton and every replacement of the listener
		/// list.
		/// </summary>
		private static readonly object _lock = new object();
		private static DBClientMQObservable instance = null;
		/// <summary>
		/// These three references are overwritten on every call of the matching Instance overload,
		/// even after the instance exists. Handlers always use whichever values were stored last.
		/// </summary>
		private static ISetoresConsultaServico _setoresServico;
		private static IAlarmesConsultaServico _alarmesServico;
		private static IConnectionRabbitMQ _connectionRabbitMQ;


		/// <summary>
		/// Returns the existing instance, or builds it, and leaves the stored services untouched.
		/// </summary>
		public static DBClientMQObservable Instance() {
			lock (_lock) {
				if (instance == null) instance = new DBClientMQObservable();
				return instance;
			}
		}

		/// <summary>
		/// Replaces only the setores service. The alarm service and the connection keep their
		/// earlier values.
		/// </summary>
		public static DBClientMQObservable Instance(ISetoresConsultaServico setoresServico) {
			lock (_lock) {
				_setoresServico = setoresServico;
				if (instance == null) {
					instance = new DBClientMQObservable();
				}
				return instance;
			}
		}

		public static DBClientMQObservable Instance(ISetoresConsultaServico setoresServico, IAlarmesConsultaServico alarmesServico, IConnectionRabbitMQ connectionRabbitMQ) {
			lock (_lock) {
				_connectionRabbitMQ = connectionRabbitMQ;
				_alarmesServico = alarmesServico;
				_setoresServico = setoresServico;
				if (instance == null) {
					instance = new DBClientMQObservable();
				}
				return instance;
			}
		}
		#endregion

		/// <summary>
		/// Registering and removing build a new list and assign it, so a ForEach already running
		/// over the old reference is not disturbed.
		/// </summary>
		private List<IDBClientListener> listeners = null;
		/// <summary>
		/// Each handler ties one Processar callback to one TipoMQ queue, and all of them are
		/// released in Dispose.
		/// </summary>
		private ConsumidorMQHandler handlerStatus = null;
		private ConsumidorMQHandler handlerAlarmes = null;
		private ConsumidorMQHandler handlerSetores = null;
		private ConsumidorMQHandler handlerPeriodicos = null;
		private ConsumidorMQHandler handlerCacheSetores = null;
		private ConsumidorMQHandler handlerCacheSetoresPlanejados = null;
		private ConsumidorMQHandler handlerCacheSetoresCoordendadas = null;
		/// <summary>
		/// Channel returned by Subscribe for the AtualizarCache queue. It is disposed together with
		/// the handlers.
		/// </summary>
		private IModel handlerAtualizarCache = null;

		private DBClientMQObservable() {
			Logger.Info("DBClientMQObservable Init");
			handlerStatus = new ConsumidorMQHandler(this.ProcessarStatusRecebidos, TipoMQ.RastreamentosStatus);
			handlerAlarmes = new ConsumidorMQHandler(this.ProcessarAlarmesRecebidos, TipoMQ.Alarmes);
			handlerPeriodicos = new ConsumidorMQHandler(this.ProcessarPeriodicosRecebidos, TipoMQ.Periodicos);
			handlerSetores = new ConsumidorMQHandler(this.ProcessarSetoresRecebidos, TipoMQ.Setores);
			handlerCacheSetores = new ConsumidorMQHandler(this.ProcessarCachesAtualizados, TipoMQ.CachesAtualizados);
			handlerCacheSetoresPlanejados = new ConsumidorMQHandler(this.ProcessarNovoSetor, TipoMQ.NovoSetorPlanejado);
			handlerCacheSetoresCoordendadas = new ConsumidorMQHandler(this.ProcessarNovasCoordenadas, TipoMQ.NovaCoordenada);
			handlerAtualizarCache = _connectionRabbitMQ.Subscribe(TipoMQ.AtualizarCache.Descricao(), this.ProcessarAtualizacaoCache);

			listeners = new List<IDBClientListener>();
		}

		/// <summary>
		/// Parallel.Invoke blocks until all four reloads finish, and only then is an empty message
		/// published on AtualizouCache. If any reload throws, Parallel.Invoke raises an
		/// AggregateException and that message is not sent.
		/// </summary>
		private void ProcessarAtualizacaoCache(Dalnolia.Infra.RabbitMQ.MessageRabbitMQ obj) {
			System.Threading.Tasks.Parallel.Invoke(
							() => _setoresServico.CarregarSetoresPlanejado(),
							() => _setoresServico.CarregarSetoresAreasECoordenadas(true),
							() => _setoresServico.CarregarVeiculosAtualizadosUltimaPosicaoStatus(true),
							() => _alarmesServico.CarregarVeiculosAlarmesResumo(true));
			_connectionRabbitMQ.CreatePublish(TipoMQ.AtualizouCache.Descricao()).SendMessage("");
		}
		/// <summary>
		/// The raw content is read as a sector number. For example, "42" refreshes the cached
		/// coordinates of sector 42.
		/// </summary>
		private object ProcessarNovasCoordenadas(MensagemMQ mensagem) {
			var setor = Convert.ToInt32(mensagem.GetConteudoCru());
			_setoresServico.AtualizarCacheCoordenadasSetor(setor);
			return mensagem;
		}
		/// <summary>
		/// Makes the same cache call as ProcessarNovasCoordenadas, this time fed from the
		/// NovoSetorPlanejado queue.
		/// </summary>
		private object ProcessarNovoSetor(MensagemMQ mensagem) {
			var setor = Convert.ToInt32(mensagem.GetConteudoCru());
			_setoresServico.AtualizarCacheCoordenadasSetor(setor);
			return mensagem;
		}
		/// <summary>
		/// Duplicates are not checked, so a listener registered twice is notified twice for each
		/// message.
		/// </summary>
		public void RegistrarListener(IDBClientListener listener) {
			lock (_lock) {
				var novos = listeners == null ? new List<IDBClientListener>() : new List<IDBClientListener>(listeners);
				novos.Add(listener);
				listeners = novos;
			}
		}

		/// <summary>
		/// List.Remove drops only the first match and does nothing when the listener is absent.
		/// </summary>
		public void RemoverListener(IDBClientListener listener) {
			lock (_lock) {
				if (listeners == null) return;
				var novos = new List<IDBClientListener>(listeners);
				novos.Remove(listener);
				listeners = novos;
			}
		}

		/// <summary>
		/// Chooses the listener call from the function code carried in the message, and codes not
		/// listed fall through with no effect. If one listener throws, ForEach stops, so the
		/// listeners after it miss that message.
		/// </summary>
		private object ProcessarSetoresRecebidos(MensagemMQ mensagem) {
			try {

				var funcao = mensagem.GetFuncao<TiposFuncoesDBClient>();
				Logger.Info(mensagem.GetConteudoCru());
				Logger.Info(funcao.Descricao());
				switch (funcao) {
					// Four codes share the same setores payload. The code is passed on so
					// listeners can tell them apart.
					case TiposFuncoesDBClient.RecebendoSetores:
					case TiposFuncoesDBClient.SetoresCustom:
					case TiposFuncoesDBClient.AtualizarCoordenadasSetor:
					case TiposFuncoesDBClient.AtualizarTratativaDesvio:
						var setores = mensagem.GetConteudo<IList<TSetor>>();
						listeners.ForEach(l => l.AoAtualizarSetores(setores, funcao));
						break;
					case TiposFuncoesDBClient.UltimoValoresTrena:
						var ultimaTrena = mensagem.ParseConteudo<TVeiculoUltimaTrena>();
						listeners.ForEach(l => l.AoUltimoValorTrena(ultimaTrena));
						break;
					case TiposFuncoesDBClient.Pacmans:
						var pacmans = mensagem.GetConteudo<IList<TSetorCumprimentoPacMan>>();
						listeners.ForEach(l => l.AoAtualizarPacmans(pacmans));
						break;
					case TiposFuncoesDBClient.SetoresCarregados:
						listeners.ForEach(l => l.AoRecarregarSetores());
						break;
					case TiposFuncoesDBClient.AtualizarContestacao:
						// The content is decoded again inside the lambda, once for each listener.
						listeners.ForEach(l => l.AoAtualizarContestacao(mensagem.GetConteudo<Dominio.Setores.ObjetoValor.NovaContestacao>()));
						break;
					case TiposFuncoesDBClient.NovaContestacao:
						listeners.ForEach(l => l.AoCriarNovaContestacao(mensagem.GetConteudo<Dominio.Setores.ObjetoValor.NovaContestacao>()));
						break;
					case TiposFuncoesDBClient.SetorEmAtraso:
						listeners.ForEach(l => l.AoReceberSetorEmAtraso(mensagem.GetConteudo<NotificacaoSetoresEmAtraso>()));
						break;
				}
			} catch (Exception ex) {
				// Logging the raw content first puts it right before the error entry.
				Logger.Info($"Conteúdo Recebido Que gerou o erro que vem logo em seguida: {mensagem.GetConteudoCru()}");
				Logger.Error(ex);
			}
			return mensagem;
		}
		/// <summary>
		/// Periodic points go through the same decode, dispatch and log pattern as the other queue
		/// handlers.
		/// </summary>
		private object ProcessarPeriodicosRecebidos(MensagemMQ mensagem) {
			try {
				var periodicos = mensagem.GetConteudo<IList<TPontoPeriodico>>();
				listeners.ForEach(l => l.AoAtualizarPeriodicos(periodicos));
			} catch (Exception ex) {
				Logger.Info($"Conteúdo Recebido Que gerou o erro que vem logo em seguida: {mensagem.GetConteudoCru()}");
				Logger.Error(ex);
			}
			return mensagem;
		}
		/// <summary>
		/// Public and not bound to a queue, so application code calls it directly with alarms that
		/// have already been handled.
		/// </summary>
		public void ProcessarAlarmesTratados(IList<VeiculoAlarme> alarmes) {
			try {
				listeners.ForEach(l => l.AoTratarAlarme(alarmes));
			} catch (Exception ex) {
				// There is no raw message here, so the alarms are serialized with ToJson for the
				// log.
				Logger.Info($"Conteúdo Recebido Que gerou o erro que vem logo em seguida: {alarmes.ToJson()}");
				Logger.Error(ex);
			}
		}
		private object ProcessarAlarmesRecebidos(MensagemMQ mensagem) {
			try {
				var alarmes = mensagem.GetConteudo<IList<TNovoAlarme>>();
				listeners.ForEach(l => l.AoAtualizarAlarmes(alarmes));
			} catch (Exception ex) {
				Logger.Info($"Conteúdo Recebido Que gerou o erro que vem logo em seguida: {mensagem.GetConteudoCru()}");
				Logger.Error(ex);
			}
			return mensagem;
		}
		private object ProcessarStatusRecebidos(MensagemMQ mensagem) {
			try {
				var status = mensagem.GetConteudo<IList<TStatusVeiculo>>();
				listeners.ForEach(l => l.AoAtualizarStatus(status));
			} catch (Exception ex) {
				Logger.Info($"Conteúdo Recebido Que gerou o erro que vem logo em seguida: {mensagem.GetConteudoCru()}");
				Logger.Error(ex);
			}
			return mensagem;
		}
		private object ProcessarCachesAtualizados(MensagemMQ mensagem) {
			try {
				var evento = mensagem.ParseConteudo<EventoSetores<string>>();
				listeners.ForEach(l => l.AoAtualizarCache(evento));
			} catch (Exception ex) {
				Logger.Info($"Conteúdo Recebido Que gerou o erro que vem logo em seguida: {mensagem.GetConteudoCru()}");
				Logger.Error(ex);
			}
			return mensagem;
		}

		/// <summary>
		/// Stops the seven queue consumers and the cache channel, then clears the references and
		/// the listener list.
		/// </summary>
		public void Dispose() {
			handlerStatus.Dispose();
			handlerAlarmes.Dispose();
			handlerPeriodicos.Dispose();
			handlerSetores.Dispose();
			handlerCacheSetores.Dispose();
			handlerCacheSetoresPlanejados.Dispose();
			handlerCacheSetoresCoordendadas.Dispose();

			handlerAtualizarCache.Dispose();


			listeners = null;
			handlerStatus = null;
			handlerAlarmes = null;
			handlerPeriodicos = null;
			handlerSetores = null;
			handlerCacheSetores = null;
			handlerCacheSetoresPlanejados = null;
			handlerCacheSetoresCoordendadas = null;
			handlerAtualizarCache = null;
		}

		/// <summary>
		/// Recreates the singleton while keeping its listeners. It takes a snapshot, disposes this
		/// instance, builds a new one through Instance(_setoresServico), and appends the snapshot.
		/// The new constructor subscribes again through the stored connection.
		/// </summary>
		public void InstanceStatic() {
			var listenersCopy = new List<IDBClientListener>();
			listenersCopy.AddRange(listeners);
			Dispose();
			lock (_lock) {
				// Checks identity so that only this instance is cleared, never one created in the
				// meantime.
				if (instance == this) instance = null;
			}
			Instance(_setoresServico);
			// Adds the saved listeners to the new instance's existing list in place instead of
			// replacing it.
			instance.listeners?.AddRange(listenersCopy);
		}

	}
}
