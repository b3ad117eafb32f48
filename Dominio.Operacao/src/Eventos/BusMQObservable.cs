/*
 * Keeps one shared observer that subscribes to two RabbitMQ queues, turns each incoming operation
 * package into calls on the registered listeners, and keeps the FCV cache filled from the data
 * server. The constructor opens both subscriptions, starts a background loop that reloads all FCVs
 * every ten seconds until one load returns a non-empty list, and starts a three-minute timer.
 * Handled events record, per FCV code, the time of its last update in a shared dictionary. The
 * timer reads that dictionary to re-fetch FCVs that went quiet and send them to listeners. The
 * listener list is replaced rather than edited, so a dispatch already running keeps iterating the
 * list it started with.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Contexto.Operacao.Entidades;
using Dominio.Comum.Contratos.Aplicacao;
using Dominio.Operacao.Contratos.Aplicacao;
using Dominio.Operacao.Infra;
using Dominio.Operacao.ObjetoValor;
using Dominio.Operacao.ObjetoValor.Eventos;
using InfraEstrutura;
using InfraEstrutura.ActiveMQ;
using Dalnolia.Infra.RabbitMQ;
using Dalnolia.Infra.RabbitMQ.interfaces;

using Newtonsoft.Json;
using RabbitMQ.Client;


namespace Dominio.Operacao.Eventos
{
	public class BusMQObservable : IRalriLioObservable, IDisposable
	{
		#region Static
		/// <summary>
		/// Stays null until CreateInstance runs, and is reset to null by Dispose.
		/// </summary>
		private static BusMQObservable instance = null;
		private static object _lock = new object();
		public static BusMQObservable Instance()
		{
			lock (_lock) { return instance; }
		}
		/// <summary>
		/// The first call's arguments build the instance, and later calls return it unchanged,
		/// ignoring their arguments. After Dispose, the next call builds a fresh instance.
		/// </summary>
		public static BusMQObservable CreateInstance(IOperacaoConsultaServico servico, IOperacaoCache servicoCache, IComumConsultaServico servicoComumConsulta, IConnectionRabbitMQ connection)
		{
			lock (_lock)
			{
				if (instance == null)
					instance = new BusMQObservable(servico, servicoCache, servicoComumConsulta, connection);

				return instance;
			}
		}
		#endregion
		#region Props
		private readonly IConnectionRabbitMQ _connection;
		private readonly IOperacaoConsultaServico _servico;
		private readonly IOperacaoCache _servicoCache;
		private readonly QueueTaskAtualizacao queue;		
		public int CountListners { get { return listeners.Count; } }
		/// <summary>
		/// Ends the VerificarCacheFCVs loop. It is set to true only by a load that returned at
		/// least one FCV.
		/// </summary>
		private bool notificadoServidorDados = false;
		private IModel handler = null;
		private IModel handlerNotificacoes = null;
		private Thread m_Thread;
		#endregion
		#region Construtor
		private List<IRalriLioListener> listeners = null;
		private System.Threading.Timer timer = null;
		/// <summary>
		/// Maps an FCV code to the last time an update for it was seen. It is read and replaced by
		/// the timer under _lock, and written through UltimaAtualizacao, which also takes _lock.
		/// </summary>
		private Dictionary< int, DateTime> fcvUltimaAtualizacao = null;

		private BusMQObservable(IOperacaoConsultaServico servico, IOperacaoCache servicoCache, IComumConsultaServico servicoComumConsulta, IConnectionRabbitMQ connection)
		{
			_connection = connection;
			_servico = servico;
			_servicoCache = servicoCache;
			queue = new QueueTaskAtualizacao();
		   
			// Subscribing here means messages can arrive before any listener registers. Such
			// events are dispatched to the still-empty list.
			handler = connection.Subscribe(TipoMQ.OPERACAO.Descricao(), ProcessarMensagemRecebida);
			handlerNotificacoes = connection.Subscribe(TipoMQ.NOTIFICACAO_SERVIDOR_DADOS_OP.Descricao(), ProcessarNotificacoesServidorDados);
			// The object is not kept in a field; HandlerEventLinha is the callback it is given.
			new LinhasEventosAplicacao(HandlerEventLinha, _connection, _servico);
			
			listeners = new List<IRalriLioListener>();
			// These maps must exist before the AtualizarAlarmes branch calls Mapper.Map from
			// LinhaTabela to FcvOP.
			AutoMapper.Mapper.CreateMap<LinhaTabela, FcvOP>();
			AutoMapper.Mapper.CreateMap<FcvDE, FcvOP>();
            fcvUltimaAtualizacao = new Dictionary<int, DateTime>();
            // The due time and the period are both 180000 ms (3 * 60 * 1000 and a three-minute
            // TimeSpan), so the first check runs three minutes after construction.
            timer =new System.Threading.Timer(VerificarFaltaDeAtualizacao, null, 3 * 60 * 1000, (int)(new TimeSpan(0, 3, 0)).TotalMilliseconds);

            m_Thread = new Thread(new ThreadStart(VerificarCacheFCVs));            
            m_Thread.Start();
		}

        private void VerificarCacheFCVs()
        {
            // A failed load is logged, and another is tried ten seconds later. The loop only exits
            // once CarregarFCVsServidorDados sets the flag.
            while (!notificadoServidorDados)
            {
                try
                {
                    CarregarFCVsServidorDados();
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }
                Thread.Sleep(10 * 1000);
            }
        }

        /// <summary>
        /// Drops the FCV from both the cache and the service, then tells every listener that this
        /// single code was removed. ToList gives each listener its own copy of the list.
        /// </summary>
        private void HandlerEventLinha(int pkFCV)
        {
            var listaFCVs = new List<int>() { pkFCV };
            _servicoCache.RemoverFCV(pkFCV);
            _servico.RemoverFcv(pkFCV);
            listeners?.ForEach(l => { if (l == null) return; l.AoRemoverFcvs(listaFCVs.ToList()); });
        }

        /// <summary>
        /// Null results and null entries are filtered out. An empty result leaves the cache as it
        /// is and the flag false, so the background loop tries again.
        /// </summary>
        private void CarregarFCVsServidorDados()
        {
            var fcvs = _servico.CarregarTodasFCVs()?.ToList();
            fcvs = fcvs?.Where(w => w != null)?.ToList();
            if (fcvs != null && fcvs.Count > 0)
            {
                // The order matters: the cache is cleared, listeners learn which codes left, every
                // loaded code is stamped as updated now, the cache is refilled, and only then is
                // the loop released.
                var removerRecarregarLista = _servicoCache.LimparCacheFCVS();
                listeners?.ForEach(l => { if (l == null) return; l.AoRemoverFcvs(removerRecarregarLista); });

                FcvsUltimaAtualizacao(fcvs?.Where(w => w != null)?.Select(f => f.Codigo).ToList());
                foreach (var fcv in fcvs)
                {
                    _servicoCache.AdicionarFCV(fcv);
                }
                notificadoServidorDados = true;
            }
        }

        /// <summary>
        /// Runs the same full reload on every notification, including after the background loop has
        /// finished.
        /// </summary>
        public void ProcessarNotificacoesServidorDados(MessageRabbitMQ mensagem)
        {
            try
            {
                CarregarFCVsServidorDados();
            }
            catch(Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Re-fetches every FCV whose last recorded update is three or more minutes old. Example:
        /// code 42 stamped at 10:00 is due at the 10:04 tick (4 ≥ 3). At 20:01 (601 minutes) its
        /// entry is dropped, but if it is still cached it is re-added as six minutes old.
        /// </summary>
        private void VerificarFaltaDeAtualizacao(object stateInfo)//Verifica de atualização  
        {
            try
            {
                List<int> codFCVMissing = null;

                lock (_lock)
                {

                    var fcvsDicionario = fcvUltimaAtualizacao.Select(a => a.Key).ToList();
                    var fcvsCache = _servicoCache.CarregarCodigosFCV().Where(f => !fcvsDicionario.Contains(f)).ToList();

                    // Back-dating new cache codes by six minutes makes them due on this same tick.
                    // The nested lock inside UltimaAtualizacao is re-entered by the same thread,
                    // so it does not block.
                    FcvsUltimaAtualizacao(fcvsCache,DateTime.Now.AddMinutes(-6));

                    codFCVMissing = fcvUltimaAtualizacao.Where(a => (DateTime.Now - a.Value).TotalMinutes >= 3).Select(a => a.Key).ToList();
                    
                    fcvUltimaAtualizacao = fcvUltimaAtualizacao.Where(a => (DateTime.Now - a.Value).TotalMinutes <= 600).ToDictionary(a => a.Key, a => a.Value);
                }

                if (codFCVMissing == null)
                    return;
                
                // Fetching happens outside the lock, so incoming events can keep stamping codes
                // meanwhile. A code fetched here is not re-stamped, so it stays due on later ticks
                // until an event for it arrives.
                foreach (var codFCV in codFCVMissing)
                {

                    var fcv = _servico.CarregarFCVTempoReal(codFCV);
                    
                    // Results with a code of zero or less are not sent to listeners.
                    if (fcv != null && fcv.Codigo > 0)
                        listeners?.ForEach(l => { if (l == null) return; l.AoAtualizarFcv(fcv); });
                }
			}
			catch (Exception ex)
			{
				Logger.Error(ex);
			}
		}

		/// <summary>
		/// A null time means DateTime.Now is used when each code is stamped.
		/// </summary>
		private void FcvsUltimaAtualizacao(List<int> fcvs)
		{
			FcvsUltimaAtualizacao(fcvs, null);
		}

		private void UltimaAtualizacao(int i)
		{
			UltimaAtualizacao(i, null);
		}

		private void FcvsUltimaAtualizacao(List<int> fcvs, DateTime? dateTime )
		{
			foreach (var i in fcvs)
			{
				UltimaAtualizacao(i, dateTime);
			}
		}

		/// <summary>
		/// Inserts or overwrites the entry for code i, using local time when no time is given.
		/// </summary>
		private void UltimaAtualizacao(int i, DateTime? dateTime)
		{
			lock (_lock)
			{
				if (fcvUltimaAtualizacao.ContainsKey(i))
				{
					fcvUltimaAtualizacao[i] = dateTime.HasValue ? dateTime.Value : DateTime.Now;
				}
				else {
					fcvUltimaAtualizacao.Add(i, dateTime.HasValue ? dateTime.Value : DateTime.Now);
				}
			}
		}
		#endregion
		#region Handler
		/// <summary>
		/// Deserializes the raw body into a PacoteOperacao and branches on its Evento. Any
		/// exception in parsing or in a branch is logged, and the rest of that message is skipped.
		/// </summary>
		public void ProcessarMensagemRecebida(MessageRabbitMQ mensagem)
		{
			try
			{
				// Encaminha para listeners 

				var json = mensagem.GetConteudoCru();
                var pacote = JsonConvert.DeserializeObject<PacoteOperacao>(json);

                    // Codes are stamped before the count check. Listeners receive the removed
                    // codes first and then the full reloaded list; this branch does not add the
                    // FCVs back into the cache.
                    if (pacote.Evento.Equals(TipoEventoOperacao.FcvAtualizadaSignalR))
                    {
                        var fcvs = _servico.CarregarTodasFCVs().ToList();
                        FcvsUltimaAtualizacao(fcvs.Select(a => a.Codigo).ToList());

                        if (fcvs != null && fcvs.Count > 0)
                        {
                            var removerRecarregarLista = _servicoCache.LimparCacheFCVS();
                            listeners?.ForEach(l => { if (l == null) return; l.AoRemoverFcvs(removerRecarregarLista); });
                            listeners?.ForEach(l => { if (l == null) return; l.AoRecarregarFcvs(fcvs); });
                        }
                    }
					else if (pacote.Evento.Equals(TipoEventoOperacao.AtualizarFcv))
					{
						// Mensagem carries the FCV code as text. A code the service cannot find
						// ends handling without any stamp.
						var fcv = _servico.CarregarFCVTempoReal(Convert.ToInt32(pacote.Mensagem));
						if (fcv == null)
							return;
						UltimaAtualizacao(fcv.Codigo);

						listeners?.ForEach(l => { if (l == null) return; l.AoAtualizarFcv(fcv); });
					}
					else if (pacote.Evento.Equals(TipoEventoOperacao.AtualizacaoPosicao))
					{
						var posicao = pacote.Mensagem.JsonToObject<PosicaoAtualizacao>();

						if (posicao != null && posicao.CodigoFCV > 0)
						{
							// The position is not handled inline but queued with AtualizaPosicao
							// as its action. Stamping happens in AtualizaPosicao, not on receipt.
							var posicaoAction = new ExecuteAction
							{
								Action = AtualizaPosicao,
								PosicaoAtualizacao = posicao
							};
							queue.Add(posicaoAction);
						}
					}
					else if (pacote.Evento.Equals(TipoEventoOperacao.AtualizarFcvs))
					{
						if (!string.IsNullOrWhiteSpace(pacote.Mensagem))
						{
							// Mensagem is passed to the service as it is. Listeners get the whole
							// list, while only non-null entries are stamped.
							var fcvs = _servico.CarregarConjuntoFCVs(pacote.Mensagem).ToList();
							FcvsUltimaAtualizacao(fcvs.Where(x => x != null).Select(a => a.Codigo).ToList());
							listeners?.ForEach(l => { if (l == null) return; l.AoReceberNovasFcvs(fcvs); });
						}
					}
					else if (pacote.Evento.Equals(TipoEventoOperacao.AtualizarAlarmes))
					{
						// Mensagem is a comma-separated code list: "12,7" gives [12, 7]. A
						// non-numeric item throws, and the message is dropped. Every code is
						// stamped even if neither lookup finds it.
						var codigos = pacote.Mensagem.Split(',').Select(i => Convert.ToInt32(i)).ToList();
						if (codigos.Count > 0)
						{
							List<FcvOP> listaFcvs = new List<FcvOP>();
							foreach (int codigo in codigos)
							{
								UltimaAtualizacao(codigo);
								FcvOP fcv = _servico.CarregarFCVTempoReal(codigo);
								if (fcv != null)
								{
									listaFcvs.Add(fcv);
								}
								else
								{
									// Used only when no real-time FCV exists. The row is mapped
									// onto a new FcvOP with the AutoMapper map registered in the
									// constructor.
									LinhaTabela objetoLinhaTabela = _servico.CarregarFcvComAlarmes(codigo);
									if (objetoLinhaTabela != null)
									{
										FcvOP fcvOPEncontrado = new FcvOP();
										AutoMapper.Mapper.Map(objetoLinhaTabela, fcvOPEncontrado);
										listaFcvs.Add(fcvOPEncontrado);
									}
								}									
							}
							listeners?.ForEach(l => { if (l == null) return; l.AoRecarregarAlarmes(listaFcvs); });
							listeners?.ForEach(l => { if (l == null) return; l.AoRecarregarAlarmesSaidaNaoRealizada(listaFcvs); });
						}
					}
					else if (pacote.Evento.Equals(TipoEventoOperacao.RemoverFcvCache))
					{
						// Only listeners are told; this branch does not touch the cache or the
						// service.
						var codigosFCVs = pacote.Mensagem.Split(',').Select(c => int.Parse(c)).ToList();
						listeners?.ForEach(l => { if (l == null) return; l.AoRemoverFcvs(codigosFCVs); });
					}
					else if (pacote.Evento.Equals(TipoEventoOperacao.TratarAlarme))
					{
						FcvDE fcv = new FcvDE();
						ResumoFcvOP resumoFcv = new ResumoFcvOP();
						// Fields are code, vehicle alarm code and status, in that order:
						// "15,301,S" gives Codigo 15, CodigoVeiculoAlarme 301 and Status "S".
						// Fewer than three fields throws, and the message is logged and dropped.
						var campos = pacote.Mensagem.Split(',');
						resumoFcv.CodigoVeiculoAlarme = Convert.ToInt32(campos[1]);
						resumoFcv.Status = campos[2];
						resumoFcv.Codigo = Convert.ToInt32(campos[0]);
						UltimaAtualizacao(resumoFcv.Codigo);
						FcvOP fcvOP = _servico.CarregarFCVTempoReal(resumoFcv.Codigo);
						if (fcvOP == null)
						{
							// The stored FCV is used only when no real-time one exists. It is the
							// only path that fills the three alarm counts; the real-time path
							// leaves them unset.
							fcv = _servico.CarregarFcv(resumoFcv.Codigo);
							resumoFcv.IdentificadorJornada = fcv.IdentificadorJornada;
							resumoFcv.IdentificadorLinha = fcv.IdentificadorLinha;
							resumoFcv.IdentificadorTabela = fcv.IdentificadorTabela;
							resumoFcv.IdentificadorVeiculo = fcv.Veiculo.IdentificadorVeiculo;
							resumoFcv.ViagensPrevistas = (fcv.ViagensPrevistas.HasValue ? fcv.ViagensPrevistas.Value : 0);
							resumoFcv.ViagensRealizadas = (fcv.ViagensRealizadas.HasValue ? fcv.ViagensRealizadas.Value : 0);
							resumoFcv.DescricaoLinha = fcv.DescricaoLinha;
							resumoFcv.qtdAlarmesValidos = fcv.QtdAlarmesValidos;
							resumoFcv.qtdAlarmesPendentes = fcv.QtdAlarmesPendentes;
							resumoFcv.qtdAlarmesInvalidos = fcv.QtdAlarmesInvalidos;
						}
						else
						{
							resumoFcv.IdentificadorJornada = fcvOP.IdentificadorJornada;
							resumoFcv.IdentificadorLinha = fcvOP.IdentificadorLinha;
							resumoFcv.IdentificadorTabela = fcvOP.IdentificadorTabela;
							resumoFcv.IdentificadorVeiculo = fcvOP.Veiculo.IdentificadorVeiculo;
							resumoFcv.ViagensPrevistas = (fcvOP.ViagensPrevistas.HasValue ? fcvOP.ViagensPrevistas.Value : 0);
							resumoFcv.ViagensRealizadas = (fcvOP.ViagensRealizadas.HasValue ? fcvOP.ViagensRealizadas.Value : 0);
							resumoFcv.DescricaoLinha = fcvOP.DescricaoLinha;
						}
						listeners?.ForEach(l => { if (l == null) return; l.AoAtualizarFcvPorAlarme(resumoFcv); });
					}
					else if (pacote.Evento.Equals(TipoEventoOperacao.TratarAlarmeEstornado))
					{
						// Same field order as TratarAlarme, but the values go to listeners as they
						// are, without loading the FCV.
						var campos = pacote.Mensagem.Split(',');
						int CodigoVeiculoAlarme = Convert.ToInt32(campos[1]);
						string Status = campos[2];
						int Codigo = Convert.ToInt32(campos[0]);
						UltimaAtualizacao(Codigo);
						listeners?.ForEach(l => { if (l == null) return; l.AoAtualizarFcvPorAlarmeEstornado(Codigo, CodigoVeiculoAlarme, Status); });
					}
					else if (pacote.Evento.Equals(TipoEventoOperacao.AtualizarPontoOnibus))
					{
						var objetoPontoOnibus = pacote.Mensagem.JsonToObject<PontoOnibusTR>();
						listeners?.ForEach(l => { if (l == null) return; l.AoAtualizarPontoOnibus(objetoPontoOnibus); });
					}
			}
			catch(Exception err)
			{
				Logger.Error(err);
			}
		}

		/// <summary>
		/// Runs when the queued action from the AtualizacaoPosicao branch executes. ToList
		/// snapshots the listeners before iterating.
		/// </summary>
		private void AtualizaPosicao(PosicaoAtualizacao posicao)
		{
			UltimaAtualizacao(posicao.CodigoFCV);
			listeners?.ToList().ForEach(l => { if (l == null) return; l.AoAtualizarPosicao(posicao); });
		}
		#endregion
		#region Methods
		/// <summary>
		/// No duplicate check is made, so a listener registered twice receives each event twice.
		/// </summary>
		public void RegistrarListener(IRalriLioListener listener)
		{
			lock (_lock)
			{
				// A new list is published so that a dispatch already iterating the old one is not disturbed.
				listeners = new List<IRalriLioListener>(listeners ?? new List<IRalriLioListener>()) { listener };
			}
		}
		/// <summary>
		/// A copy without the listener replaces the list. Only the first occurrence is removed.
		/// </summary>
		public void RemoverListener(IRalriLioListener listener)
		{
			lock (_lock)
			{
				if (listeners == null)
					return;
				var copia = new List<IRalriLioListener>(listeners);
				copia.Remove(listener);
				listeners = copia;
			}
		}
		/// <summary>
		/// Nulling listeners makes the null-conditional dispatches skip, and clearing the static
		/// field lets CreateInstance build a new instance.
		/// </summary>
		public void Dispose()
		{
			handler.Dispose();
			handlerNotificacoes.Dispose();
			timer.Dispose();
			listeners = null;
			handler = null;
			handlerNotificacoes = null;
			instance = null;
		}


		#endregion
	}
}
