/*
 * Drives one display panel: it listens on the panel's message queue, builds arrival and departure
 * forecasts for the panel's lines from Redis, filters and orders them, and pushes them to the
 * connected client through usuarioSignal. The constructor loads the visualization settings and
 * terminal identifier, then queues AtivarPainel and then CarregarInformacoes on
 * QueueTasks.Instance(1). AtivarPainel sets QtdPrevisoesChegada and ConfigSaidaPrevista, and
 * CarregarInformacoes sets _configuracoes and _previsoes; later calls depend on these. Queue
 * messages go through Processar onto the same task queue, and every forecast list passes through
 * AtualizarLinha before it is sent.
 */
using AutoMapper;
using Contexto.Terminais.Eventos;
using Dominio.Terminais.Contratos.Aplicacao;
using Dominio.Terminais.Enumeradores;
using Dominio.Terminais.Helpers;
using Dominio.Terminais.ObjetoValor;
using Dominio.Terminais.ObjetoValor.NewTerminal;
using Dominio.Terminais.ObjetoValor.PainelFinal;
using InfraEstrutura;
using InfraEstrutura.ActiveMQ;
using InfraEstrutura.Geral;
using InfraEstrutura.Redis;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;

namespace Dominio.Terminais.Eventos
{
    public class ConsumidorPaineis : IDisposable
    {

        public int CodigoPainel { get; set; }
        public string tipo { get; set; }
        public string ConnectionId { get; set; }
        public InfraEstrutura.ActiveMQ.ConsumidorMQHandler Consumidor { get; set; }
        public InfraEstrutura.ActiveMQ.Produtor Produtor = null;
        /// <summary>
        /// Replaced with a fresh instance whenever the Redis database is switched:
        /// CarregarConfiguracoes selects database 1 and CarregarInformacoes later moves to database
        /// 0.
        /// </summary>
        private CacheRedis _cacheRedis = new CacheRedis();

        /// <summary>
        /// Assigned once in the constructor from the ExibeApenasTerminais app setting; a missing or
        /// unparsable value makes TryParse leave it false.
        /// </summary>
        private readonly bool _exibeApenasTerminais = false;
        #region Atributos Terminais
        private string ConfigSaidaPrevista { get; set; }
        /// <summary>
        /// Stays null until AtivarPainel counts the forecast columns, and ProcessarPacoteEvento
        /// sends nothing while it is null.
        /// </summary>
        private int? QtdPrevisoesChegada;
        /// <summary>
        /// Current local time minus the hour and minute of ConfigSaidaPrevista; for example "01:30"
        /// at 10:00 gives 08:30. Before AtivarPainel sets the string it is null, Convert.ToDateTime
        /// returns DateTime.MinValue, and the result is simply now.
        /// </summary>
        public DateTime SaidaPrevista 
        { 
            get { 
                    DateTime timeSaidaPrevista = Convert.ToDateTime(ConfigSaidaPrevista);
                    DateTime dt = DateTime.Now;
                    dt = dt.AddHours(-timeSaidaPrevista.Hour);
                    return dt.AddMinutes(-timeSaidaPrevista.Minute);
            }
        }
        public string terminalPainel { get; set; }
        public ConfiguracaoVisualizacao _confVisualizacao;
        public TerminaisSignal usuarioSignal;
        public PanelTerminalModel _configuracoes;
        public string TipoTemplatePainel { get; set; }
        public List<PainelTerminal> _previsoes;
        private readonly ITerminaisConsultaServico _servico;
        private readonly ITerminaisComandoServico _comandoServico;
        private readonly IClienteGenerico _client;
        #endregion
        #region Construtores Terminais
        /// <summary>
        /// codigoPainel must parse as an integer, or Convert.ToInt32 throws before any queue
        /// consumer is created.
        /// </summary>
        public ConsumidorPaineis(string codigoPainel, string tipo, string connectionid, TerminaisSignal usuarioSignal, ITerminaisConsultaServico servico, ITerminaisComandoServico comandoServico, IClienteGenerico client)
        {
            CodigoPainel = Convert.ToInt32(codigoPainel);
            ConnectionId = connectionid;
            this.usuarioSignal = usuarioSignal;
            _servico = servico;
            _comandoServico = comandoServico;
            this.tipo = tipo;
            _client = client;

            // Every message on this panel's queue is routed to Processar.
            Consumidor = new ConsumidorMQHandler(Processar, FilaMQ.FilaAppPorPainel(codigoPainel.ToString()));
            _confVisualizacao = _servico.CarregarConfiguracaoVisualizacaoPorCodigoPainel(CodigoPainel);
            // Double quotes are stripped from the identifier because it is used to build Redis
            // keys in CarregarConfiguracoes and CarregarInformacoes.
            terminalPainel = _servico.CarregarIdentificadorPainelPorCodigoPainel(CodigoPainel).Replace("\"", string.Empty);
            bool.TryParse(ConfigurationManager.AppSettings["ExibeApenasTerminais"], out _exibeApenasTerminais);
            // Activation is queued before loading so that QtdPrevisoesChegada and the
            // configuration events are set up alongside the first forecasts.
            QueueTasks.Instance(1).Add(() => AtivarPainel(CodigoPainel));
            QueueTasks.Instance(1).Add(() => CarregarInformacoes(CodigoPainel));
        }
        #endregion
        #region Atendimento a solicitao de eventos
        public void EnviarMensagemSaiuTerminal(EventoTerminal fcv)
        {
            // Uses _configuracoes, so it only works after CarregarInformacoes has run; the client
            // is told a vehicle left the terminal only for templates other than URBANO.
            if (_configuracoes.DescricaoTemplate != TipoTemplate.URBANO.Descricao())
                usuarioSignal.EnviarMensagem(new PacoteEvento<EventoTerminal>(TipoEvento.SaiuTerminal, fcv));
        }
        #endregion
        #region Processamento do terminais
        /// <summary>
        /// Resends only panels with at least one forecast flagged Atualizar, clearing the flags
        /// first so the same change is not sent again on the next call.
        /// </summary>
        public void ReenviarPrevisoesRealTime()
        {
            if (_previsoes != null)
            {
                var paineisTempoReal = _previsoes.Where(x => x.PrevisoesChegada.Any(y => y.Atualizar)).ToList();
                paineisTempoReal.ForEach(x =>
                {
                    x.PrevisoesChegada.ForEach(z => z.Atualizar = false);
                    AtualizarLinha(x);

                });
            }

        }
        /// <summary>
        /// Filters, orders and sends one line's forecasts; it changes
        /// painelTerminal.PrevisoesChegada in place, so the cached _previsoes entry keeps the
        /// filtered list. It needs _configuracoes and _confVisualizacao to be loaded.
        /// </summary>
        public void AtualizarLinha(PainelTerminal painelTerminal)
        {
            painelTerminal.ShowDate = _confVisualizacao.ExibeDataPrevisao;
            painelTerminal.DescricaoLinha = _servico.CarregarDescricaoLinha(_confVisualizacao.CodigoEmpresa, painelTerminal.IdentificadorLinha)?.Descricao;
            painelTerminal.PrevisoesChegada?.ForEach(x => x.ShowDate = _confVisualizacao.ExibeDataPrevisao);

            #region Opcao Exibir Chegada Previsao
            // When departures are shown instead of arrivals, a vehicle already inside the terminal
            // counts only for its next line (a missing next line defaults to this line), and no
            // forecast may be earlier than its planned departure.
            if (!_confVisualizacao.ExibirChegadaPrevisao)
            {
                var removerPrevisao = new List<HistoricoLinhaTerminalFcvs>();
                painelTerminal.PrevisoesChegada.ForEach(x => {
                    if (x.ProximaLinha == null) x.ProximaLinha = painelTerminal.IdentificadorLinha;
                    if (x.DentroTerminal && painelTerminal.IdentificadorLinha != x.ProximaLinha)
                        removerPrevisao.Add(x);
                    if (x.Previsao < x.SaidaPlanejada) x.Previsao = x.SaidaPlanejada;
                });
                // Removals are collected first and applied afterwards because the list cannot be
                // changed while ForEach walks it.
                removerPrevisao.ForEach(x => painelTerminal.PrevisoesChegada.Remove(x));
            }
            #endregion
            painelTerminal.TipoTemplate = _configuracoes.DescricaoTemplate.ToUpper();

            #region Opcao Tempo Previsao
            // Real-time non-URBANO panels keep a forecast up to 300 minutes past its time; all
            // others drop it after 5 minutes.
            if (painelTerminal.TipoTemplate != TipoTemplate.URBANO.Descricao())
            {
                if (_confVisualizacao.TempoReal)
                {
                    RemoverPrevisaoPorTempo(painelTerminal, 300);
                }
                else
                    RemoverPrevisaoPorTempo(painelTerminal, 5);
            }
            else
                RemoverPrevisaoPorTempo(painelTerminal, 5);
            #endregion

            #region Opcao Enlaces
            // ConsiderarEnlaces 1 hides the last two links of a trip, 2 hides only the last one,
            // and any other value keeps all of them.
            if (_confVisualizacao.ConsiderarEnlaces == 1)
            {
                painelTerminal.PrevisoesChegada = painelTerminal.PrevisoesChegada.Where(z => !z.PenultimoEnlace && !z.UltimoEnlace).ToList();
            }
            else if (_confVisualizacao.ConsiderarEnlaces == 2)
                painelTerminal.PrevisoesChegada = painelTerminal.PrevisoesChegada.Where(z => !z.UltimoEnlace).ToList();
            #endregion

            // Sorting on !DentroTerminal puts vehicles already inside the terminal first (false
            // sorts before true), then by forecast time.
            painelTerminal.PrevisoesChegada = painelTerminal.PrevisoesChegada.OrderBy(z => !z.DentroTerminal).ThenBy(z => z.Previsao).ToList();

            // Drops forecasts more than LimiteMaxChegadaPrevisaoHora hours ahead; with a limit of
            // 2 at 10:00, a forecast at 12:30 is removed.
            painelTerminal.PrevisoesChegada = painelTerminal.PrevisoesChegada.Where(z => z.Previsao <= DateTime.Now.AddHours(_confVisualizacao.LimiteMaxChegadaPrevisaoHora)).ToList();
            var removerPrevisaoAtrasado = new List<HistoricoLinhaTerminalFcvs>();
            // For each real-time forecast, later links of the same vehicle with an earlier
            // forecast are removed. For example, if vehicle 7 on link 3 is forecast for 10:20, its
            // link 4 forecast for 10:10 goes.
            painelTerminal.PrevisoesChegada.Where(x => x.RealTime)?.ToList().ForEach(x =>
            {
                var outrosEnlaces = painelTerminal.PrevisoesChegada.Where(z => z.CodigoFcv == x.CodigoFcv && z.CodigoEnlace > x.CodigoEnlace && x.Previsao > z.Previsao).ToList();
                removerPrevisaoAtrasado.AddRange(outrosEnlaces);
            });
            removerPrevisaoAtrasado.ForEach(x => painelTerminal.PrevisoesChegada.Remove(x));

            PainelTerminal verificaTerminal = null;
            // URBANO sends the whole line as one message, taking origin and destination from the
            // first forecast after sorting. Other templates send one message per forecast, and one
            // message with an empty list when nothing is left.
            if (painelTerminal.TipoTemplate == TipoTemplate.URBANO.Descricao())
            {
                painelTerminal.DescricaoLinha = painelTerminal.DescricaoLinha?.RemoverAcentos();
                painelTerminal.Origem = painelTerminal.PrevisoesChegada.FirstOrDefault()?.Origem;
                painelTerminal.Destino = painelTerminal.PrevisoesChegada.FirstOrDefault()?.Destino;
                verificaTerminal = VerificaTerminal(painelTerminal);
                usuarioSignal.EnviarMensagem(new PacoteEvento<PainelTerminal>(TipoEvento.Linha, verificaTerminal));
            }
            else
            {
                if (painelTerminal.PrevisoesChegada.Any())
                {
                    painelTerminal.PrevisoesChegada.ForEach(p =>
                    {
                        // Each message gets its own clone holding a single forecast, with the
                        // vehicle, platform and route fields copied to the top level so the client
                        // can show it as one row.
                        var copiaPainelSemDependencia = (PainelTerminal)painelTerminal.Clone();
                        copiaPainelSemDependencia.PrevisoesChegada = new List<HistoricoLinhaTerminalFcvs> { p };

                        copiaPainelSemDependencia.CodigoEnlace = p.CodigoEnlace;
                        copiaPainelSemDependencia.CodigoFcv = p.CodigoFcv;
                        copiaPainelSemDependencia.TipoVeiculo = p.TipoVeiculo;
                        copiaPainelSemDependencia.IdentificadorVeiculo = p.IdentificadorVeiculo;
                        copiaPainelSemDependencia.Plataforma = p.Plataforma;
                        copiaPainelSemDependencia.Origem = p.Origem;
                        copiaPainelSemDependencia.Destino = p.Destino;
                        copiaPainelSemDependencia.CodigoPainel = this.CodigoPainel;
                        verificaTerminal = VerificaTerminal(copiaPainelSemDependencia);
                        usuarioSignal.EnviarMensagem(new PacoteEvento<PainelTerminal>(TipoEvento.Linha, verificaTerminal));
                    });
                }
                else
                {
                    verificaTerminal = VerificaTerminal(painelTerminal);
                    usuarioSignal.EnviarMensagem(new PacoteEvento<PainelTerminal>(TipoEvento.Linha, verificaTerminal));
                }
            }
        }
        /// <summary>
        /// Always returns a clone, so blanking the next-terminal fields never touches the cached
        /// line.
        /// </summary>
        private PainelTerminal VerificaTerminal (PainelTerminal painelTerminal)
        {
            var copiaPainelSemDependencia = (PainelTerminal)painelTerminal.Clone();
            // Applies only when ExibeApenasTerminais is on and the template is neither URBANO nor
            // RODOVIARIOCOMPLETO; the next terminal is cleared when it has no identifier or the
            // service does not confirm it as a terminal.
            if (_exibeApenasTerminais && painelTerminal.TipoTemplate != TipoTemplate.URBANO.Descricao() && painelTerminal.TipoTemplate != TipoTemplate.RODOVIARIOCOMPLETO.Descricao())
            {
                var encontrouProximoTerminal = painelTerminal.IdentificadorProximoTerminal != null && _servico.CarregarETerminal(painelTerminal.IdentificadorProximoTerminal);
                if (!encontrouProximoTerminal)
                {
                    copiaPainelSemDependencia.IdentificadorProximoTerminal = string.Empty;
                    copiaPainelSemDependencia.DescricaoProximoTerminal = string.Empty;
                }
            }
            return copiaPainelSemDependencia;
        }
        /// <summary>
        /// Uses the later of planned departure and forecast plus the grace minutes as the cutoff.
        /// For example, planned 10:00, forecast 10:02 and 5 minutes give 10:07, so the entry is
        /// removed from 10:07 on.
        /// </summary>
        private static void RemoverPrevisaoPorTempo(PainelTerminal painelTerminal, int minutos)
        {
            var remover = new List<HistoricoLinhaTerminalFcvs>();
            painelTerminal.PrevisoesChegada.ForEach(p =>
            {
                var data = p.SaidaPlanejada > p.Previsao ? p.SaidaPlanejada : p.Previsao;
                data = data.AddMinutes(minutos);
                if (data < DateTime.Now)
                    remover.Add(p);
            });

            remover.ForEach(x => painelTerminal.PrevisoesChegada.Remove(x));
        }
        #endregion
        #region Gerenciamento do Painel
        /// <summary>
        /// Any exception is logged and the rest is skipped; if it happens before
        /// QtdPrevisoesChegada is set, queued events for this panel are never sent.
        /// </summary>
        public void AtivarPainel(int codigoPainel)
        {
            try
            {
                EnviarEventoHora();

                // Only panels of tipo "Instalado" are registered with the command service;
                // DesativarPainel applies the same check.
                if (tipo == "Instalado")
                    _comandoServico.AtivarPainel(codigoPainel, this);

                ConfiguracaoColunas _confColunas = _servico.CarregarConfiguracaoColunasPorCodigoPainel(codigoPainel);
                ConfiguracaoRodaPe _confRodaPe = _servico.CarregarConfiguracaoRodaPePorCodigoPainel(codigoPainel);

                // Counts the forecast columns in use, from 0 to 3. Even 0 is a value, which is
                // enough to allow ProcessarPacoteEvento to send.
                QtdPrevisoesChegada = GetQtdPrevisao(_confColunas);
                ConfigSaidaPrevista = _confRodaPe.TempoSaidasIntervaloSaidasPrevistas;

                // Each name is sent as a separate SalvarConfiguracao event to the client.
                EnviarEventoSalvarConfiguracao("Empresa");
                EnviarEventoSalvarConfiguracao("Colunas");
                EnviarEventoSalvarConfiguracao("RodaPe");
                EnviarEventoSalvarConfiguracao("Visualizacao");
                EnviarEventoSalvarConfiguracao("Plataforma");
                EnviarEventoSalvarConfiguracao("Layout");
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
        }
        /// <summary>
        /// Rebuilds _previsoes from Redis, applies live positions to the forecasts and sends every
        /// line through AtualizarLinha. Any failure is logged and leaves whatever state was set so
        /// far.
        /// </summary>
        public void CarregarInformacoes(int codigoPainel)
        {
            try
            {
                _configuracoes = CarregarConfiguracoes(codigoPainel);
                TipoTemplatePainel = _configuracoes.DescricaoTemplate.ToUpper();
                _previsoes = new List<PainelTerminal>();

                // Keys are built per configured line with the flag true, then again with false.
                // Both result sets are merged and null entries dropped.
                var keys = _configuracoes.Linhas.Select(l => KeysRedis.KeyPlanningHistoryProcessedTerminalLine(terminalPainel, l, true)).ToList();
                _previsoes = _cacheRedis.CarregarPorRegex<PainelTerminal>(keys)?.ToList();
                keys = _configuracoes.Linhas.Select(l => KeysRedis.KeyPlanningHistoryProcessedTerminalLine(terminalPainel, l, false)).ToList();

                var _realTime = _cacheRedis.CarregarPorRegex<PainelTerminal>(keys)?.ToList();
                _previsoes = _previsoes ?? new List<PainelTerminal>();
                if (_realTime != null) _previsoes.AddRange(_realTime);

                _previsoes = _previsoes?.Where(x => x != null).ToList();
                var chavesEnlaceAtualFcvs = _previsoes?.SelectMany(x => x.PrevisoesChegada.Select(y => KeysRedis.KeyFcvEnlaceAtual(y.CodigoFcv.ToString()))).ToList();
                var chavesPosicaoTerminal = _previsoes?.SelectMany(x => x.PrevisoesChegada.Select(y => KeysRedis.KeyPosicaoTerminal(y.CodigoFcv.ToString()))).ToList();
                // These lookups use the database-1 connection left by CarregarConfiguracoes, and
                // the positions below are read from database 0. The enlace list is null only when
                // there are no forecasts at all, in which case the per-forecast loop below never
                // runs.
                var enlaceAtualFcvs = chavesEnlaceAtualFcvs.Any() ? _cacheRedis.Carregar<ConnectionCacheModel>(chavesEnlaceAtualFcvs).Where(x => x != null).ToList() : null;
                _cacheRedis.Dispose();
                _cacheRedis = new CacheRedis();
                _cacheRedis.SetDbRedis(0);
                var todasPosicoes = chavesPosicaoTerminal.Any() ? _cacheRedis.Carregar<PosicaoAtualizacao>(chavesPosicaoTerminal).Where(x => x != null).ToList(): null;

                _previsoes?.ForEach(p =>
                {
                    p.ShowDate = _confVisualizacao.ExibeDataPrevisao;
                    p.PrevisoesChegada?.ForEach(c =>
                    {
                        c.ShowDate = _confVisualizacao.ExibeDataPrevisao;

                        var connectionFcv = enlaceAtualFcvs.FirstOrDefault(e => e.CodigoFcv == c.CodigoFcv);
                        var posicao = todasPosicoes.FirstOrDefault(e => e.CodigoFCV == c.CodigoFcv);
                        // Live data applies only when the vehicle has a position and its current
                        // link is this forecast's link. Otherwise the planned arrival or departure
                        // is used, depending on ExibirChegadaPrevisao.
                        if (posicao != null && connectionFcv != null && connectionFcv.EnlaceAtual == c.CodigoEnlace)
                        {
                            if (!connectionFcv.PainelInfoDentroTerminal && _confVisualizacao.ExibirTempoReal)
                            {
                                if (_confVisualizacao.ExibirChegadaPrevisao)
                                {
                                    // A missing or DateTime.MinValue position forecast falls back
                                    // to the planned time.
                                    c.Previsao = (posicao.PrevisaoChegada.HasValue && !posicao.PrevisaoChegada.Value.Equals(DateTime.MinValue)) ? posicao.PrevisaoChegada.Value : c.ChegadaPlanejada;
                                }
                                else
                                {
                                    c.Previsao = (posicao.PrevisaoChegada.HasValue && !posicao.PrevisaoChegada.Value.Equals(DateTime.MinValue)) ? posicao.PrevisaoChegada.Value : c.SaidaPlanejada;
                                }
                            }
                            else
                                c.Previsao = _confVisualizacao.ExibirChegadaPrevisao ? c.ChegadaPlanejada : c.SaidaPlanejada;
                        }
                        else
                            c.Previsao = _confVisualizacao.ExibirChegadaPrevisao ? c.ChegadaPlanejada : c.SaidaPlanejada;
                    });
                });

                // Vehicles flagged as inside the terminal mark their forecast for the current link
                // as DentroTerminal, which AtualizarLinha uses to sort them first and, when
                // departures are shown, to filter them.
                var fcvsdentro = enlaceAtualFcvs?.Where(x => x.PainelInfoDentroTerminal).ToList();
                fcvsdentro?.ForEach(x =>
                {
                    var fcvs = _previsoes?.SelectMany(z => z.PrevisoesChegada
                               ?.Where(y => y.CodigoFcv == x.CodigoFcv && y.CodigoEnlace == x.EnlaceAtual)
                               .Select(y => y)).ToList();
                    fcvs?.ForEach(p => p.DentroTerminal = true);
                });

                _previsoes?.ForEach(l => AtualizarLinha(l));
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        /// <summary>
        /// Opens a new database-1 connection that stays in _cacheRedis for the caller. It returns
        /// the cached panel model on a hit; on a miss it rebuilds the cache for every active panel
        /// and reads the key again.
        /// </summary>
        public PanelTerminalModel CarregarConfiguracoes(int codigoPainel)
        {
            #region CarregarPorPainel
            _cacheRedis.Dispose();
            _cacheRedis = new CacheRedis();
            _cacheRedis.SetDbRedis(1);
            var key = KeysRedis.KeyPainelTerminalRegex(terminalPainel, codigoPainel);
            var resultado = _cacheRedis.Carregar<PanelTerminalModel>(key);
            if (resultado != null) return resultado;
            #endregion
            else
            {
                #region CarregarTodosPaineis
                Dictionary<string, string> parametrosEndPointTodosPaineisAtivos = new Dictionary<string, string>();
                var paineisAtivos = _client.GetListaObjeto<PainelAtivo>("Terminais/Service/CarregarPaineisAtivos", parametrosEndPointTodosPaineisAtivos);
                // Rows are grouped by panel: template, link count and terminals come from the
                // first row, and lines are the distinct set. Each model is stored under its own
                // terminal's key, so other panels also find their entry afterwards.
                paineisAtivos.GroupBy(x => x.CodigoPainel).Select(x => new PanelTerminalModel
                {
                    CodigoPainel = x.Key,
                    CodigoTemplate = x.FirstOrDefault().CodigoTemplate,
                    DescricaoTemplate = x.FirstOrDefault().DescricaoTemplate,
                    QtdEnlaces = x.FirstOrDefault().QtdEnlaces,
                    Terminal = x.FirstOrDefault().CodigoTerminal,
                    TerminalOrigem = x.FirstOrDefault().CodigoTerminalOrigem,
                    Linhas = x.Select(y => y.Linha).Distinct().ToList()
                }).ToList().ForEach(x => _cacheRedis.Adicionar<PanelTerminalModel>(KeysRedis.KeyPainelTerminalRegex(x.Terminal, Convert.ToInt32(x.CodigoPainel)), x));
                #endregion
                return _cacheRedis.Carregar<PanelTerminalModel>(key);
            }
        }
        public void DesativarPainel()
        {
            if (tipo == "Instalado")
                _comandoServico.DesativarPainel(CodigoPainel);
        }
        /// <summary>
        /// Reloads the visualization settings and sends the sentinel line with CodigoFcv -1, the
        /// same path as a "ReloadTerminal" queue message.
        /// </summary>
        public void ReloadPanel()
        {
            _confVisualizacao = _servico.CarregarConfiguracaoVisualizacaoPorCodigoPainel(CodigoPainel);
            ProcessarPacoteEvento(new PainelTerminal { CodigoFcv = -1 }, null);
        }
        #endregion
        #region MessageQueue
        /// <summary>
        /// The raw text "ReloadTerminal" becomes the CodigoFcv -1 sentinel; any other message is
        /// deserialized as a PainelTerminal. Both are handled later on the shared task queue, and
        /// the message is returned at once.
        /// </summary>
        private object Processar(MensagemMQ message)
        {
            if (message.GetConteudoCru() == "ReloadTerminal")
                QueueTasks.Instance(1).Add(() => ProcessarPacoteEvento(new PainelTerminal { CodigoFcv = -1 }, message.GetConteudoCru()));
            else
                QueueTasks.Instance(1).Add(() => ProcessarPacoteEvento(message.GetConteudoEvento<PainelTerminal>(), message.GetConteudoCru()));
            return message;
        }
        /// <summary>
        /// Stamps the panel code on the line and each forecast and fills a null SaidaPrevista
        /// before sending; errors, including a missing forecast list, are only logged.
        /// </summary>
        private void ProcessarPacoteEvento(PainelTerminal painel, string conteudo)
        {
            try
            {
                if (QtdPrevisoesChegada.HasValue)
                {
                    painel.CodigoPainel = CodigoPainel;
                    painel.PrevisoesChegada.ForEach(x => x.CodigoPainel = CodigoPainel);
                    if (painel.SaidaPrevista == null) painel.SaidaPrevista = new SaidaPrevista();
                    usuarioSignal.EnviarMensagem(new PacoteEvento<PainelTerminal>(TipoEvento.Linha, painel));
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        #endregion
        #region GetQtdPrevisao
        /// <summary>
        /// One per enabled forecast column; for example columns one and three enabled give 2.
        /// </summary>
        private int GetQtdPrevisao(ConfiguracaoColunas conf)
        {
            int result = 0;
            if (conf.ExibeChegadaPrevistaUm) result++;
            if (conf.ExibeChegadaPrevistaDois) result++;
            if (conf.ExibeChegadaPrevistaTres) result++;
            return result;
        }
        #endregion
        #region Dispose
        public void Dispose()
        {
            Consumidor.Dispose();
        }
        #endregion
        #region EventosSocket
        /// <summary>
        /// Sends the server's local time as hyphen-separated day, month, year, hour, minute and
        /// second.
        /// </summary>
        public void EnviarEventoHora() => usuarioSignal.EnviarMensagem(new PacoteEvento<string>(TipoEvento.HorarioServer, DateTime.Now.ToString("dd-MM-yyyy-HH-mm-ss")));
        public void EnviarEventoSalvarConfiguracao(string evento) => usuarioSignal.EnviarMensagem(new PacoteEvento<string>(TipoEvento.SalvarConfiguracao, evento));

        /// <summary>
        /// Sends the AcessoNaoPermitido event with an empty payload.
        /// </summary>
        public void AcessoNaoPermitido() => usuarioSignal.EnviarMensagem(new PacoteEvento<string>(TipoEvento.AcessoNaoPermitido,string.Empty));
        #endregion
    }
}
