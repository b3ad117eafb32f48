/*
 * Keeps a local cache of vehicle trip records (FcvOP) in step with a bus server chosen by
 * configuration. The constructor sets up mappings, message publishers and a 30 s timer, then
 * subscribes to the bus connect and disconnect events and starts it. On connect, BridgeConectado
 * loads every record from the bus and fills in vehicle type, alarms, lines, operations, bus stops
 * and crew from the data service. It then swaps the cache contents, tells the presentation side to
 * reload and starts a fresh BridgeAtualizador that receives this instance. Each bus call is
 * bracketed by starting and stopping the timer, and most steps serialize on one shared lock.
 */
using AutoMapper;
using RalriLio.AreaSombra;
using CyraVan.Controller;
using Client.Web.Service;
using Contexto.Operacao.Entidades;
using Dominio.Comum.Especificacao;
using Dominio.Operacao.Contratos.Dados;
using Dominio.Operacao.Especificacao.Comparador;
using Dominio.Operacao.Eventos;
using Dominio.Operacao.ObjetoValor;
using Dominio.Operacao.ObjetoValor.Eventos;
using Dominio.Operacao.Tasks;
using InfraEstrutura;
using InfraEstrutura.ActiveMQ;
using InfraEstrutura.Geral;
using Dalnolia.Infra.RabbitMQ.interfaces;
using ServicoRalriLio.Controller;
using SinoticoTerminais;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Timers;

namespace RalriLio.Processo
{
    /// <summary>
    /// Owns the bus connection lifecycle and the enrichment of FcvOP records before they reach the
    /// cache.
    /// </summary>
    public class BridgeConector
    {
        /// <summary>
        /// Bus client chosen once in the constructor; its connect and disconnect events drive the
        /// rest of the class.
        /// </summary>
        private IRalriLio m_Bridge;
        /// <summary>
        /// Replaced on every connect and set to null on disconnect, so it is null before the first
        /// connect and after a disconnect.
        /// </summary>
        private BridgeAtualizador m_Atualizador;
        /// <summary>
        /// Shared lock for connect, disconnect and the enrichment helpers. C# lock is reentrant, so
        /// BridgeConectado can call helpers that lock it again on the same thread.
        /// </summary>
        private readonly SyncObject m_Sync;

        private readonly IOperacaoRalriLioCache m_Cache;
        private readonly ICacheRedis _cacheRedis;
        private readonly IOperacaoConsultaServicoDados _servicoTempoReal;
        /// <summary>
        /// Publisher for the notifications queue; carries RecarregarCache and BridgeDesconectado.
        /// </summary>
        private readonly IPublishRabbitMQ _prodNotificacoes;
        /// <summary>
        /// Publisher for the vehicle data queue; used only by the timeout handler to request a
        /// cache reload.
        /// </summary>
        private readonly IPublishRabbitMQ _prodVeiculos;

        private IConnectionRabbitMQ _connection;
        private ProcessEventsAreaSombra m_AreaSombra;
        private readonly EventBridge _eventosSinoticoTerminais = EventBridge.Instancia;
        private readonly ReciclarListaPontosOnibus taskCachePtoOnibus = null;

        /// <summary>
        /// One-shot watchdog for slow bus calls. Because AutoReset is false, each Start leads to at
        /// most one Elapsed.
        /// </summary>
        private System.Timers.Timer TimeoutServidorBus = null;

        public BridgeConector(IOperacaoRalriLioCache cache,
                              IOperacaoConsultaServicoDados servicoTempoReal,
                              ICacheRedis cacheRedis,
                              IConnectionRabbitMQ connection)
        {
            // Any exception is logged and not rethrown, so construction always returns even if
            // later fields stay unset.
            try
            {
                _connection = connection;
                // FcvAtualizacao to FcvOP leaves VeiculosAlarmes and CodigoTipoVeiculo to be
                // filled by CarregarAlarmes and CarregarVeiculo, not copied from the update.
                Mapper.CreateMap<FcvAtualizacao, FcvOP>().ForMember(x => x.VeiculosAlarmes, opt => opt.Ignore());
                Mapper.CreateMap<FcvAtualizacao, FcvOP>().ForMember(x => x.CodigoTipoVeiculo, opt => opt.Ignore());
                Mapper.CreateMap<Dominio.Operacao.ObjetoValor.Eventos.PosicaoAtualizacao, Dominio.Operacao.ObjetoValor.PosicaoOP>();
                Mapper.CreateMap<Contexto.Operacao.Entidades.LinhaEnlace, Dominio.Operacao.ObjetoValor.LinhaEnlaceOP>();

                m_Cache = cache;
                _cacheRedis = cacheRedis;

                _servicoTempoReal = servicoTempoReal;

                _prodNotificacoes = _connection.CreatePublish(TipoMQ.NotificacoesApresentacao.Descricao());

                _prodVeiculos = _connection.CreatePublish(TipoMQ.DadosVeiculo.Descricao());

                // Created from the same data service and cache that the enrichment steps use.
                taskCachePtoOnibus = ReciclarListaPontosOnibus.CreateInstance(_servicoTempoReal, m_Cache);

                m_Sync = new SyncObject();

                // ToUpper makes the comparison case-insensitive: "wcf" or "WCF" selects the
                // CyraVanController singleton, and any other value selects BridgeController.
                m_Bridge = ConfigurationManager.AppSettings["EndpointServidorBusTipo"].ToUpper() == "WCF" ? (IRalriLio)CyraVanController.Instancia : BridgeController.Instancia;

                // 30000 ms is the longest a bracketed bus call may take before the presentation is
                // told to reload its cache.
                this.TimeoutServidorBus = new Timer(30000);
                this.TimeoutServidorBus.AutoReset = false;
                this.TimeoutServidorBus.Enabled = true;
                this.TimeoutServidorBus.Elapsed += new ElapsedEventHandler(TimeoutAoConsultarBus);

                // The handlers are attached before Iniciar so that a connect raised during
                // start-up is not missed.
                m_Bridge.AoConectar += BridgeConectado;
                m_Bridge.AoDesconectar += BridgeDesconectado;

                Logger.Info("INICIAR BRIDGE");
                m_Bridge.Iniciar();
                Logger.Info("FIM INICIAR BRIDGE");
            }
            catch (Exception ex)
            {
                Logger.Info("DEU PAU NESSA BOSTA" + ex.Message);
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Runs on a timer thread when a bus call outlasts the interval. It does not cancel the
        /// call; it only sends RecarregarCacheNaApresentacao with an empty body on the vehicle
        /// queue.
        /// </summary>
        private void TimeoutAoConsultarBus(object source, ElapsedEventArgs e)
        {
            try
            {
                _prodVeiculos.SendMessage(string.Empty, TipoEventoVeiculo.RecarregarCacheNaApresentacao);
                Logger.Info("Servidor Bus DEMORANDO para responder - Estou mandando recarregar o cache na apresentação!", TipoInfoLogger.Alerta);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Full reload on each connect: it stops any running updater, loads all records, enriches
        /// them, replaces the cache, notifies listeners and starts a new updater.
        /// </summary>
        private void BridgeConectado()
        {
            lock (m_Sync)
            {
                try
                {
                    Logger.Info("BridgeConectado!");

                    // The old updater is stopped first so it cannot write to the cache while its
                    // contents are being replaced.
                    if (m_Atualizador != null)
                        m_Atualizador.Parar();
                    // Watchdog covers only the bus call; the enrichment calls below are not timed.
                    TimeoutServidorBus.Start();
                    Logger.Info("BridgeConectado! inicio carregar linhas");
                    var fcvs = m_Bridge.CarregarLinhas();
                    TimeoutServidorBus.Stop();
                    Logger.Info("BridgeConectado! fim carregar linhas");

                    // Enrichment steps mutate the same FcvOP objects in place.
                    // CarregarOperacoesPorFCV and CarregarLinhasPorFCV read TerminaisTR, and the
                    // bus stop step reads EnlaceAtual and ProximoEnlace as loaded from the bus.
                    CarregarVeiculo(fcvs);
                    Logger.Info("BridgeConectado! fim CarregarVeiculo");

                    CarregarAlarmes(fcvs);
                    Logger.Info("BridgeConectado! fim CarregarAlarmes");

                    fcvs.ForEach(x => CarregarLinhasPorFCV(x));
                    Logger.Info("BridgeConectado! fim CarregarLinhasPorFCV");

                    CarregarOperacoesPorFCV(fcvs);
                    Logger.Info("BridgeConectado! fim CarregarOperacoesPorFCV");

                    fcvs.ForEach(x => CarregarPontosOnibusProEnlaceAtual(x));
                    Logger.Info("BridgeConectado! fim CarregarPontosOnibusProEnlaceAtual");

                    CarregarMotoristaECobrador(fcvs);
                    Logger.Info("BridgeConectado! fim CarregarMotoristaECobrador");

                    // The cache is cleared and refilled only after enrichment, so the
                    // RecarregarCache notice sent next points readers at fully built records.
                    m_Cache.RemoverFCVs();
                    Logger.Info("Cache limpo");

                    m_Cache.ArmazenarFCVs(fcvs);
                    Logger.Info("FCVs atualizadas. Total:" + fcvs.Count.ToString());

                    _prodNotificacoes.SendMessage(string.Empty, TipoEventoOperacao.RecarregarCache);
                    Logger.Info("Enviado : TipoEventoOperacao.RecarregarFCVs");

                    // Consumption is switched on only after the cache holds the new records.
                    SemaforoTerminais.Instancia.ConsumirDados = true;

                    bool acumularEventos;
                    // A missing or unparsable setting leaves acumularEventos false, so no reload
                    // is sent to the terminal event bridge and the updater is built without
                    // accumulation.
                    Boolean.TryParse(ConfigurationManager.AppSettings["AcumularEventos"], out acumularEventos);

                    if (acumularEventos)
                    {
                        _eventosSinoticoTerminais.enviaRecarregarLinhasTabelas();
                    }



                    CarregarTerminaisExclusao();

                    // The updater gets this instance so it can call the internal bus methods
                    // below; it is started only after the cache and Redis hold the new data.
                    m_Atualizador = new BridgeAtualizador(this, m_Cache, _eventosSinoticoTerminais, acumularEventos, _servicoTempoReal, _cacheRedis, _connection);
                    m_Atualizador.Iniciar();

                    // Built on the new updater, so it is rebuilt on every connect.
                    m_AreaSombra = new ProcessEventsAreaSombra(this.m_Atualizador, _connection);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }
            }
        }

        /// <summary>
        /// Stores the service's list of terminal codes in Redis under the key from
        /// ChaveTerminaisExclusao, replacing what the key held.
        /// </summary>
        private void CarregarTerminaisExclusao()
        {
            var lista = _servicoTempoReal.CarregarTerminaisExclusao();
            _cacheRedis.Adicionar<List<int>>(GerarChaveCache.ChaveTerminaisExclusao(), lista);
        }
        private void CarregarAlarmes(List<FcvOP> fcvs)
        {
            lock (m_Sync)
            {
                try
                {
                    var alarmes = _servicoTempoReal.CarregarAlarmesPorFCVs(fcvs.Select(z => z.Codigo).ToList());
                    // When the service returns nothing, VeiculosAlarmes is left as it was, since
                    // the mapping ignores it.
                    if (alarmes != null && alarmes.Any())
                    {
                        fcvs.ForEach(x => x.VeiculosAlarmes = alarmes.Where(y => y.CodigoLinha.Value == x.Codigo).ToList());
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }
            }
        }

        /// <summary>
        /// Makes one service call for the distinct vehicle codes, then copies each vehicle's
        /// CodigoTipo into CodigoTipoVeiculo.
        /// </summary>
        private void CarregarVeiculo(List<FcvOP> fcvs)
        {
            lock (m_Sync)
            {
                try
                {
                    var veiculos_codigos = fcvs.Where(x => x.Veiculo != null).Select(x => x.Veiculo.CodigoVeiculo).Distinct().ToList();
                    if (veiculos_codigos != null && veiculos_codigos.Any())
                    {
                        var veiculos = _servicoTempoReal.CarregarVeiculos(veiculos_codigos);
                        fcvs.ForEach(fcv =>
                        {
                            if (fcv.Veiculo != null)
                            {
                                var veiculo = veiculos.FirstOrDefault(x => x.Codigo == fcv.Veiculo.CodigoVeiculo);
                                // Records whose vehicle is not returned keep their current
                                // CodigoTipoVeiculo.
                                if (veiculo != null)
                                    fcv.CodigoTipoVeiculo = veiculo.CodigoTipo;
                            }
                        });
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }
            }
        }

        /// <summary>
        /// Public lookup of bus stops by line link code; on a service error it returns an empty
        /// list rather than throwing.
        /// </summary>
        public IEnumerable<PontoOnibusTR> CarregarPontoOnibus(int codigoLinhaEnlacePto)
        {
            lock (m_Sync)
            {
                try
                {
                    return _servicoTempoReal.CarregarPontosOnibusPorLinha(codigoLinhaEnlacePto);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                    return new List<PontoOnibusTR>();
                }
            }
        }

         /// <summary>
         /// Builds LinhasDosTerminais from terminals whose line identifier and description are both
         /// non-blank, with duplicates removed as ComparadorLinhaDE decides. A record without
         /// terminals keeps its current list.
         /// </summary>
         private void CarregarLinhasPorFCV(FcvOP fcv)
        {
            lock (m_Sync)
            {
                try
                {
                    if (fcv.TerminaisTR != null && fcv.TerminaisTR.Count > 0)
                    {
                        fcv.LinhasDosTerminais = fcv.TerminaisTR.Where(t => !string.IsNullOrWhiteSpace(t.IdentificadorLinha) && !string.IsNullOrWhiteSpace(t.DescricaoLinha))
                                                                     .Select(t => new LinhaDE { Identificador = t.IdentificadorLinha, Descricao = t.DescricaoLinha })
                                                                     .Distinct(ComparadorLinhaDE.Instance).ToList();
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }
            }
        }

        /// <summary>
        /// Gathers operation codes from every record so the service is queried once, then gives
        /// each record its own codes and matching operations. Example: A has terminal codes 3 and 4
        /// plus its own 4, and B has its own 9; the query uses [3,4,9], A gets [3,4] and B gets
        /// [9].
        /// </summary>
        private void CarregarOperacoesPorFCV(List<FcvOP> fcvs)
        {
            lock (m_Sync)
            {
                try
                {
                    List<int> codigosOperacoes = new List<int>();
                    fcvs.ForEach(fcv => codigosOperacoes.AddRange(CarregaCodigosOperacoes(fcv)));
                    if (codigosOperacoes != null && codigosOperacoes.Count > 0)
                    {
                        // The second Distinct drops repeated Operacoes by their equality, which by
                        // default is reference equality unless the type overrides it.
                        List<Operacoes> operacoes = _servicoTempoReal.CarregarOperacoesPorCodigo(codigosOperacoes.Distinct().ToList()).Distinct().ToList();

                        fcvs.ForEach(fcv =>
                        {
                            List<int> cdOperacoes = CarregaCodigosOperacoes(fcv);
                            fcv.ListaCodigosOperacao = cdOperacoes;
                            fcv.ListaOperacoes = operacoes.Where(x => cdOperacoes.Contains(x.Codigo)).ToList();
                        });
                    }
                    else
                    {
                        // With no codes in any record, every record gets empty lists instead of
                        // null.
                        fcvs.ForEach(fcv =>
                        {
                            fcv.ListaCodigosOperacao = new List<int>();
                            fcv.ListaOperacoes = new List<Operacoes>();
                        });
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }
            }
        }

        /// <summary>
        /// Returns the distinct terminal operation codes in order, then the record's own
        /// CodigoOperacao if not already present. It is called twice per record, once to gather
        /// codes and once to assign them.
        /// </summary>
        private List<int> CarregaCodigosOperacoes(FcvOP fcv)
        {
            var codigosOperacoes = new List<int>();
            if (fcv.TerminaisTR != null && fcv.TerminaisTR.Count > 0)
            {
                codigosOperacoes.AddRange(fcv.TerminaisTR.Where(t => t.CodigoOperacao.HasValue).Select(t => t.CodigoOperacao.Value).Distinct().ToList());
            }

            if (fcv.CodigoOperacao.HasValue && !codigosOperacoes.Contains(fcv.CodigoOperacao.Value))
                codigosOperacoes.Add(fcv.CodigoOperacao.Value);

            return codigosOperacoes;
        }

        /// <summary>
        /// Stops and drops the updater so no updates run while disconnected, then sends
        /// BridgeDesconectado with an empty body on the notifications queue.
        /// </summary>
        private void BridgeDesconectado()
        {
            lock (m_Sync)
            {
                try
                {
                    if (m_Atualizador != null)
                        m_Atualizador.Parar();

                    m_Atualizador = null;
                    _prodNotificacoes.SendMessage(string.Empty, TipoEventoOperacao.BridgeDesconectado);

                    Logger.Info("BridgeDesconectado!");
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }
            }
        }

        /// <summary>
        /// The internal bus calls below bracket each request with the watchdog, so a call slower
        /// than 30 s triggers TimeoutAoConsultarBus.
        /// </summary>
        internal ContainerEventos CarregarEventos()
        {
            TimeoutServidorBus.Start();


            var retorno = m_Bridge.CarregarEventos();
            TimeoutServidorBus.Stop();
            return retorno;
        }

        internal List<NovaOperacaoVeiculo> RecarregarNovasOperacoesVeiculos()
        {
            TimeoutServidorBus.Start();
            var novaOperacao = m_Bridge.RecarregarNovasOperacoesVeiculos();
            TimeoutServidorBus.Stop();
            return novaOperacao;
        }

        internal List<ChaveFcvOP> CarregarChavesBus()
        {
            TimeoutServidorBus.Start();
            var lista = m_Bridge.CarregarChaves();
            TimeoutServidorBus.Stop();
            return lista;
        }

        /// <summary>
        /// Runs the same enrichment as BridgeConectado on records fetched by key but leaves the
        /// cache alone; the caller decides what to store. Each helper takes the lock itself, since
        /// this method does not.
        /// </summary>
        internal List<FcvOP> CarregarFCVs(List<ChaveFcvOP> chaves)
        {
            TimeoutServidorBus.Start();
            var fcvs = m_Bridge.CarregarFCVs(chaves);
            TimeoutServidorBus.Stop();
            CarregarVeiculo(fcvs);
            CarregarAlarmes(fcvs);

            fcvs.ForEach(x => CarregarLinhasPorFCV(x));

            CarregarOperacoesPorFCV(fcvs);

            fcvs.ForEach(x => CarregarPontosOnibusProEnlaceAtual(x));

            CarregarMotoristaECobrador(fcvs);

            return fcvs;
        }

        /// <summary>
        /// Runs without the lock or a try block. It makes one service call each for drivers and
        /// conductors keyed by record code, and fills only lists that are null or empty, so lists
        /// already loaded from the bus are kept.
        /// </summary>
        private void CarregarMotoristaECobrador(List<FcvOP> fcvs)
        {
            var motoristas = this._servicoTempoReal.CarregarMotoristasFcvs(fcvs.Select(x => x.Codigo).ToList());
            var cobradores = this._servicoTempoReal.CarregarCobradoresFcvs(fcvs.Select(x => x.Codigo).ToList());

            fcvs.ForEach(x =>
            {
                if (x.LinhasMotoristas == null || x.LinhasMotoristas.Count == 0)
                {
                    var motoEnt = motoristas.Where(z => z.CodigoLinhasTabela == x.Codigo);
                    if (motoEnt != null)
                    {
                        x.LinhasMotoristas = motoEnt.ToList();
                    }
                }

                if (x.LinhasCobradores == null || x.LinhasCobradores.Count == 0)
                {
                    var cobraEnt = cobradores.Where(z => z.CodigoLinhasTabela == x.Codigo);
                    if (cobraEnt != null)
                    {
                        x.LinhasCobradores = cobraEnt.ToList();
                    }
                }
            });
        }

		/// <summary>
		/// Rebuilds the current link's bus stop list only when the record has a current link with a
		/// line code and CodigoProximoTerminal is positive; otherwise the list is untouched.
		/// </summary>
		public void CarregarPontosOnibusProEnlaceAtual(FcvOP x)
        {
            try
            {
                if (x != null && x.EnlaceAtual != null)
                {
                    if (x.EnlaceAtual.CodigoLinha.HasValue && x.CodigoProximoTerminal > 0)
                    {
                        // The route's stops come from the cache for the line between the current
                        // and next link groups.
                        var ptos = CarregarPontoOnibusPorTerminais(x.EnlaceAtual.CodigoLinha.Value, x.EnlaceAtual.CodigoGrupoEntidade, x.ProximoEnlace.CodigoGrupoEntidade);

                        if (x.EnlaceAtual.PontosOnibus != null && x.EnlaceAtual.PontosOnibus.Count > 0)
                        {
                            // Left join of route stops with the stops already held. Each route
                            // stop is kept and takes its stop and passage times from a held stop
                            // whose CodigoLinhaEnlacePtoOnibus matches, or DateTime.MinValue if
                            // none does. Held stops not on the route are dropped. Example: route
                            // 10 and 11 with held 11 gives 10 at MinValue and 11 with its times. A
                            // null distance becomes 0 here.
                            x.EnlaceAtual.PontosOnibus = ptos.GroupJoin(x.EnlaceAtual.PontosOnibus,
                                                                l => l.Codigo,
                                                                p => p.CodigoLinhaEnlacePtoOnibus,
                                                                (l, prodGroup) => new { l, prodGroup })
                                                                .SelectMany(e => e.prodGroup.DefaultIfEmpty(), (e, item) => new PontoOnibusTR()
                                                                {
                                                                    Codigo = e.l.Codigo,
                                                                    CodigoLinhaTabela = x.Codigo,
                                                                    CodigoLinhaTerminal = x.EnlaceAtual.Codigo,
                                                                    DistanciaPercentual = e.l.DistanciaPercentual.GetValueOrDefault(),
                                                                    CodigoLinhaEnlacePtoOnibus = e.l.Codigo,
                                                                    Descricao = e.l.Descricao,
                                                                    DataHoraRealizadaParada = item == null ? DateTime.MinValue : item.DataHoraRealizadaParada,
                                                                    DataHoraRealizadaPassagem = item == null ? DateTime.MinValue : item.DataHoraRealizadaPassagem
                                                                }).ToList();
                        }
                        else
                        {
                            // Without held stops, a fresh list is built with no times, and a
                            // missing distance defaults to 100.
                            x.EnlaceAtual.PontosOnibus = ptos.Select(pto => new PontoOnibusTR()
                                                                {
                                                                    Codigo = pto.Codigo,
                                                                    CodigoLinhaTabela = x.Codigo,
                                                                    CodigoLinhaTerminal = x.EnlaceAtual.Codigo,
                                                                    DistanciaPercentual = pto.DistanciaPercentual.HasValue? pto.DistanciaPercentual.GetValueOrDefault():100,
                                                                    CodigoLinhaEnlacePtoOnibus = pto.Codigo,
                                                                    Descricao = pto.Descricao
                                                                }).ToList();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Cache lookup of route stops between two link groups; it returns an empty list on error,
        /// so the join above still runs.
        /// </summary>
        private List<LinhaEnlacePontoOnibusOP> CarregarPontoOnibusPorTerminais(int codigolinha, int grupoini, int grupofim)
        {
            lock (m_Sync)
            {
                try
                {
                    return m_Cache.CarregarPorEnlace(codigolinha, grupoini, grupofim);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                    return new List<LinhaEnlacePontoOnibusOP>();
                }
            }
        }



        /// <summary>
        /// Replaces the watchdog. This method attaches no Elapsed handler to the new timer, so
        /// TimeoutAoConsultarBus fires only if the caller has hooked it up.
        /// </summary>
        public void SetTimer(Timer TimeoutServidorBus)
        {
            this.TimeoutServidorBus = TimeoutServidorBus;
        }
    }
}
