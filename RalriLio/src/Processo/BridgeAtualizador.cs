/*
 * Runs a background polling loop that copies operational changes into caches and out to message
 * queues. Each cycle asks the connector for an event container and handles its sections in a fixed
 * order: vehicle reload, a change in the bus key set, FCV updates, positions, alarms and bus
 * stops. Each section updates the local FCV cache, may write a reduced terminal view to Redis, and
 * publishes messages for the operation, vehicle and terminal screens. CarregarFCVs keeps a
 * per-cycle memo of loaded FCVs in localFcvs, and Executar resets it at the start of every cycle.
 * Iniciar starts the loop and Parar ends it; AtualizaEnlaceFcv and AtualizaPosicaoFcv repeat the
 * loop's per-item update logic for outside callers.
 */
#region .net
using System;
using System.Collections.Generic;
using System.Threading;
using System.Linq;
using System.Configuration;
#endregion

#region Framework DALNOLIA
using InfraEstrutura;
using InfraEstrutura.Geral;
using ActiveMQ = InfraEstrutura.ActiveMQ;
#endregion

#region Aplicacoes
using AutoMapper;
using RalriLio.TerminaisEntidade;
using Contexto.Operacao.Entidades;
using Dominio.Comum.Especificacao;
using Dominio.Operacao.Contratos.Dados;
using Dominio.Operacao.ObjetoValor;
using Dominio.Operacao.ObjetoValor.Eventos;
using Dominio.Operacao.Enumeradores;
using Dominio.Operacao.Servicos;
using Dominio.Operacao.Tasks;
using Dalnolia.Infra.RabbitMQ.interfaces;
using Client.Web.Service;
using Aplicacao.Geral;
#endregion

namespace RalriLio.Processo
{
	/// <summary>
	/// Only one polling thread is created per instance. All state below is shared between that
	/// thread and any caller of the public methods.
	/// </summary>
	public class BridgeAtualizador
	{
		/// <summary>
		/// Source of each cycle's events, of the bus key list, and of FCVs not yet in the local
		/// cache.
		/// </summary>
		private readonly BridgeConector m_Conector;
		/// <summary>
		/// Lock object for Iniciar and Parar, so that starting and stopping do not interleave.
		/// </summary>
		private readonly SyncObject m_Sync;
		private Thread m_Thread = null;

		/// <summary>
		/// Loop flag for Executar. It is volatile so the polling thread sees the false written by
		/// Parar on another thread; the loop ends only after the current cycle and its sleep
		/// finish.
		/// </summary>
		private volatile Boolean m_Executar;
		/// <summary>
		/// Local FCV store, read through CarregarFCVs and rewritten after every change in the loop.
		/// </summary>
		private readonly IOperacaoRalriLioCache m_Cache;
		private readonly ICacheRedis _cacheRedis;
		/// <summary>
		/// Second Redis handle, switched to database 11 in the constructor, read as the "fcvs" hash
		/// to find FCVs that already have a real end time.
		/// </summary>
		private readonly CacheRedis _cacheBusNet;

		/// <summary>
		/// RabbitMQ publisher for operation-screen events, created from the Operacao queue
		/// description.
		/// </summary>
		private readonly IPublishRabbitMQ prod;
		/// <summary>
		/// RabbitMQ publisher for vehicle-screen events, created from the Veiculo queue
		/// description.
		/// </summary>
		private readonly IPublishRabbitMQ prodVeiculos;

		/// <summary>
		/// Pause in milliseconds after each polling cycle, whether the cycle succeeded or failed.
		/// </summary>
		private readonly int Intervalo;

		/// <summary>
		/// Publishes on the operation channel and logs any exception, so one failed send never
		/// stops the polling cycle.
		/// </summary>
		private void SendMessageOperacao(String msg, TipoEventoOperacao tipo)
		{
			try
			{
				prod.SendMessage(msg, tipo);
			}
			catch (Exception e)
			{
				Logger.Error(e);
			}
		}

		/// <summary>
		/// Same as SendMessageOperacao, for the vehicle channel.
		/// </summary>
		private void SendMessageVeiculo(String msg, TipoEventoVeiculo tipo)
		{
			try
			{
				prodVeiculos.SendMessage(msg, tipo);
			}
			catch (Exception e)
			{
				Logger.Error(e);
			}
		}

		/// <summary>
		/// ActiveMQ producer for terminal messages. It is not readonly because SendMessageTerminais
		/// throws it away and creates a new one after a failed send.
		/// </summary>
		private ActiveMQ.Produtor prodTerminal = ActiveMQ.Produtor.CreateInstance(ActiveMQ.TipoMQ.SinoticoTerminais);

		/// <summary>
		/// Does nothing unless HabilitaNovoSinoticoTerminais is true. A send that fails or takes
		/// longer than 3 seconds is retried with a new producer while count is below 3. Starting
		/// from 0 this allows at most four attempts (counts 0, 1, 2 and 3); after the last one the
		/// error is only logged.
		/// </summary>
		private void SendMessageTerminais(String msg, int count = 0)
		{
			if (HabilitaNovoSinoticoTerminais)
			{
				try
				{
					var retorno = System.Threading.Tasks.Task.Run(() => prodTerminal.SendMessage(msg));
					// A Wait that returns false means the 3-second limit passed. Throwing sends
					// the timeout into the same catch as a real failure, so it also gets the retry
					// path.
					if (!retorno.Wait(3000))
						throw new Exception();
				}
				catch (Exception e)
				{
					Logger.Error(e);
					if (count < 3)
					{
						prodTerminal.Dispose();
						prodTerminal = ActiveMQ.Produtor.CreateInstance(ActiveMQ.TipoMQ.SinoticoTerminais);
						SendMessageTerminais(msg, count + 1);
					}
				}

			}
		}

		/// <summary>
		/// Receives the same changes in a second form when _acumularEventos is true.
		/// </summary>
		private readonly EventBridge _eventosSinoticoTerminais;
		private readonly Boolean _acumularEventos;

		private readonly IOperacaoConsultaServicoDados _servicoOperacao;
		/// <summary>
		/// Gate for every terminal message. It is read from configuration once, in the constructor.
		/// </summary>
		private readonly Boolean HabilitaNovoSinoticoTerminais;

		/// <summary>
		/// Per-cycle memo of FCVs loaded through CarregarFCVs. Executar replaces it with an empty
		/// list at the start of each cycle, and CarregarFCVs adds to it as codes are requested.
		/// </summary>
		List<FcvOP> localFcvs = null;
		/// <summary>
		/// Builds the publishers and the AutoMapper maps, then reads the two configuration values.
		/// Iniciar must be called afterwards for any polling to happen.
		/// </summary>
		public BridgeAtualizador(BridgeConector conector, IOperacaoRalriLioCache cache, EventBridge eventosSinoticoTerminais, Boolean acumularEventos, IOperacaoConsultaServicoDados servicoOperacao, ICacheRedis cacheRedis, IConnectionRabbitMQ connection)
		{
			prod = connection.CreatePublish(ActiveMQ.TipoMQ.Operacao.Descricao());
			prodVeiculos = connection.CreatePublish(ActiveMQ.TipoMQ.Veiculo.Descricao());

			// The members ignored here are the ones the cache keeps on its own: alarms, crew
			// lists, terminals, current position and operation lists. Mapper.Map(fcv, fcvAtual) in
			// the loop therefore copies the incoming fields without wiping them, and the terminals
			// are merged one by one afterwards.
			Mapper.CreateMap<FcvAtualizacao, FcvOP>()
				.ForMember(x => x.VeiculosAlarmes, opt => opt.Ignore())
				.ForMember(x => x.LinhasMotoristas, opt => opt.Ignore())
				.ForMember(x => x.LinhasCobradores, opt => opt.Ignore())
				.ForMember(x => x.CodigoTipoVeiculo, opt => opt.Ignore())
				.ForMember(x => x.TerminaisTR, opt => opt.Ignore())
				.ForMember(x => x.PosicaoAtual, opt => opt.Ignore())
				.ForMember(x => x.LinhasDosTerminais, opt => opt.Ignore())
				.ForMember(x => x.ListaCodigosOperacao, opt => opt.Ignore())
				.ForMember(x => x.ListaOperacoes, opt => opt.Ignore());

			Mapper.CreateMap<LinhaTerminal, LinhaTerminalOP>()
				.ForMember(x => x.DistanciaTotalEtinerario, opt => opt.Ignore());

			// Identity map, used to copy the raw positions in the container into separate
			// PosicaoAtualizacao objects.
			Mapper.CreateMap<PosicaoAtualizacao, PosicaoAtualizacao>();

			Mapper.CreateMap<PosicaoAtualizacao, PosicaoOP>();

			// DataHora, Latitude and Longitude are left out of this map. When a vehicle is inside
			// a terminal, the position code sets these three from the incoming position itself.
			Mapper.CreateMap<PosicaoOP, PosicaoAtualizacao>()
				.ForMember(x => x.DataHora, opt => opt.Ignore())
				.ForMember(x => x.Latitude, opt => opt.Ignore())
				.ForMember(x => x.Longitude, opt => opt.Ignore());

			m_Conector = conector;
			m_Sync = new SyncObject();

			m_Cache = cache;
			_cacheRedis = cacheRedis;

			_servicoOperacao = servicoOperacao;

			_eventosSinoticoTerminais = eventosSinoticoTerminais;
			_acumularEventos = acumularEventos;

			// A missing or unparsable setting leaves terminal messages turned off.
			if (!bool.TryParse(ConfigurationManager.AppSettings["HabilitaNovoSinoticoTerminais"], out HabilitaNovoSinoticoTerminais))
				HabilitaNovoSinoticoTerminais = false;

			// The setting name must match the spelling used here. If it is missing or not an
			// integer, the interval falls back to 5000 ms.
			if(!int.TryParse(ConfigurationManager.AppSettings["IntevaloBridgeAtualizador"] , out Intervalo))
				Intervalo = 5000;

			_cacheBusNet = new CacheRedis();
			_cacheBusNet.SetDbRedis(11);
		}

		/// <summary>
		/// Starts the polling thread. Only the first call does anything: Parar does not clear
		/// m_Thread, so later calls see a non-null thread and return.
		/// </summary>
		public void Iniciar()
		{
			lock (m_Sync)
			{
				if (m_Thread == null)
				{
					try
					{
						m_Executar = true;
						m_Thread = new Thread(Executar);
						m_Thread.Start();
					}
					catch (Exception e)
					{
						Logger.Error(e);
					}
				}
			}
		}

		/// <summary>
		/// Sets the loop flag to false. The running cycle is not interrupted, so the thread ends
		/// after the current pass and its Intervalo sleep.
		/// </summary>
		public void Parar()
		{
			lock (m_Sync)
			{
				try
				{
					m_Executar = false;
					m_Sync.Notify();
				}
				catch (Exception e)
				{
					Logger.Error(e);
				}
			}
		}

		/// <summary>
		/// Resolves FCVs by code in three tiers: the localFcvs memo, then the local cache by code,
		/// then the connector using the matching bus keys. With a null list it loads every cached
		/// FCV and makes that the memo. With areaSombra true the memo is emptied first, so every
		/// code is looked up again.
		/// </summary>
		public List<FcvOP> CarregarFCVs(List<int> fcvs = null, bool areaSombra = false)
		{
			if(areaSombra)
				localFcvs = new List<FcvOP>();

			if (fcvs == null)
			{
				// Loading everything replaces the memo rather than adding to it. The bus-change
				// section relies on this for its full snapshot.
				localFcvs = m_Cache.CarregarFCVs();
				return localFcvs;
			}
			else
			{
				// Except gives the distinct requested codes not yet in the memo. Example: memo
				// holds 1 and 2, request is [2, 3, 4]; only 3 and 4 go to the cache lookup.
				List<int> lstEnviarConsulta = fcvs.Except(localFcvs.Where(w => w != null).Select(x => x.Codigo)).ToList();
				if(lstEnviarConsulta.Any())
					localFcvs.AddRange(m_Cache.CarregarFCVsPorCodigos(lstEnviarConsulta));

				// Codes the cache still could not supply. Continuing the example, if the cache
				// returned only 3, then 4 is resolved through the connector.
				List<int> nulas = fcvs.Except(localFcvs.Where(w => w != null).Select(x => x.Codigo)).ToList();
				if (nulas.Any())
				{
					// If the connector returns no bus keys, chaves is null and the missing codes
					// are simply left out of the result.
					List<ChaveFcvOP> chaves = m_Conector.CarregarChavesBus()?.Where(w => nulas.Contains(w.CodigoFCV))?.ToList();
					if (chaves != null)
					{
						List<FcvOP> obter = m_Conector.CarregarFCVs(chaves);
						localFcvs.AddRange(obter);
					}
				}
				// Returns only the requested codes, even though the memo may hold many more from
				// earlier calls in the same cycle.
				return localFcvs.Where(x => x != null && fcvs.Contains(x.Codigo)).ToList();
			}
		}

		/// <summary>
		/// Body of the polling thread. Any exception ends the current cycle, is logged, and is
		/// followed by the normal sleep, so the loop carries on with the next container.
		/// </summary>
		private void Executar()
		{
			while (m_Executar)
			{
				try
				{
					// Fresh memo per cycle, so FCVs are read from the cache again and not carried
					// over from the previous pass.
					localFcvs = new List<FcvOP>();
					ContainerEventos container = m_Conector.CarregarEventos();

					if (container.RecarregarVeiculosOperacoes)
					{
						List<NovaOperacaoVeiculo> veiculosOPRe = m_Conector.RecarregarNovasOperacoesVeiculos();
						SendMessageVeiculo(veiculosOPRe.ToJson(), TipoEventoVeiculo.AtualizarConsultaVeiculos);
					}

					// The set of buses changed. The cached FCVs are reconciled with the
					// connector's current bus keys by Guid, and the cache is rewritten from the
					// result.
					if (container.AlterouVetorBus)
					{
						Dictionary<string, FcvOP> indiceGuid = new Dictionary<string, FcvOP>();

						List<ChaveFcvOP> enviarParaConsulta = new List<ChaveFcvOP>();
						List<FcvOP> removerFCVs = new List<FcvOP>();
						List<FcvOP> atualizarFCVs = new List<FcvOP>();
						
						List<ChaveFcvOP> chaves = m_Conector.CarregarChavesBus();
						List<FcvOP> fcvsDoCache = CarregarFCVs();

						// Indexes the cached FCVs by Guid. If two share a Guid, the last one is
						// kept.
						fcvsDoCache?.Where(x => x != null).ToList().ForEach(x => indiceGuid[x.Guid] = x);

						// Each matched key keeps its cached FCV and removes it from the index;
						// unmatched keys are queued for loading. Example: cache Guids A, B and C
						// with bus keys B and D keep B, load D, and leave A and C to be removed.
						foreach (var chave in chaves)
						{
							FcvOP fcv;
							if (indiceGuid.TryGetValue(chave.GuidFCV, out fcv))
							{
								atualizarFCVs.Add(fcv);
								indiceGuid.Remove(chave.GuidFCV);
							}
							else
								enviarParaConsulta.Add(chave);
						}

						foreach (var fcv in indiceGuid.Values)
							removerFCVs.Add(fcv);

						List<FcvOP> novosFCVs = m_Conector.CarregarFCVs(enviarParaConsulta);
						// Kept FCVs are the existing cached objects and are not reloaded; only new
						// keys are fetched from the connector.
						fcvsDoCache = new List<FcvOP>(atualizarFCVs);
						fcvsDoCache.AddRange(novosFCVs);

						// The whole cache is cleared and then refilled with kept and new FCVs, so
						// anything left in the index drops out of it.
						m_Cache.RemoverFCVs();
						m_Cache.ArmazenarFCVs(fcvsDoCache);

						// Enviar informação de remoção de fcv
						// para todas as outras telas
						if (removerFCVs != null && removerFCVs.Count > 0)
						{
							// FCVs being removed that already have a real end time in the bus hash
							// get that time copied onto them and are stored again. The error is
							// logged, and the removal messages below are still sent.
							try
							{
								var listaFcvs = removerFCVs.Select(f => f.Codigo.ToString()).ToList();
								var removerlista = _cacheBusNet.CarregarPorHash<Fcv>(listaFcvs, "fcvs");
								removerlista = removerlista.Where(x => x.DataHoraFimRealizado.HasValue).ToList();
								if (removerlista.Any())
								{
									List<FcvOP> removerParaAtualizar = new List<FcvOP>();
									removerFCVs.ForEach(f =>
									{
										var linha = removerlista.FirstOrDefault(x => x.Codigo == f.Codigo);
										if (linha != null)
										{
											f.DataHoraFimRealizado = linha.DataHoraFimRealizado;
											removerParaAtualizar.Add(f);
										}
									});
									m_Cache.ArmazenarFCVs(removerParaAtualizar);
								}
							}
							catch (Exception ex)
							{
								Logger.Error(ex);
							}

							// The operation screens get the removed codes as one comma-separated
							// list; the vehicle screens get the vehicle identifiers.
							String codigos = string.Join(",", removerFCVs.Select(f => f.Codigo.ToString()).ToArray());
							SendMessageOperacao(codigos, TipoEventoOperacao.RemoverLinhaTabela);

							SendMessageVeiculo(string.Join(",", removerFCVs.Select(f => f.Veiculo.IdentificadorVeiculo).ToArray()), TipoEventoVeiculo.RemoverLinhaTabela);

							if (_acumularEventos)
								removerFCVs.ForEach(x => _eventosSinoticoTerminais.enviaRemoverLinhaTabela(x.Codigo));
						}

						if (novosFCVs != null && novosFCVs.Count > 0)
						{
							// Enviar informação de alteração de fcv
							// para todas as outras telas que consultam todas as fcvs.
							if (novosFCVs.Count > 49)
							{
								// Large sets are sent in chunks of 50 codes. Example: 120 new FCVs
								// gives Math.Ceiling(2.4) = 3 messages of 50, 50 and 20 codes. In
								// this path only AlterarLinhasTabela is sent.
								int qtdReg = 50;
								int count = (int)Math.Ceiling((double)novosFCVs.Count / qtdReg);
								for (int i = 0; i < count; i++)
								{
									var subListFcv = novosFCVs.Select(f => f.Codigo.ToString()).Skip(i * qtdReg).Take(qtdReg).ToArray();
									String subCodigos = string.Join(",", subListFcv);
									SendMessageOperacao(subCodigos, TipoEventoOperacao.AlterarLinhasTabela);
								}
							}
							else
							{
								// Up to 49 codes go in a single list, sent as both
								// AlterarLinhasTabela and AtualizarLinhasTabela.
								String codigos = string.Join(",", novosFCVs.Select(f => f.Codigo.ToString()));
								SendMessageOperacao(codigos, TipoEventoOperacao.AlterarLinhasTabela);
								SendMessageOperacao(codigos, TipoEventoOperacao.AtualizarLinhasTabela);
							}

							// Enviar informação de alteração de fcv
							// para tela de consulta de veiculos
							SendMessageVeiculo(novosFCVs.Where(n => n.Status == StatusFCV.EmOperacao && n.EnlaceAtual != null).Select(n =>
							{
								// Only FCVs in operation that have a current link reach the
								// vehicle screen. A null CodigoLinha on the link is sent as 0.
								LinhaTabelaAtualInfo linha = new LinhaTabelaAtualInfo();
								linha.IdentificadorVeiculo = n.Veiculo.IdentificadorVeiculo;
								linha.DescricaoOperacao = n.ListaOperacoes?.FirstOrDefault(x => x.Codigo == n.CodigoOperacao)?.Descricao;
								linha.CodigoOperacao = n.CodigoOperacao;
								linha.CodigoLinha = n.EnlaceAtual == null ? 0 : (n.EnlaceAtual.CodigoLinha ?? 0);
								linha.CodigoLinhaTabela = n.Codigo;
								linha.QtdAlarmesInvalidos = n.QtdAlarmesInvalidos;
								linha.QtdAlarmesPendentes = n.QtdAlarmesPendentes;
								linha.QtdAlarmesValidos = n.QtdAlarmesValidos;
								linha.InconformidadeChegadaEnlaceVigente = n.PosicaoAtual == null ? (bool?)null : n.PosicaoAtual.InconformidadeChegada;
								linha.IdentificadorLinha = n.EnlaceAtual != null ? n.EnlaceAtual.IdentificadorLinha : string.Empty;
								linha.DescricaoLinha = n.EnlaceAtual != null ? n.EnlaceAtual.DescricaoLinha : string.Empty;
								linha.Motorista = getMotorista(n);
								linha.MatriculaMotorista = getMatriculaMotorista(n);
								linha.MatriculaCobrador = getMatriculaCobrador(n);
								linha.Cobrador = getCobrador(n);
								linha.EventoOperacao = true;
								return linha;
							}).ToList().ToJson(), TipoEventoVeiculo.InserirLinhaTabela);

							try
							{
								novosFCVs.ForEach(fcv =>
								{
									// Each new FCV gets its reduced terminal view stored under a
									// key built from code and execution date, kept for 2 days. A
									// null DataExecucao throws here, and the catch below then
									// skips the rest of the list.
									var keyResult = GerarChaveCache.GetKeyTerminaisFCV(fcv.Codigo, fcv.DataExecucao.Value);
									_cacheRedis.AdicionarComExpiracao(keyResult, GetFcvTerminais(fcv), DateTime.Now.AddDays(2));

									// Cancelled or annulled FCVs send REMOVER with Apagar false;
									// all others send ADICIONAR with Apagar true.
									if (fcv.Status == StatusFCV.Cancelada ||
										fcv.EstadoFinalizada == EstadosFCVFinalizada.Anulada ||
										fcv.HintBotaoFcv == "FCV Anulada")
										SendMessageTerminais(new { Apagar = false, key = keyResult, datahora = DateTime.Now, codigofcv = fcv.Codigo, acao = "REMOVER" }.ToJson());
									else
										SendMessageTerminais(new { Apagar = true, key = keyResult, datahora = DateTime.Now, codigofcv = fcv.Codigo, acao = "ADICIONAR" }.ToJson());
								});
							}
							catch (Exception ex)
							{
								Logger.Error(ex);
							}

							if (_acumularEventos)
								novosFCVs.ForEach(x => _eventosSinoticoTerminais.enviaAddLinhaTabela(x));
						}
					}

					// Enviar informação de nova linha que
					// tem veiculo vinculado para a tela de consulta de veiculos
					if (container.NovasOperacoesVeiculos != null && container.NovasOperacoesVeiculos.Count > 0)
						SendMessageVeiculo(container.NovasOperacoesVeiculos.ToJson(), TipoEventoVeiculo.AtualizarConsultaVeiculos);

					// Updated FCVs: the incoming data is merged into the cached copy, which is
					// then stored and published.
					if (container.FCVs != null && container.FCVs.Count > 0)
					{
						List<int> codigos = container.FCVs.Select(x => x.Codigo).ToList();
						List<FcvOP> fcvs = CarregarFCVs(codigos);
						try
						{
							// Same end-time check as in the removal path, here for the FCVs named
							// in the update.
							var listaFcvs = container.FCVs.Select(f => f.Codigo.ToString()).ToList();
							var removerlista = _cacheBusNet.CarregarPorHash<FcvOP>(listaFcvs, "fcvs");
							removerlista = removerlista.Where(x => x.DataHoraFimRealizado.HasValue).ToList();
							if (removerlista.Any())
							{
								List<FcvOP> removerParaAtualizar = new List<FcvOP>();
								container.FCVs.ForEach(f =>
								{
									var linha = removerlista.FirstOrDefault(x => x.Codigo == f.Codigo);
									if (linha != null)
									{
										f.DataHoraFimRealizado = linha.DataHoraFimRealizado;
										removerParaAtualizar.Add(linha);
									}
								});
								m_Cache.ArmazenarFCVs(removerParaAtualizar);
							}
						}
						catch (Exception ex)
						{
							Logger.Error(ex);
						}

						foreach (var fcv in container.FCVs)
						{
							// Incoming FCVs that cannot be resolved through CarregarFCVs are
							// skipped in this loop.
							FcvOP fcvAtual = fcvs.FirstOrDefault(x => x.Codigo == fcv.Codigo);
							if (fcvAtual != null)
							{
								// Copies the incoming FCV onto the cached one, apart from the
								// members ignored in the constructor's map.
								Mapper.Map(fcv, fcvAtual);

								m_Conector.CarregarPontosOnibusProEnlaceAtual(fcvAtual);

								if (fcvAtual.TerminaisTR != null && fcvAtual.TerminaisTR.Count > 0)
								{
									foreach (LinhaTerminalOP terminal in fcvAtual.TerminaisTR)
									{
										// Terminals are matched by Codigo and merged one by one.
										// Cached terminals with no incoming match stay as they
										// are, and incoming terminals with no cached match are not
										// added.
										LinhaTerminalOP terminalOp = fcv.TerminaisTR.FirstOrDefault(t => t.Codigo.Equals(terminal.Codigo));
										if (terminalOp != null)
											Mapper.Map(terminalOp, terminal);
									}
								}

								m_Cache.ArmazenarFCV(fcvAtual);

								LinhaTabelaAtualInfo linha = new LinhaTabelaAtualInfo();
								// The row sent to the vehicle screen is built from the merged
								// cached FCV, after it has been stored.
								linha.IdentificadorVeiculo = fcvAtual.Veiculo.IdentificadorVeiculo;
								linha.DescricaoOperacao = fcvAtual.ListaOperacoes?.FirstOrDefault(x => x.Codigo == fcvAtual.CodigoOperacao)?.Descricao;
								linha.CodigoOperacao = fcvAtual.CodigoOperacao;
								linha.CodigoLinha = fcvAtual.EnlaceAtual == null ? 0 : (fcvAtual.EnlaceAtual.CodigoLinha ?? 0);
								linha.CodigoLinhaTabela = fcvAtual.Codigo;
								linha.QtdAlarmesInvalidos = fcvAtual.QtdAlarmesInvalidos;
								linha.QtdAlarmesPendentes = fcvAtual.QtdAlarmesPendentes;
								linha.QtdAlarmesValidos = fcvAtual.QtdAlarmesValidos;
								linha.InconformidadeChegadaEnlaceVigente = fcvAtual.PosicaoAtual == null ? (bool?)null : fcvAtual.PosicaoAtual.InconformidadeChegada;
								linha.IdentificadorLinha = fcvAtual.EnlaceAtual != null ? fcvAtual.EnlaceAtual.IdentificadorLinha : string.Empty;
								linha.DescricaoLinha = fcvAtual.EnlaceAtual != null ? fcvAtual.EnlaceAtual.DescricaoLinha : string.Empty;
								linha.Motorista = getMotorista(fcvAtual);
								linha.MatriculaMotorista = getMatriculaMotorista(fcvAtual);
								linha.MatriculaCobrador = getMatriculaCobrador(fcvAtual);
								linha.Cobrador = getCobrador(fcvAtual);
								linha.EventoOperacao = true;

								SendMessageVeiculo(linha.ToJson(), TipoEventoVeiculo.AtualizarLinhaTabela);
								SendMessageOperacao(fcv.Codigo.ToString(), TipoEventoOperacao.RecarregarLinhasTabela);

								// A cancelled FCV also has its row removed from both the vehicle
								// and the operation screens, after the update messages above.
								if (fcv.Status.Equals(StatusFCV.Cancelada))
								{
									SendMessageVeiculo(fcvAtual.Veiculo.IdentificadorVeiculo, TipoEventoVeiculo.RemoverLinhaTabela);
									SendMessageOperacao(fcv.Codigo.ToString(), TipoEventoOperacao.RemoverLinhaTabela);
								}

								if(fcvAtual.Status == StatusFCV.Cancelada ||
										fcvAtual.EstadoFinalizada == EstadosFCVFinalizada.Anulada ||
										fcvAtual.HintBotaoFcv == "FCV Anulada")
									SendMessageTerminais(new { Apagar = false, key = fcvAtual.Codigo, datahora = DateTime.Now, codigofcv = fcvAtual.Codigo, acao = "REMOVER" }.ToJson());
							}
						}

						try
						{
							// The terminal view is built from the incoming data, not from the
							// merged cache copy. CodigoTipoVeiculo and TerminaisTR are ignored by
							// the FcvAtualizacao map, so they are copied back from the source item
							// by matching Codigo.
							var fcvSocket = container.FCVs.MapearListaPara<FcvOP>().ToList();
							fcvSocket = fcvSocket.Select(x =>{
								var linhaProfAtual = container.FCVs.FirstOrDefault(y => y.Codigo.Equals(x.Codigo));
									x.CodigoTipoVeiculo = linhaProfAtual.CodigoTipoVeiculo;
									x.TerminaisTR = linhaProfAtual.TerminaisTR;
									return x;}).ToList();
							fcvSocket.ForEach(fcv =>
							{
								var key = GerarChaveCache.GetKeyTerminaisFCV(fcv.Codigo, fcv.DataExecucao.Value);
								_cacheRedis.AdicionarComExpiracao(key, GetFcvTerminais(fcv), DateTime.Now.AddDays(2));

								// Updated FCVs send ALTERAR, or REMOVER when cancelled or
								// annulled, under the same 2-day Redis key as new FCVs.
								if (fcv.Status == StatusFCV.Cancelada ||
									fcv.EstadoFinalizada == EstadosFCVFinalizada.Anulada ||
									fcv.HintBotaoFcv == "FCV Anulada")
									SendMessageTerminais(new { Apagar = false, key = key, datahora = DateTime.Now, codigofcv = fcv.Codigo, acao = "REMOVER" }.ToJson());
								else
									SendMessageTerminais(new { Apagar = true, key = key, datahora = DateTime.Now, codigofcv = fcv.Codigo, acao = "ALTERAR" }.ToJson());
							});
						}
						catch (Exception ex)
						{
							Logger.Error(ex);
						}
						
						if (_acumularEventos)
							_eventosSinoticoTerminais.enviaAtualizacoesTabelasLinhas(container.FCVs.MapearListaPara<FcvOP>().ToArray());
					}

					if (container.Posicoes != null && container.Posicoes.Count > 0)
					{
                        // Keeps only the latest position per FCV. Example: positions for FCV 7 at
                        // 10:00 and 10:05 leave only the 10:05 one. The query is lazy and is run
                        // again each time it is read below.
                        IEnumerable<PosicaoAtualizacao> posicoes = container.Posicoes.GroupBy(p => p.CodigoFCV)
							.Select(pos => pos.OrderBy(p => p.DataHora).LastOrDefault());
						// Copies of every position, used for the vehicle rows, the terminal
						// seeding and the history sent to the event bridge.
						List<PosicaoAtualizacao> posicoesMapeadas = container.Posicoes.MapearListaPara<PosicaoAtualizacao>().ToList();
						List<int> codigos = posicoesMapeadas.Select(x => x.CodigoFCV).ToList();
						List<FcvOP> fcvs = CarregarFCVs(codigos);

						// Enviar informação de atualização de pontos
						// para tela de consulta de veiculos
						foreach (var fcv in fcvs)
						{
							LinhaTabelaAtualInfo linha = new LinhaTabelaAtualInfo();
							linha.IdentificadorVeiculo = fcv.Veiculo.IdentificadorVeiculo;
							linha.DescricaoOperacao = fcv.ListaOperacoes?.FirstOrDefault(x => x.Codigo == fcv.CodigoOperacao)?.Descricao;
							linha.CodigoOperacao = fcv.CodigoOperacao;
							linha.CodigoLinha = fcv.EnlaceAtual == null ? 0 : (fcv.EnlaceAtual.CodigoLinha ?? 0);
							linha.CodigoLinhaTabela = fcv.Codigo;
							linha.QtdAlarmesInvalidos = fcv.QtdAlarmesInvalidos;
							linha.QtdAlarmesPendentes = fcv.QtdAlarmesPendentes;
							linha.QtdAlarmesValidos = fcv.QtdAlarmesValidos;
							linha.InconformidadeChegadaEnlaceVigente = fcv.PosicaoAtual == null ? (bool?)null : fcv.PosicaoAtual.InconformidadeChegada;
							linha.IdentificadorLinha = fcv.EnlaceAtual != null ? fcv.EnlaceAtual.IdentificadorLinha : string.Empty;
							linha.DescricaoLinha = fcv.EnlaceAtual != null ? fcv.EnlaceAtual.DescricaoLinha : string.Empty;
							linha.Motorista = getMotorista(fcv);
							linha.MatriculaMotorista = getMatriculaMotorista(fcv);
							linha.MatriculaCobrador = getMatriculaCobrador(fcv);
							linha.Cobrador = getCobrador(fcv);
							linha.EventoOperacao = true;
							SendMessageVeiculo(linha.ToJson(), TipoEventoVeiculo.AtualizarLinhaTabela);
						}

						foreach (PosicaoAtualizacao posicao in posicoesMapeadas)
						{
							FcvOP fcvPosicao = fcvs.FirstOrDefault(x => x.Codigo == posicao.CodigoFCV);
							if (fcvPosicao != null)
							{
								var chaveTerminais = GerarChaveCache.GetKeyTerminaisFCV(fcvPosicao.Codigo, fcvPosicao.DataExecucao.Value);
								// The terminal view is written only when Validar returns false for
								// its key. Later positions do not refresh an entry that already
								// exists.
								if (!_cacheRedis.Validar(chaveTerminais))
								{
									try
									{
										_cacheRedis.AdicionarComExpiracao(chaveTerminais, GetFcvTerminais(fcvPosicao), DateTime.Now.AddDays(2));
										SendMessageTerminais(new { Apagar = true, key = chaveTerminais, datahora = DateTime.Now, codigofcv = fcvPosicao.Codigo, acao = "ALTERAR" }.ToJson());
									}
									catch (Exception ex)
									{
										Logger.Error(ex);
									}
								}
							}
						}

						if (_acumularEventos)
							_eventosSinoticoTerminais.enviaAtualizacoesHistorico(posicoesMapeadas.ToArray());

						List<int> codigosUltimasPosicoes = posicoes.Select(x => x.CodigoFCV).ToList();
						List<FcvOP> fcvsUltimasPosicoes = CarregarFCVs(codigosUltimasPosicoes);

						// Applies only the latest position per FCV. FCVs that are EmAberto or
						// Cancelada are skipped.
						foreach (PosicaoAtualizacao posicao in posicoes)
						{
							FcvOP fcvAtual = fcvsUltimasPosicoes.FirstOrDefault(x => x.Codigo == posicao.CodigoFCV);

							if (fcvAtual != null && !fcvAtual.Status.Equals(StatusFCV.EmAberto) && !fcvAtual.Status.Equals(StatusFCV.Cancelada))
							{
								DateTime? dataReferencia = null;

								// Carrega a distancia no PosicaoBus caso esteja -1
								if (fcvAtual.PosicaoAtual == null)
									fcvAtual.PosicaoAtual = new PosicaoOP();

								// Positions at or before the stored time are ignored, so an
								// out-of-order position never moves the vehicle backwards.
								if (posicao.DataHora > fcvAtual.PosicaoAtual.DataHora)
								{
									if (!fcvAtual.DentroTerminal)
									{
										// A negative bus distance is turned into a value above 100
										// using the stored position's DistanciaPercentualBus.
										// Example: a stored -20 gives 100 + 20 = 120.
										if (posicao.DistanciaPercentualBus < 0)
											posicao.DistanciaPercentual = 100 + (fcvAtual.PosicaoAtual.DistanciaPercentualBus * -1);

										if (fcvAtual.EnlaceAtual != null)
										{
											// The reference time is the real departure from the
											// current link, or its real arrival if there is no
											// departure yet. It feeds both the distance
											// calculation and the arrival forecast.
											dataReferencia = fcvAtual.EnlaceAtual.SaidaRealizada.IsNull() ? fcvAtual.EnlaceAtual.ChegadaRealizada : fcvAtual.EnlaceAtual.SaidaRealizada;
											posicao.EfetuarCalculos(fcvAtual.EnlaceAtual.DistanciaTotalEtinerario, dataReferencia);
										}

										if (fcvAtual.ProximoEnlace != null)
											posicao.EfetuarCalculoPrevicaoChegada(fcvAtual.ProximoEnlace.ChegadaPrevista, dataReferencia);

										// Copies the calculated position onto the FCV's own
										// PosicaoAtual before the FCV is stored and the position
										// is published.
										Mapper.Map(posicao, fcvAtual.PosicaoAtual);

										m_Cache.ArmazenarFCV(fcvAtual);

										SendMessageOperacao(posicao.ToJson(), TipoEventoOperacao.AtualizarRastreamento);
									}
									else
									{
										// Inside a terminal, the stored position is not changed.
										// The message reuses the stored fields with the new time
										// and coordinates.
										PosicaoAtualizacao posicaoReferencia = fcvAtual.PosicaoAtual.MapearPara<PosicaoAtualizacao>();
										posicaoReferencia.CodigoFCV = fcvAtual.Codigo;
										posicaoReferencia.DataHora = posicao.DataHora;
										posicaoReferencia.Latitude = posicao.Latitude;
										posicaoReferencia.Longitude = posicao.Longitude;

										m_Cache.ArmazenarFCV(fcvAtual);

										SendMessageOperacao(posicaoReferencia.ToJson(), TipoEventoOperacao.AtualizarRastreamento);
									}
								}
							}
						}
                    }

					if (container.Alarmes != null && container.Alarmes.Count > 0)
					{
						// CodigoLinha.Value throws for an alarm with no line code, and the outer
						// catch then ends the whole cycle.
						List<int> codigos = container.Alarmes.Select(x => x.CodigoLinha.Value).ToList();
						List<FcvOP> fcvs = CarregarFCVs(codigos);

						List<String> codigosFCVSocket = new List<String>();
						foreach (AlarmeAtualizacao alarme in container.Alarmes)
						{
							FcvOP fcvAtual = fcvs.FirstOrDefault(x => x.Codigo == alarme.CodigoLinha.Value);
							if (fcvAtual != null)
							{
								if (fcvAtual.VeiculosAlarmes == null)
									fcvAtual.VeiculosAlarmes = new List<VeiculoAlarme>();

								// An alarm with the same Codigo replaces the earlier entry, so
								// each alarm appears at most once per FCV.
								VeiculoAlarme va = fcvAtual.VeiculosAlarmes.FirstOrDefault(va1 => va1.Codigo.Equals(alarme.Codigo));
								if (va != null)
									fcvAtual.VeiculosAlarmes.Remove(va);

								alarme.AlarmesEventos = _servicoOperacao.CarregarAlarmeEvento(alarme.Codigo);
								// Clears the back-references from the child objects to their
								// parents, so the alarm graph holds no cycle when it is cached or
								// serialized.
								if(alarme.AlarmesEventos != null && alarme.AlarmesEventos.TipoUsuario != null)
									alarme.AlarmesEventos.TipoUsuario.AlarmesEventos = null;

								var alInfDinList = alarme.VeiculosAlarmesInfDin;
								alInfDinList?.ToList().ForEach(x => x.VeiculosAlarmes.VeiculosAlarmesInfDin = null);
								
								fcvAtual.VeiculosAlarmes.Add(alarme);

								// Enviar os codigos das FCVs que tiveram
								// alarme alterado para Sockets
								codigosFCVSocket.Add(fcvAtual.Codigo.ToString());

								m_Cache.ArmazenarFCV(fcvAtual);

								LinhaTabelaAtualInfo linha = new LinhaTabelaAtualInfo();
								linha.IdentificadorVeiculo = fcvAtual.Veiculo.IdentificadorVeiculo;
								linha.DescricaoOperacao = fcvAtual.ListaOperacoes?.FirstOrDefault(x => x.Codigo == fcvAtual.CodigoOperacao)?.Descricao;
								linha.CodigoOperacao = fcvAtual.CodigoOperacao;
								linha.CodigoLinha = fcvAtual.EnlaceAtual == null ? 0 : (fcvAtual.EnlaceAtual.CodigoLinha ?? 0);
								linha.CodigoLinhaTabela = fcvAtual.Codigo;
								linha.QtdAlarmesInvalidos = fcvAtual.QtdAlarmesInvalidos;
								linha.QtdAlarmesPendentes = fcvAtual.QtdAlarmesPendentes;
								linha.QtdAlarmesValidos = fcvAtual.QtdAlarmesValidos;
								linha.InconformidadeChegadaEnlaceVigente = fcvAtual.PosicaoAtual == null ? (bool?)null : fcvAtual.PosicaoAtual.InconformidadeChegada;
								linha.IdentificadorLinha = fcvAtual.EnlaceAtual != null ? fcvAtual.EnlaceAtual.IdentificadorLinha : string.Empty;
								linha.DescricaoLinha = fcvAtual.EnlaceAtual != null ? fcvAtual.EnlaceAtual.DescricaoLinha : string.Empty;
								linha.Motorista = getMotorista(fcvAtual);
								linha.MatriculaMotorista = getMatriculaMotorista(fcvAtual);
								linha.MatriculaCobrador = getMatriculaCobrador(fcvAtual);
								linha.Cobrador = getCobrador(fcvAtual);
								linha.EventoOperacao = true;
								SendMessageVeiculo(linha.ToJson(), TipoEventoVeiculo.AtualizarLinhaTabela);
							}
						}

						// Enviar os codigos das FCVs que tiveram
						// alarme alterado para Sockets
						if (codigosFCVSocket != null && codigosFCVSocket.Count > 0)
							SendMessageOperacao(String.Join(",", codigosFCVSocket.Distinct().ToList()), TipoEventoOperacao.AtualizarLinhasTabela);

						if (_acumularEventos)
							_eventosSinoticoTerminais.enviaAtualizacoesAlarmes(container.Alarmes.MapearListaPara<VeiculoAlarme>().ToArray());
					}

					if (container.PontosOnibus != null && container.PontosOnibus.Count > 0)
					{
						// Bus stop events, keyed by FCV code and terminal code. Events whose FCV
						// or terminal cannot be found are skipped.
						List<FcvOP> fcvs = CarregarFCVs(container.PontosOnibus.Select(x => x.CodigoLinhaTabela).ToList());
						foreach (PontoOnibusTR item in container.PontosOnibus)
						{
							FcvOP fcvAtual = fcvs.FirstOrDefault(x => x.Codigo == item.CodigoLinhaTabela);
							if (fcvAtual == null)
								continue;
							Boolean recarregarReferencia = false;

							LinhaTerminalOP terminal = fcvAtual.TerminaisTR.FirstOrDefault(t => t.Codigo == item.CodigoLinhaTerminal);
							if (terminal != null)
							{
								#region TerminalLinha
								// A terminal with no stops is first seeded from the cache, using
								// the link's start and end entity groups. Seeded stops fall back
								// to 0 for a missing distance.
								if (terminal.PontosOnibus == null || terminal.PontosOnibus.Count == 0)
								{
									List<LinhaEnlacePontoOnibusOP> pontos = m_Cache.CarregarPorEnlace(item.CodigoLinhaTabela, terminal.LinhaEnlace.CodigoGrupoEntidadeIni, terminal.LinhaEnlace.CodigoGrupoEntidadeFim);
									List<PontoOnibusTR> listaPontos = new List<PontoOnibusTR>();

									pontos.ForEach(pto =>
									{
										listaPontos.Add(new PontoOnibusTR()
										{
											CodigoLinhaEnlacePtoOnibus = pto.Codigo,
											Codigo = pto.Codigo,
											Descricao = pto.Descricao,
											DistanciaPercentual = pto.DistanciaPercentual ?? 0
										});
									});
									terminal.PontosOnibus = listaPontos;
								}

								// A distance of 0 is treated as unknown and replaced with the
								// first record loaded from the connector, if there is one.
								if (item.DistanciaPercentual == 0)
								{
									var registrosPontos = m_Conector.CarregarPontoOnibus(item.CodigoLinhaEnlacePtoOnibus);
									if (registrosPontos != null && registrosPontos.Any())
									{
										var registroPonto = registrosPontos.FirstOrDefault();
										item.DistanciaPercentual = registroPonto.DistanciaPercentual;
									}
								}

								if (terminal.PontosOnibus != null && terminal.PontosOnibus.Count > 0)
								{
									// Stops are kept sorted from the largest to the smallest
									// distance percentage before the match is searched.
									terminal.PontosOnibus = terminal.PontosOnibus.OrderByDescending(x => x.DistanciaPercentual).ToList();
									PontoOnibusTR pontoTR = terminal.PontosOnibus.FirstOrDefault(p => p.CodigoLinhaEnlacePtoOnibus == item.CodigoLinhaEnlacePtoOnibus);
									if (pontoTR != null)
									{
										pontoTR.Codigo = item.Codigo;
										pontoTR.CodigoLinhaTabela = item.CodigoLinhaTabela;
										pontoTR.CodigoLinhaTerminal = item.CodigoLinhaTerminal;
										pontoTR.DataHoraRealizadaParada = item.DataHoraRealizadaParada;
										pontoTR.DataHoraRealizadaPassagem = item.DataHoraRealizadaPassagem;
										
										// The current link and the terminal then share the same
										// stop list object.
										fcvAtual.EnlaceAtual.PontosOnibus = terminal.PontosOnibus;
									}
									else
									{
										// A stop not yet in the list is loaded from the service
										// and appended. Because a new stop was added, the
										// recycling job runs after the save.
										var registrosPontos = _servicoOperacao.CarregarPontosOnibusPorLinha(item.CodigoLinhaEnlacePtoOnibus);
										if (registrosPontos != null && registrosPontos.Any())
										{
											var registroPonto = registrosPontos.FirstOrDefault();
											if (registroPonto != null)
											{
												registroPonto.DataHoraRealizadaParada = item.DataHoraRealizadaParada;
												registroPonto.DataHoraRealizadaPassagem = item.DataHoraRealizadaPassagem;

												terminal.PontosOnibus.Add(registroPonto);
												recarregarReferencia = true;
											}
										}
									}
							
									m_Cache.ArmazenarFCV(fcvAtual);

								}
								else
								{
									// Seeding found nothing, so the list becomes just the stop
									// loaded for this event.
									var registrosPontos = _servicoOperacao.CarregarPontosOnibusPorLinha(item.CodigoLinhaEnlacePtoOnibus);
									if (registrosPontos != null && registrosPontos.Any())
									{
										var registroPonto = registrosPontos.FirstOrDefault();
										if (registroPonto != null)
										{
											registroPonto.DataHoraRealizadaParada = item.DataHoraRealizadaParada;
											registroPonto.DataHoraRealizadaPassagem = item.DataHoraRealizadaPassagem;

											terminal.PontosOnibus = new List<PontoOnibusTR>() { registroPonto };
											recarregarReferencia = true;
										}
									}
								}
								m_Cache.ArmazenarFCV(fcvAtual);
								SendMessageOperacao(item.CodigoLinhaTabela.ToString(), TipoEventoOperacao.RecarregarLinhasTabela);
								

								// Runs the stop-list recycling job only when a stop was added or
								// the list was replaced.
								if (recarregarReferencia)
									ReciclarListaPontosOnibus.Instance().run(new Object());

								#endregion
							}
						}
					}
				}
				catch (Exception e)
				{
					Logger.Error(e);
				}

				Thread.Sleep(Intervalo);
			}
		}

		/// <summary>
		/// Outside-caller version of the per-FCV update in the loop. The row it sends omits
		/// DescricaoOperacao, CodigoOperacao, the two registration numbers and EventoOperacao. A
		/// null fcvAtual does nothing.
		/// </summary>
		public void AtualizaEnlaceFcv(FcvOP fcv, FcvOP fcvAtual)
		{
			if (fcvAtual != null)
			{
				Mapper.Map(fcv, fcvAtual);

				m_Conector.CarregarPontosOnibusProEnlaceAtual(fcvAtual);

				if (fcvAtual.TerminaisTR != null && fcvAtual.TerminaisTR.Count > 0)
				{
					foreach (LinhaTerminalOP terminal in fcvAtual.TerminaisTR)
					{
						LinhaTerminalOP terminalOp = fcv.TerminaisTR.FirstOrDefault(t => t.Codigo.Equals(terminal.Codigo));
						if (terminalOp != null)
							Mapper.Map(terminalOp, terminal);
					}
				}

				m_Cache.ArmazenarFCV(fcvAtual);

				LinhaTabelaAtualInfo linha = new LinhaTabelaAtualInfo();
				linha.IdentificadorVeiculo = fcvAtual.Veiculo.IdentificadorVeiculo;
				linha.CodigoLinha = fcvAtual.EnlaceAtual == null ? 0 : (fcvAtual.EnlaceAtual.CodigoLinha ?? 0);
				linha.CodigoLinhaTabela = fcvAtual.Codigo;
				linha.QtdAlarmesInvalidos = fcvAtual.QtdAlarmesInvalidos;
				linha.QtdAlarmesPendentes = fcvAtual.QtdAlarmesPendentes;
				linha.QtdAlarmesValidos = fcvAtual.QtdAlarmesValidos;
				linha.InconformidadeChegadaEnlaceVigente = fcvAtual.PosicaoAtual == null ? (bool?)null : fcvAtual.PosicaoAtual.InconformidadeChegada;
				linha.IdentificadorLinha = fcvAtual.EnlaceAtual != null ? fcvAtual.EnlaceAtual.IdentificadorLinha : string.Empty;
				linha.DescricaoLinha = fcvAtual.EnlaceAtual != null ? fcvAtual.EnlaceAtual.DescricaoLinha : string.Empty;
				linha.Motorista = getMotorista(fcvAtual);
				linha.Cobrador = getCobrador(fcvAtual);

				SendMessageVeiculo(linha.ToJson(), TipoEventoVeiculo.AtualizarLinhaTabela);
				SendMessageOperacao(fcv.Codigo.ToString(), TipoEventoOperacao.RecarregarLinhasTabela);

				if (fcv.Status.Equals(StatusFCV.Cancelada))
				{
					SendMessageVeiculo(fcvAtual.Veiculo.IdentificadorVeiculo, TipoEventoVeiculo.RemoverLinhaTabela);
					SendMessageOperacao(fcv.Codigo.ToString(), TipoEventoOperacao.RemoverLinhaTabela);
				}

				if (fcvAtual.Status == StatusFCV.Cancelada ||
										fcvAtual.EstadoFinalizada == EstadosFCVFinalizada.Anulada ||
										fcvAtual.HintBotaoFcv == "FCV Anulada")
					SendMessageTerminais(new { Apagar = false, key = fcvAtual.Codigo, datahora = DateTime.Now, codigofcv = fcvAtual.Codigo, acao = "REMOVER" }.ToJson());
			}
		}

		/// <summary>
		/// Outside-caller version of the loop's position logic for a single position. It does not
		/// pick the latest position, so the caller must pass positions in time order; older ones
		/// are then ignored by the DataHora check.
		/// </summary>
		public void AtualizaPosicaoFcv(PosicaoAtualizacao posicao, FcvOP fcvAtual)
		{
			if (fcvAtual != null && (!fcvAtual.Status.Equals(StatusFCV.Cancelada) && !fcvAtual.Status.Equals(StatusFCV.EmAberto)))
			{
				DateTime? dataReferencia = null;

				// Carrega a distancia no PosicaoBus caso esteja -1
				if (fcvAtual.PosicaoAtual == null)
					fcvAtual.PosicaoAtual = new PosicaoOP();

				if (posicao.DataHora > fcvAtual.PosicaoAtual.DataHora)
				{
					if (!fcvAtual.DentroTerminal)
					{
						if(posicao.DistanciaPercentualBus < 0)
							posicao.DistanciaPercentual = 100 + (fcvAtual.PosicaoAtual.DistanciaPercentualBus * -1);

						if(fcvAtual.EnlaceAtual != null)
						{
							dataReferencia = fcvAtual.EnlaceAtual.SaidaRealizada.IsNull() ? fcvAtual.EnlaceAtual.ChegadaRealizada : fcvAtual.EnlaceAtual.SaidaRealizada;
							posicao.EfetuarCalculos(fcvAtual.EnlaceAtual.DistanciaTotalEtinerario, dataReferencia);
						}

						if(fcvAtual.ProximoEnlace != null)
							posicao.EfetuarCalculoPrevicaoChegada(fcvAtual.ProximoEnlace.ChegadaPrevista, dataReferencia);

						Mapper.Map(posicao, fcvAtual.PosicaoAtual);

						m_Cache.ArmazenarFCV(fcvAtual);

						SendMessageOperacao(posicao.ToJson(), TipoEventoOperacao.AtualizarRastreamento);
					}
					else
					{
						PosicaoAtualizacao posicaoReferencia = fcvAtual.PosicaoAtual.MapearPara<PosicaoAtualizacao>();
						posicaoReferencia.CodigoFCV = fcvAtual.Codigo;
						posicaoReferencia.DataHora = posicao.DataHora;
						posicaoReferencia.Latitude = posicao.Latitude;
						posicaoReferencia.Longitude = posicao.Longitude;

						m_Cache.ArmazenarFCV(fcvAtual);

						SendMessageOperacao(posicaoReferencia.ToJson(), TipoEventoOperacao.AtualizarRastreamento);
					}
				}
			}
		}

		/// <summary>
		/// Returns the first driver whose Entrada to Saida window, bounds included, contains the
		/// current position's time. Example: a driver on duty 08:00–12:00 matches a 12:00 position.
		/// Returns an empty string when there is no position, no crew or no match.
		/// </summary>
		private string getMotorista(FcvOP fcv)
		{
			if (fcv != null && fcv.LinhasMotoristas != null && fcv.LinhasMotoristas.Count > 0 && fcv.PosicaoAtual != null)
			{
				var motorista = fcv.LinhasMotoristas.FirstOrDefault(l => l.Entrada <= fcv.PosicaoAtual.DataHora && l.Saida >= fcv.PosicaoAtual.DataHora);
				if (motorista != null)
				{
					return $"{motorista.Descricao}";
				}
			}

			return string.Empty;
		}

		/// <summary>
		/// Same window match as getMotorista, returning the registration number.
		/// </summary>
		private string getMatriculaMotorista(FcvOP fcv)
		{
			if (fcv != null && fcv.LinhasMotoristas != null && fcv.LinhasMotoristas.Count > 0 && fcv.PosicaoAtual != null)
			{
				var motorista = fcv.LinhasMotoristas.FirstOrDefault(l => l.Entrada <= fcv.PosicaoAtual.DataHora && l.Saida >= fcv.PosicaoAtual.DataHora);
				if (motorista != null)
				{
					return $"{motorista.Matricula}";
				}
			}

			return string.Empty;
		}

		/// <summary>
		/// Same window match as getMotorista, over the collector list.
		/// </summary>
		private string getCobrador(FcvOP fcv)
		{
			if (fcv != null && fcv.LinhasCobradores != null && fcv.LinhasCobradores.Count > 0 && fcv.PosicaoAtual != null)
			{
				var cobrador = fcv.LinhasCobradores.FirstOrDefault(l => l.Entrada <= fcv.PosicaoAtual.DataHora && l.Saida >= fcv.PosicaoAtual.DataHora);
				if (cobrador != null)
				{
					return $"{cobrador.Descricao}";
				}
			}

			return string.Empty;
		}

		/// <summary>
		/// Same window match as getCobrador, returning the registration number.
		/// </summary>
		private string getMatriculaCobrador(FcvOP fcv)
		{
			if (fcv != null && fcv.LinhasCobradores != null && fcv.LinhasCobradores.Count > 0 && fcv.PosicaoAtual != null)
			{
				var cobrador = fcv.LinhasCobradores.FirstOrDefault(l => l.Entrada <= fcv.PosicaoAtual.DataHora && l.Saida >= fcv.PosicaoAtual.DataHora);
				if (cobrador != null)
				{
					return $"{cobrador.Matricula}";
				}
			}

			return string.Empty;
		}

		/// <summary>
		/// Builds the smaller FCV view stored in Redis for the terminal screens. The exclusion list
		/// is read from Redis on every call; if it is missing, no terminal is excluded.
		/// </summary>
		private FcvOPTerminais GetFcvTerminais(FcvOP fcv)
		{
			var terminaisExclusao = _cacheRedis.Carregar<List<int>>(GerarChaveCache.ChaveTerminaisExclusao()) ?? new List<int>();

			return new FcvOPTerminais
			{
				Codigo = fcv.Codigo,
				CodigoEnlaceVigente = fcv.CodigoEnlaceVigente,
				CodigoLinha = fcv.CodigoLinha,
				CodigosTerminaisTR = fcv.CodigosTerminaisTR,
				DataExecucao = fcv.DataExecucao,
				DataHoraFimPrevisto = fcv.DataHoraFimPrevisto,
				DataHoraInicio = fcv.DataHoraInicio,
				DentroTerminal = fcv.DentroTerminal,
				DescricaoLinha = fcv.DescricaoLinha,
				EnlaceAtual = fcv.EnlaceAtual == null ? null : new LinhaTerminalOPTerminais
				{
					ChegadaPrevista = fcv.EnlaceAtual.ChegadaPrevista,
					ChegadaRealizada = fcv.EnlaceAtual.ChegadaRealizada,
					Codigo = fcv.EnlaceAtual.Codigo,
					CodigoGrupoEntidade = fcv.EnlaceAtual.CodigoGrupoEntidade,
					CodigoLinha = fcv.EnlaceAtual.CodigoLinha,
					DescricaoLinha = fcv.EnlaceAtual.DescricaoLinha,
					DescricaoTerminal = fcv.EnlaceAtual.DescricaoTerminal,
					Distancia = fcv.EnlaceAtual.Distancia,
					IdentificadorLinha = fcv.EnlaceAtual.IdentificadorLinha,
					IdentificadorProximoTerminal = fcv.EnlaceAtual.IdentificadorProximoTerminal,
					IdentificadorTerminal = fcv.EnlaceAtual.IdentificadorTerminal,
					SaidaPrevista = fcv.EnlaceAtual.SaidaPrevista
				},
				EstadoAtiva = fcv.EstadoAtiva,
				PainelInfoDentroTerminal = fcv.PainelInfoDentroTerminal,
				PosicaoAtual = fcv.PosicaoAtual == null ? null : new PosicaoOPTerminais
				{
					CodigoRegistroTerminal = fcv.PosicaoAtual.CodigoRegistroTerminal,
					DataHora = fcv.PosicaoAtual.DataHora,
					DistanciaPercentualBus = fcv.PosicaoAtual.DistanciaPercentualBus,
					DistanciaPercorridaMetros = fcv.PosicaoAtual.DistanciaPercorridaMetros,
					PrevisaoChegada = fcv.PosicaoAtual.PrevisaoChegada,
				},
				ProximoEnlace = fcv.ProximoEnlace == null ? null : new LinhaTerminalOPTerminais
				{
					ChegadaPrevista = fcv.ProximoEnlace.ChegadaPrevista,
					ChegadaRealizada = fcv.ProximoEnlace.ChegadaRealizada,
					Codigo = fcv.ProximoEnlace.Codigo,
					CodigoGrupoEntidade = fcv.ProximoEnlace.CodigoGrupoEntidade,
					CodigoLinha = fcv.ProximoEnlace.CodigoLinha,
					DescricaoLinha = fcv.ProximoEnlace.DescricaoLinha,
					DescricaoTerminal = fcv.ProximoEnlace.DescricaoTerminal,
					Distancia = fcv.ProximoEnlace.Distancia,
					IdentificadorLinha = fcv.ProximoEnlace.IdentificadorLinha,
					IdentificadorProximoTerminal = fcv.ProximoEnlace.IdentificadorProximoTerminal,
					IdentificadorTerminal = fcv.ProximoEnlace.IdentificadorTerminal,
					SaidaPrevista = fcv.ProximoEnlace.SaidaPrevista
				},
				Status = fcv.Status,
				TerminaisTR = fcv.TerminaisTR == null ? null : fcv.TerminaisTR.Select(t => new LinhaTerminalOPTerminais
					{
						ChegadaPrevista = t.ChegadaPrevista,
						ChegadaRealizada = t.ChegadaRealizada,
						Codigo = t.Codigo,
						CodigoGrupoEntidade = t.CodigoGrupoEntidade,
						CodigoLinha = t.CodigoLinha,
						DescricaoLinha = t.DescricaoLinha,
						DescricaoTerminal = t.DescricaoTerminal,
						Distancia = t.Distancia,
						IdentificadorLinha = t.IdentificadorLinha,
						IdentificadorProximoTerminal = t.IdentificadorProximoTerminal,
						IdentificadorTerminal = t.IdentificadorTerminal,
						SaidaPrevista = t.SaidaPrevista
					}).Where(x => !terminaisExclusao.Contains(x.CodigoGrupoEntidade)).ToList(),
				TipoVeiculo = fcv.TipoVeiculo,
				Veiculo = fcv.Veiculo == null ? null : new LinhaTabelaVeiculoTerminais
				{
					CodigoVeiculo = fcv.Veiculo.CodigoVeiculo,
					IdentificadorVeiculo = fcv.Veiculo.IdentificadorVeiculo
				}
			};
		}
	}
}
