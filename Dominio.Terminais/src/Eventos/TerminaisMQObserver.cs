/*
 * Keeps a shared list of connected terminal panel consumers and updates their arrival predictions
 * from four message-queue handlers and two timers. Each Processar method reads one queue event,
 * walks every consumer under _lock, edits that consumer's _previsoes and then calls AtualizarLinha
 * so the changed line is resent. Adding reads the vehicle's position from Redis database 0 and its
 * history and current link from database 1 under _lockRedis. The 30-second timer takes both locks
 * and refreshes real-time forecasts, and the 20-minute timer reloads each panel and empties lines
 * that vanished. Panels join and leave through the public methods, normally called on the object
 * from Instance().
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Contexto.Terminais.Eventos;
using Dominio.Terminais.Enumeradores;
using Dominio.Terminais.ObjetoValor.NewTerminal;
using InfraEstrutura;
using InfraEstrutura.ActiveMQ;
using InfraEstrutura.Redis;


namespace Dominio.Terminais.Eventos
{

    public class TerminaisMQObserver
    {
        /// <summary>
        /// One consumer per connected panel connection; the handlers, timers and public methods all
        /// iterate it, most of them inside lock (_lock).
        /// </summary>
        private readonly List<ConsumidorPaineis> _consumidores = null;

        /// <summary>
        /// _lock guards _consumidores and the prediction lists it reaches. Task_Elapsed and
        /// ProcessarAdicionar both take _lockRedis before _lock, so the two never wait on each
        /// other in opposite order.
        /// </summary>
        private readonly object _lock = new object();
        private readonly object _lockRedis = new object();
        /// <summary>
        /// Fires Task_Elapsed every 30 seconds (30,000 ms).
        /// </summary>
        private readonly System.Timers.Timer _task = null;
        /// <summary>
        /// Fires Task_Elapsed_20_minutos every 20 minutes (1,200,000 ms).
        /// </summary>
        private readonly System.Timers.Timer _task_20_miuntos;

        /// <summary>
        /// Each handler pairs a Processar method with the queue name it serves; the four are
        /// created in the constructor.
        /// </summary>
        public ConsumidorMQHandler ConsumidorRemover { get; }

        public ConsumidorMQHandler ConsumidorSaiuTerminal { get; }

        public ConsumidorMQHandler ConsumidorAdicionar { get; }

        public ConsumidorMQHandler ConsumidorEntrouTerminal { get; }

        /// <summary>
        /// Filled lazily by Instance(); the constructor is public, so other objects with their own
        /// timers and handlers can still be created.
        /// </summary>
        private static TerminaisMQObserver _instance;

        /// <summary>
        /// Replaced rather than reused whenever another Redis database is needed: SetDbRedis(0) for
        /// positions, SetDbRedis(1) for history keys, current links and the real-time key.
        /// </summary>
        private InfraEstrutura.CacheRedis _cacheRedis;

        public TerminaisMQObserver()
        {
            // On a fresh object the readonly fields and get-only properties start null, so every
            // ?? and null check in this constructor creates its object.
            _consumidores = _consumidores ?? new List<ConsumidorPaineis>();
            _cacheRedis = _cacheRedis ?? new InfraEstrutura.CacheRedis();

            if (_task == null)
            {
                // Timers start at once, so ticks can come before any panel is added; Task_Elapsed
                // does nothing while the list is empty.
                _task = new System.Timers.Timer(TimeSpan.FromSeconds(30).TotalMilliseconds);
                _task.Elapsed += Task_Elapsed;
                _task.Start();
            }

            //Task para objetos aguardo > 20 miuntos
            if (_task_20_miuntos == null)
            {
                _task_20_miuntos = new System.Timers.Timer(TimeSpan.FromMinutes(20).TotalMilliseconds);
                _task_20_miuntos.Elapsed += Task_Elapsed_20_minutos;
                _task_20_miuntos.Start();
            }

            // Each queue name is bound to the handler that parses that event type: removal,
            // departure, addition and entry.
            ConsumidorRemover = ConsumidorRemover ?? new ConsumidorMQHandler(ProcessarRemover, "TERMINAIS_REMOVER");
            ConsumidorSaiuTerminal = ConsumidorSaiuTerminal ?? new ConsumidorMQHandler(ProcessarSaiuTerminal, "TERMINAIS_SAIU_TERMINAL");
            ConsumidorAdicionar = ConsumidorAdicionar ?? new ConsumidorMQHandler(ProcessarAdicionar, "TERMINAIS_ADICIONAR");
            ConsumidorEntrouTerminal = ConsumidorEntrouTerminal ?? new ConsumidorMQHandler(ProcessarEntrouTerminal, "TERMINAIS_ENTROU_TERMINAL");
        }

        /// <summary>
        /// Reloads every panel and then finds lines that were in the panel before the reload but
        /// have no line with the same IdentificadorLinha afterwards; those old lines get an empty
        /// prediction list and are sent, so the panel blanks them. Example: lines A and B before,
        /// only A after reload; B is sent with no predictions.
        /// </summary>
        private void Task_Elapsed_20_minutos(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                lock (_lock)
                _consumidores?.ForEach((ConsumidorPaineis c) =>
                {
                    // Holds the list from before the reload so it can be compared with _previsoes
                    // once CarregarInformacoes has run.
                    var AntigaPrevisao = c._previsoes;

                    c.CarregarInformacoes(c.CodigoPainel);

                    AntigaPrevisao?.ForEach((PainelTerminal x) =>
                    {
                        var previsoes = c._previsoes?.Where(z => z.IdentificadorLinha == x.IdentificadorLinha);
                        if (previsoes == null || !previsoes.Any())
                        {
                            // The old PainelTerminal object is emptied and sent, not an object
                            // from the reloaded list.
                            x.PrevisoesChegada = new List<HistoricoLinhaTerminalFcvs>();
                            c.AtualizarLinha(x);
                        }
                    });
                });
            }
            catch (Exception ex)
            {
                InfraEstrutura.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Departure event: every prediction of the event's FCV whose link code is lower than the
        /// event's is treated as already passed, reported with EnviarMensagemSaiuTerminal and
        /// removed. Example: FcvCode 7, ConnectionCode 12; FCV 7 predictions on links 10 and 11 are
        /// removed, those on 12 and 13 stay.
        /// </summary>
        private object ProcessarSaiuTerminal(MensagemMQ message)
        {
            // This handler has no try/catch, so an exception here reaches whatever invoked the
            // handler instead of the log.
            var fcv = (message.GetConteudoEvento<EventoTerminal>());
            lock (_lock)
            _consumidores?.ForEach(c =>
            {
                var previsoes = c._previsoes?.Where(x => x.PrevisoesChegada.Any(z => z.CodigoFcv == fcv.FcvCode && z.CodigoEnlace < fcv.ConnectionCode));
                previsoes?.ToList().ForEach(p =>
                {
                    // ToList takes a snapshot, so removing items from PrevisoesChegada inside the
                    // loop does not change the sequence being walked.
                    var saidas = p.PrevisoesChegada.Where(z => z.CodigoFcv == fcv.FcvCode && z.CodigoEnlace < fcv.ConnectionCode).ToList();
                    saidas.ForEach(r =>
                    {
                        c.EnviarMensagemSaiuTerminal(new EventoTerminal { ConnectionCode = r.CodigoEnlace, FcvCode = r.CodigoFcv });
                        p.PrevisoesChegada.Remove(r);
                        // The line is resent once for each removed prediction, not once per line.
                        c.AtualizarLinha(p);
                    });
                });
            });

            return message;
        }

        /// <summary>
        /// Entry event: predictions on the event's terminal and line with the same FCV and exactly
        /// the same link are flagged inside the terminal and real-time; nothing is removed, so the
        /// panel keeps showing them.
        /// </summary>
        private object ProcessarEntrouTerminal(MensagemMQ message)
        {
            try
            {
                var fcv = (message.GetConteudoEvento<EventoTerminal>());
                lock (_lock)
                _consumidores?.ForEach(c =>
                {
                    var previsoes = c._previsoes?.Where(x => x.IdentificadorTerminal == fcv.TerminalIdentifier && x.IdentificadorLinha == fcv.LineIdentifier);
                    previsoes?.ToList().ForEach(p =>
                    {
                        var chegadas = p.PrevisoesChegada?.Where(z => z.CodigoFcv == fcv.FcvCode && z.CodigoEnlace == fcv.ConnectionCode).ToList();
                        chegadas?.ForEach(r =>
                        {
                            r.DentroTerminal = true;
                            r.RealTime = true;
                            c.AtualizarLinha(p);
                        });
                    });
                });
            }
            catch (Exception ex)
            {
                InfraEstrutura.Logger.Error(ex);
            }

            return message;
        }

        /// <summary>
        /// Reads the processed-history key list for an FCV, waiting one second and retrying while
        /// it is missing. count starts at 0 and stops at 5, so at most six reads and about five
        /// seconds of blocking before null is returned; callers treat null as no history.
        /// </summary>
        private List<string> CarregarChavesHistorico(string fcv, int count = 0)
        {
            var keys = _cacheRedis.Carregar<List<string>>(KeysRedis.KeyFcvHistoryProcessed(fcv));
            if (keys == null && count < 5)
            {
                System.Threading.Thread.Sleep(1000);
                return CarregarChavesHistorico(fcv, (count + 1));
            }
            else
                return keys;
        }

        /// <summary>
        /// Addition event whose content is the FCV code as a string. Loads its position from
        /// database 0 and its history keys and current link from database 1, loads the history
        /// lines, and merges into each panel the lines for that panel's terminal and configured
        /// lines.
        /// </summary>
        private object ProcessarAdicionar(MensagemMQ message)
        {
            lock (_lockRedis)
            try
            {
                string fcv = message.GetConteudoEvento<string>();
                // Switching database means disposing the CacheRedis object and creating another,
                // which is why this whole handler runs under _lockRedis, as does Task_Elapsed.
                _cacheRedis.Dispose();
                _cacheRedis = new InfraEstrutura.CacheRedis();
                _cacheRedis.SetDbRedis(0);
                var posicao = _cacheRedis.Carregar<PosicaoAtualizacao>(KeysRedis.KeyPosicaoTerminal(fcv));
                _cacheRedis.Dispose();
                _cacheRedis = new InfraEstrutura.CacheRedis();
                _cacheRedis.SetDbRedis(1);
                var keys = CarregarChavesHistorico(fcv);
                var enlaceAtual = _cacheRedis.Carregar<ConnectionCacheModel>(KeysRedis.KeyFcvEnlaceAtual(fcv));

                if (keys != null)
                {
                    // Keys with no stored value come back as null entries and are dropped here.
                    var todosHistoricos = _cacheRedis.Carregar<PainelTerminal>(keys).Where(x => x != null).ToList();

                    lock (_lock)
                    _consumidores?.ForEach((ConsumidorPaineis c) =>
                    {
                        //buscar todos os historicos dentro dos paineis terminais do fcv atual
                        var historicos = todosHistoricos.Where(t => t.IdentificadorTerminal == c.terminalPainel && c._configuracoes != null && c._configuracoes.Linhas.Any(l => l.Equals(t.IdentificadorLinha))).ToList();

                        //Carregar todas as informações dos painéis terminais com aquelas chaves.
                        historicos?.ForEach((PainelTerminal h) =>
                        {
                            // A line already on the panel is matched by terminal, next terminal
                            // and line together; only one match is used.
                            var atualizarLinha = c._previsoes?.FirstOrDefault(p => p.IdentificadorTerminal == h.IdentificadorTerminal && p.IdentificadorProximoTerminal == h.IdentificadorProximoTerminal && p.IdentificadorLinha == h.IdentificadorLinha);
                            c._previsoes = c._previsoes ?? new List<PainelTerminal>();
                            // Sets each prediction's Previsao. Only the prediction whose link
                            // equals the vehicle's current link, with the vehicle not flagged
                            // inside the terminal and the panel showing real time, takes the
                            // position's PrevisaoChegada, unless that is absent or
                            // DateTime.MinValue. Otherwise it gets the planned arrival or
                            // departure per ExibirChegadaPrevisao. Example: current link 5,
                            // PrevisaoChegada 10:42; the link-5 prediction shows 10:42, the link-6
                            // one its planned time.
                            h.PrevisoesChegada.ForEach(previsao =>
                            {
                                if (posicao != null && enlaceAtual != null && (enlaceAtual.EnlaceAtual == previsao.CodigoEnlace))
                                {
                                    if (!enlaceAtual.PainelInfoDentroTerminal && c._confVisualizacao.ExibirTempoReal)
                                    {
                                        if (c._confVisualizacao.ExibirChegadaPrevisao)
                                            previsao.Previsao = posicao.PrevisaoChegada.HasValue && !posicao.PrevisaoChegada.Value.Equals(DateTime.MinValue) ? posicao.PrevisaoChegada.Value : previsao.ChegadaPlanejada;
                                        else
                                            previsao.Previsao = posicao.PrevisaoChegada.HasValue && !posicao.PrevisaoChegada.Value.Equals(DateTime.MinValue) ? posicao.PrevisaoChegada.Value : previsao.SaidaPlanejada;
                                    }
                                    else
                                        previsao.Previsao = c._confVisualizacao.ExibirChegadaPrevisao ? previsao.ChegadaPlanejada : previsao.SaidaPlanejada;
                                }
                                else
                                    previsao.Previsao = c._confVisualizacao.ExibirChegadaPrevisao ? previsao.ChegadaPlanejada : previsao.SaidaPlanejada;
                            });

                            // A line not yet on the panel is added and sent as loaded.
                            if (atualizarLinha == null)
                            {
                                c._previsoes.Add(h);
                                c.AtualizarLinha(h);
                            }
                            else
                            {
                                // An existing line keeps its object but receives CloneList of the
                                // new predictions instead of h's own list.
                                atualizarLinha.PrevisoesChegada = h.PrevisoesChegada.CloneList();
                                c.AtualizarLinha(atualizarLinha);
                            }
                        });
                    });
                }
            }
            catch (Exception ex)
            {
                InfraEstrutura.Logger.Error(ex);
            }

            return message;
        }

        /// <summary>
        /// Removal event. With ConnectionCode above 0 only predictions of that FCV on that link are
        /// removed; with 0 or less every prediction of that FCV goes. Lines are selected by
        /// LineIdentifier in both cases. Example: FCV 3, link 0; all FCV 3 entries on that line are
        /// removed.
        /// </summary>
        private object ProcessarRemover(MensagemMQ message)
        {
            try
            {
                var objRemover = message.GetConteudoEvento<EventoTerminal>();
                lock (_lock)
                _consumidores.ForEach(y =>
                {
                    if (y._previsoes != null)
                    {
                        var previsoes = objRemover.ConnectionCode > 0 ? y._previsoes.Where(z => z.PrevisoesChegada.Any(x => x.CodigoFcv == objRemover.FcvCode && z.IdentificadorLinha == objRemover.LineIdentifier && x.CodigoEnlace == objRemover.ConnectionCode)).ToList()
                            : y._previsoes.Where(z => z.PrevisoesChegada.Any(x => x.CodigoFcv == objRemover.FcvCode && z.IdentificadorLinha == objRemover.LineIdentifier)).ToList();

                        previsoes.ForEach(p =>
                        {
                            var prevs = (objRemover.ConnectionCode <= 0) ? p.PrevisoesChegada.Where(x => x.CodigoFcv == objRemover.FcvCode).ToList()
                                : p.PrevisoesChegada.Where(x => x.CodigoFcv == objRemover.FcvCode && x.CodigoEnlace == objRemover.ConnectionCode).ToList();

                            // Urban templates remove every match and send the line once, only if
                            // something was removed. Other templates send after each removal,
                            // setting p.CodigoEnlace to the removed link first, so the line ends
                            // up holding the last removed link.
                            if (y.TipoTemplatePainel == TipoTemplate.URBANO.Descricao())
                            {
                                prevs.ForEach(r => p.PrevisoesChegada.Remove(r));
                                if (prevs.Any()) y.AtualizarLinha(p);
                            }
                            else
                                prevs.ForEach(r =>
                                {
                                    p.PrevisoesChegada.Remove(r);
                                    p.CodigoEnlace = r.CodigoEnlace;

                                    y.AtualizarLinha(p);
                                });
                        });
                    }
                });
            }
            catch (Exception ex)
            {
                InfraEstrutura.Logger.Error(ex);
            }

            return message;
        }

        /// <summary>
        /// Every 30 seconds, if any panel is connected: reads and deletes the real-time FCV list,
        /// keeps FCVs present in some panel's predictions, loads their positions, and for each
        /// position with a current link recalculates Previsao with the same rules as
        /// ProcessarAdicionar. Touched predictions are flagged RealTime and Atualizar, then each
        /// panel resends its real-time predictions.
        /// </summary>
        private void Task_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            lock (_lockRedis)
            lock (_lock)
            try
            {
                //Verifyca se tem algum Painel ativo
                if (_consumidores.Any())
                {
                    _cacheRedis.Dispose();
                    _cacheRedis = new InfraEstrutura.CacheRedis();
                    _cacheRedis.SetDbRedis(1);
                    var keys = _cacheRedis.Carregar<List<string>>(KeysRedis.KeyRealTime());
                    if (keys != null)
                    {
                        // Deleting the key right after reading it means each batch of real-time
                        // FCV codes is handled by a single tick; codes written later form a new
                        // list.
                        _cacheRedis.RemoverCache(KeysRedis.KeyRealTime());
                        // FCV codes are turned into strings so Intersect can compare them with the
                        // string keys from Redis.
                        var fcvs = _consumidores.Where(x => x._previsoes != null).SelectMany(x => x._previsoes.SelectMany(y => y.PrevisoesChegada.Select(z => z.CodigoFcv))).Select(x => x.ToString()).Distinct();
                        var keysIntercect = keys.Intersect(fcvs);
                        _cacheRedis.Dispose();
                        _cacheRedis = new InfraEstrutura.CacheRedis();
                        _cacheRedis.SetDbRedis(0);
                        var posicoes = _cacheRedis.Carregar<PosicaoAtualizacao>(keysIntercect.Select(x => KeysRedis.KeyPosicaoTerminal(x)).ToList());
                        _cacheRedis.Dispose();
                        _cacheRedis = new InfraEstrutura.CacheRedis();
                        _cacheRedis.SetDbRedis(1);
                        if (posicoes != null)
                        {
                            foreach (var posicao in posicoes)
                            {
                                if (posicao != null)
                                {
                                    var enlaceAtual = _cacheRedis.Carregar<ConnectionCacheModel>(KeysRedis.KeyFcvEnlaceAtual(posicao.CodigoFCV.ToString()));
                                    if (enlaceAtual != null)
                                        _consumidores.ForEach((ConsumidorPaineis c) =>
                                        {
                                            // Predictions are matched on link code alone, across
                                            // all lines of the panel.
                                            var previsao = c._previsoes?.SelectMany(x => x.PrevisoesChegada.Where(z => z.CodigoEnlace == enlaceAtual.EnlaceAtual)).ToList();
                                            previsao?.ForEach((HistoricoLinhaTerminalFcvs p) =>
                                            {
                                                if (!enlaceAtual.PainelInfoDentroTerminal && c._confVisualizacao.ExibirTempoReal)
                                                {
                                                    if (c._confVisualizacao.ExibirChegadaPrevisao)
                                                        p.Previsao = posicao.PrevisaoChegada.HasValue && !posicao.PrevisaoChegada.Value.Equals(DateTime.MinValue) ? posicao.PrevisaoChegada.Value : p.ChegadaPlanejada;
                                                    else
                                                        p.Previsao = posicao.PrevisaoChegada.HasValue && !posicao.PrevisaoChegada.Value.Equals(DateTime.MinValue) ? posicao.PrevisaoChegada.Value : p.SaidaPlanejada;
                                                }
                                                else
                                                    p.Previsao = c._confVisualizacao.ExibirChegadaPrevisao ? p.ChegadaPlanejada : p.SaidaPlanejada;

                                                // Atualizar marks the prediction for the resend done
                                                // by ReenviarPrevisoesRealTime below.
                                                p.RealTime = true;
                                                p.Atualizar = true;
                                            });
                                        });
                                }
                            }
                        }

                        // Runs whenever the real-time key existed, even if no position or link was
                        // found.
                        _consumidores.ForEach(c => c.ReenviarPrevisoesRealTime());
                    }
                }
            }
            catch (Exception ex)
            {
                InfraEstrutura.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Returns the shared object, creating it on the first call.
        /// </summary>
        public static TerminaisMQObserver Instance() => (_instance = _instance ?? new TerminaisMQObserver());

        /// <summary>
        /// Adds a consumer under _lock; if its constructor throws, the error is logged and no
        /// consumer is added.
        /// </summary>
        public void AdicionaPainel(string codigoPainel, string tipo, string connectionId, TerminaisSignal usuarioSignal, Contratos.Aplicacao.ITerminaisConsultaServico servico, Contratos.Aplicacao.ITerminaisComandoServico servicoComando, InfraEstrutura.Geral.IClienteGenerico client)
        {
            lock (_lock)
            {
                try
                {
                    _consumidores.Add(new ConsumidorPaineis(codigoPainel, tipo, connectionId, usuarioSignal, servico, servicoComando, client));
                }
                catch (Exception ex)
                {
                    InfraEstrutura.Logger.Info("Erro ao incluir painel");
                    InfraEstrutura.Logger.Error(ex);
                }
            }
        }

        /// <summary>
        /// Reloads every consumer with this panel code. When clearConfigRedis is set and a terminal
        /// is given, the cached terminal-panel configuration matching KeyPainelTerminalRegex is
        /// deleted from database 1 first, so the reload reads fresh settings.
        /// </summary>
        public void ReloadPanel(int codigoPainel, string terminal = null, bool clearConfigRedis = false)
        {
            List<ConsumidorPaineis> paineisTerminais = _consumidores.Where(x => x.CodigoPainel == codigoPainel)?.ToList();
            // Where followed by ToList never yields null, so this check always passes; an unknown
            // code gives an empty list and nothing happens.
            if (paineisTerminais != null)
            {
                if (clearConfigRedis && !string.IsNullOrEmpty(terminal))
                {
                    _cacheRedis = new InfraEstrutura.CacheRedis();
                    _cacheRedis.SetDbRedis(1);
                    _cacheRedis.RemoverCache(KeysRedis.KeyPainelTerminalRegex(terminal, codigoPainel));
                }

                paineisTerminais.ForEach(x => x.ReloadPanel());
            }
        }

        /// <summary>
        /// Removes every consumer on this connection. The panel is deactivated only when no other
        /// connection of the same panel with tipo "Instalado" remains; in every case the
        /// configuration is saved and the consumer disposed.
        /// </summary>
        public void RemovePainel(string connectionId)
        {
            lock (_lock)
            {
                try
                {
                    List<ConsumidorPaineis> list = new List<ConsumidorPaineis>();
                    _consumidores.Where(x => x.ConnectionId == connectionId).ToList().ForEach(x =>
                    {
                        if (!_consumidores.Any(y => y.CodigoPainel == x.CodigoPainel && y.ConnectionId != connectionId && y.tipo == "Instalado"))
                            x.DesativarPainel();

                        Dominio.Terminais.Helpers.SalvarConfiguracao.Instance().Salvo(x.CodigoPainel);

                        x.Dispose();
                        list.Add(x);
                    });
                    // Removal happens after the loop, which walks a ToList copy, so _consumidores
                    // is not changed while being searched.
                    list.ForEach(x => _consumidores.Remove(x));

                }
                catch (Exception ex)
                {

                    InfraEstrutura.Logger.Info("Erro ao remover painel");
                    InfraEstrutura.Logger.Error(ex);
                }
            }
        }

        /// <summary>
        /// Disconnects and disposes every consumer with this panel code; a non-numeric code makes
        /// Convert.ToInt32 throw, which is logged and removes nothing.
        /// </summary>
        public void DesativarPainel(string codigoPainel)
        {
            lock (_lock)
            try
            {
                List<ConsumidorPaineis> lista = new List<ConsumidorPaineis>();

                _consumidores.Where(x => x.CodigoPainel == Convert.ToInt32(codigoPainel)).ToList().ForEach(c =>
                {
                    c.usuarioSignal.UsuarioDesconectado();
                    c.Dispose();
                    lista.Add(c);
                });
                lista.ForEach(x => _consumidores.Remove(x));

            }
            catch (Exception ex)
            {

                InfraEstrutura.Logger.Info("Erro ao desativar painel");
                InfraEstrutura.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Sends the hour event to every panel in list order; an exception from one consumer stops
        /// the rest and is logged.
        /// </summary>
        public void EnviarEventoHora()
        {
            try
            {
                _consumidores.ForEach(x => x.EnviarEventoHora());
            }
            catch (Exception ex)
            {
                InfraEstrutura.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Forwards a save-configuration event to every consumer of the panel code; Convert.ToInt32
        /// throws on a non-numeric code, which is logged.
        /// </summary>
        public void EventoSalvarConfiguracao(string codigoPainel, string evento)
        {
            try
            {
                var list = _consumidores.Where(x => x.CodigoPainel == Convert.ToInt32(codigoPainel)).ToList();
                list.ForEach(c => c.EnviarEventoSalvarConfiguracao(evento));
            }
            catch (Exception ex)
            {
                InfraEstrutura.Logger.Info("Erro ao enviar evento de salvar configuração");
                InfraEstrutura.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Tells each consumer on this connection that access is not allowed; the consumers stay in
        /// the list.
        /// </summary>
        public void AcessoNaoPermitido(string connectionID)
        {
            try
            {
                var list = _consumidores.Where(x => x.ConnectionId == connectionID).ToList();
                list?.ForEach(x => x.AcessoNaoPermitido());
            }
            catch (Exception ex)
            {

                InfraEstrutura.Logger.Info("Erro ao remover painel");
                InfraEstrutura.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Writes the new id into both the consumer and its signal user, so later lookups by
        /// connection id, as in RemovePainel, find it under newGuid.
        /// </summary>
        public void AtualizarGuid(string connectionId, string newGuid)
        {
            try
            {
                var list = _consumidores.Where(x => x.ConnectionId == connectionId).ToList();
                if (list != null)
                {
                    list.ForEach(x =>
                    {
                        x.usuarioSignal.ConnectionID = newGuid;
                        x.ConnectionId = newGuid;
                    });
                }
            }
            catch (Exception ex)
            {

                InfraEstrutura.Logger.Info("Erro ao remover painel");
                InfraEstrutura.Logger.Error(ex);
            }
        }
    }
}
