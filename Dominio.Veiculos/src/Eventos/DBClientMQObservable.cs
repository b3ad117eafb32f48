/*
 * Keeps a shared cache of vehicle grid rows in step with message-queue traffic and relays each
 * change to registered listeners. The one process-wide instance is created through Instance. Its
 * constructor subscribes RabbitMQ callbacks, builds ConsumidorMQHandler consumers for the other
 * queue types, and can also attach a line-event source. A typical handler deserializes the
 * message, updates the cached row returned by the static query service, then calls the matching
 * Ao... method on each listener. The listener list is replaced under the shared lock rather than
 * changed in place, and Dispose releases every subscription and sets that list to null.
 */
#region Includes

using System.Configuration;
using System.Collections.Generic;
using System.Linq;
using InfraEstrutura;
using InfraEstrutura.ActiveMQ;
using Contexto.Veiculos.Entidades;
using Dominio.Comum.ObjetoValor;
using Dominio.Operacao.ObjetoValor;
using Dominio.Veiculos.Contratos;
using Dominio.Veiculos.Contratos.Aplicacao;
using Dominio.Veiculos.ObjetoValor;
using Dalnolia.Infra.RabbitMQ;
using Dalnolia.Infra.RabbitMQ.interfaces;
using RabbitMQ.Client;
using System;
using System.Threading.Tasks;
using Aplicacao.Geral.Contratos.Aplicacao;
using Dominio.VeiculosGenerico.Contratos.Aplicacao;
using NovaOperacaoVeiculo = Dominio.Veiculos.ObjetoValor.NovaOperacaoVeiculo;

#endregion

namespace Dominio.Veiculos.Eventos
{
    public class DBClientMQObservable : IBridgeDBClientObservable, IDisposable
    {
        #region atributos static

        private static DBClientMQObservable instance = null;
        /// <summary>
        /// Guards both the creation of the singleton and every swap of the listener list, so both
        /// Instance overloads and the register/remove methods serialize on it.
        /// </summary>
        static readonly object _lock = new object();

        #endregion

        #region atributos

        /// <summary>
        /// Subscription to the PontosVeiculos queue. Every message on it goes to
        /// ProcessarMensagemRecebida, which routes by event type.
        /// </summary>
        private readonly IModel handler = null;
        private ConsumidorMQHandler handlerPeriodicosMQ;
        private ConsumidorMQHandler handlerAlarmes = null;
        private ConsumidorMQHandler handlerPeriodicos = null;
        private ConsumidorMQHandler handlerStatus = null;
        private ConsumidorMQHandler handlerReprocessamento = null;
        private readonly IModel handlerStatusDbMQ;
        private readonly IModel handlerMotoristaEventosDb;
        private readonly EventosLinhasAplicacao handlerLinhaEventosDb;
        private readonly ConsumidorMQHandler handlerNotificacaoManutencao;
        /// <summary>
        /// These three statics are set by the three-argument Instance and read by the constructor
        /// and by every handler. Each call to that overload replaces them, so an instance that
        /// already exists starts using the new services on its next message.
        /// </summary>
        private static IConnectionRabbitMQ _connectionRabbitMQ;
        private static IVeiculosConsultaServico _consulta;
        private static IVeiculosGenericoConsultaServico _consultaGenerico;

        /// <summary>
        /// Each dispatch captures this reference once through ?. and iterates that list.
        /// Registration swaps in a new list, so a dispatch never sees the list it is iterating
        /// change.
        /// </summary>
        private List<IBridgeDBClientListener> listeners = null;
        /// <summary>
        /// Read once at construction. TryParse leaves it false when the setting is missing or
        /// cannot be parsed, so RFID handling is off by default.
        /// </summary>
        private readonly bool clienteRFID;
        private readonly IModel handlerAtualizarCache;

        #endregion

        #region Implementação da Interface Observer

        public int CountListners => listeners.Count;

        #endregion

        #region métodos estáticos

        /// <summary>
        /// Returns the existing instance, or builds one. Building one calls
        /// _connectionRabbitMQ.Subscribe, so the three-argument overload must already have set the
        /// static connection.
        /// </summary>
        public static DBClientMQObservable Instance()
        {
            lock (_lock)
            {
                if (instance == null)
                    instance = new DBClientMQObservable();

                return instance;
            }
        }

        /// <summary>
        /// Stores the dependencies before checking for an instance, because the constructor reads
        /// them. A later call swaps the services but does not re-subscribe, since the constructor
        /// runs only once.
        /// </summary>
        public static DBClientMQObservable Instance(IVeiculosConsultaServico consulta, IVeiculosGenericoConsultaServico consultaGenerico,
                                                    IConnectionRabbitMQ connectionRabbitMQ)
        {
            lock (_lock)
            {
                _connectionRabbitMQ = connectionRabbitMQ;
                _consulta = consulta;
                _consultaGenerico = consultaGenerico;
                if (instance == null)
                    instance = new DBClientMQObservable();
                // Runs on every call, including when the instance already existed, so the vehicle
                // grid cache is loaded before the caller gets the instance.
                _consulta.CarregarVeiculosPeriodicosGrid();
                return instance;
            }
        }

        #endregion

        #region construtores

        /// <summary>
        /// Private so that only Instance can construct it. The listener list is created before any
        /// subscription, so a callback that fires right away finds a list to dispatch to.
        /// </summary>
        private DBClientMQObservable()
        {
            listeners = new List<IBridgeDBClientListener>();

            bool.TryParse(ConfigurationManager.AppSettings["ClienteRFID"], out clienteRFID);

            bool buscaDadosLinhaImport;
            // Read into a local: it only decides whether the line-event source is created.
            // EnviaEventoRemoverVeiculos reads the same setting again for each message.
            bool.TryParse(ConfigurationManager.AppSettings["BuscaLinhasBrabelix"], out buscaDadosLinhaImport);

            // The first three subscriptions are always made. The driver-event subscription is made
            // only for RFID clients, so ProcessarEventoMotorista never runs otherwise.
            handler = _connectionRabbitMQ.Subscribe(TipoMQ.PontosVeiculos.Descricao(), ProcessarMensagemRecebida);
            handlerStatusDbMQ = _connectionRabbitMQ.Subscribe(TipoMQ.StatusDb.Descricao(), ProcessarStatusDbRecebidos);
            handlerAtualizarCache = _connectionRabbitMQ.Subscribe(TipoMQ.RecarregarCaches.Descricao(), ProcessarAtualizacaoCache);
            if (clienteRFID)
                handlerMotoristaEventosDb = _connectionRabbitMQ.Subscribe(TipoMQ.EventosMotoristaDb.Descricao(), ProcessarEventoMotorista);

            // Each ConsumidorMQHandler pairs a callback with a TipoMQ queue type. The callbacks
            // all return the received message object.
            handlerPeriodicosMQ = new ConsumidorMQHandler(ProcessarPeriodicosRecebidos, TipoMQ.PeriodicosMQ);

            handlerAlarmes = new ConsumidorMQHandler(ProcessarAlarmesRecebidos, TipoMQ.AlarmesPendentes);
            handlerStatus = new ConsumidorMQHandler(ProcessarStatusRecebidos, TipoMQ.Status);
            handlerReprocessamento = new ConsumidorMQHandler(ProcessarReprocessamentoAlarmeRecebidos, TipoMQ.ReprocessamentoAlarmes);

            handlerNotificacaoManutencao = new ConsumidorMQHandler(ProcessarNotificacaoManutencao, TipoMQ.NotificacaoManutencoes);

            // Created only when BuscaLinhasBrabelix is false or missing; Dispose uses ?. for this
            // field because it can be null.
            if (!buscaDadosLinhaImport)
                handlerLinhaEventosDb = new EventosLinhasAplicacao(HandlerEventLinha, _consulta);
        }

        /// <summary>
        /// Runs when a cache reload is requested. All the reloads must finish before the monitoring
        /// notice goes out.
        /// </summary>
        private void ProcessarAtualizacaoCache(MessageRabbitMQ obj)
        {
            // Parallel.Invoke blocks until all six actions finish. If any of them throws, it
            // raises an AggregateException, and the publish below is skipped.
            Parallel.Invoke(
                () => _consulta.RecarregarVeiculosPeriodicosGrid(),
                () => _consulta.CarregarMotoristasVeiculosTempoReal(),
                () => _consultaGenerico.RecarregarVeiculosPeriodicosGrid(),
                () => _consultaGenerico.SetarAtualizacaoOperacoesVeiculosAlarmesPendentes(),
                () => _consultaGenerico.RecarregarVeiculosAlarmesResumo(),
                () => _consultaGenerico.CarregarDescricaoAlarmeEvento(null)
                );

            // Sends an empty message to RecarregarMonitoramento once every cache has been
            // reloaded.
            var publisher = _connectionRabbitMQ.CreatePublish(TipoMQ.RecarregarMonitoramento.Descricao());
            publisher.SendMessage("");
        }

        private void ProcessarEventoMotorista(MessageRabbitMQ message)
        {
            // The message carries a list of driver sessions. Each session is applied to its
            // vehicle's cached row on its own.
            var eventosMotorista = message.GetConteudo<List<SessaoLogadaMotorista>>();

            foreach (var evento in eventosMotorista)
            {
                var veiculoRGeral = _consulta.CarregarVeiculoPeriodicoGrid(evento.CodigoVeiculo);

                // Sessions for vehicles that are not in the cache are skipped and not reported to
                // listeners.
                if (veiculoRGeral == null)
                    continue;

                // An empty driver code means the driver logged off. The grid name and both
                // InfoOperacao driver fields are cleared.
                if (string.IsNullOrEmpty(evento.CodigoMotorista))
                {
                    veiculoRGeral.Motorista = string.Empty;
                    veiculoRGeral.InfoOperacao.MatriculaMotorista = string.Empty;
                    veiculoRGeral.InfoOperacao.Motorista = string.Empty;
                }
                else
                {
                    // A known code with no name gets the placeholder name. For example, Matricula
                    // "0042" with an empty name becomes "0042 - NÃO CADASTRADO". With a name, the
                    // display is the Matricula, " - ", then the name.
                    var nomeMotorista = string.IsNullOrEmpty(evento.NomeMotorista) && !string.IsNullOrEmpty(evento.CodigoMotorista)
                                            ? "NÃO CADASTRADO"
                                            : evento.NomeMotorista;
                    veiculoRGeral.Motorista = string.IsNullOrEmpty(nomeMotorista)
                                                  ? string.Empty
                                                  : evento.Matricula + " - " + nomeMotorista;
                }

                // Listeners are told about each vehicle row as soon as it is updated, one call per
                // session in the message.
                listeners?.ForEach(l => l.AoAtualizarMotorista(veiculoRGeral));
            }
        }

        /// <summary>
        /// Forwards a maintenance notice to listeners unchanged. A parse or listener error is
        /// logged together with the raw content and is not rethrown.
        /// </summary>
        private object ProcessarNotificacaoManutencao(MensagemMQ mensagem)
        {
            try
            {
                var veiculo = mensagem.ParseConteudo<VeiculoEventoManutencao>();

                listeners?.ForEach(l =>
                {
                    if (l == null) return;
                    l.AoReceberNotificacaoManutencao(veiculo);
                });
            }
            catch (Exception e)
            {
                Logger.Info("Conteúdo Recebido Que gerou o erro que vem logo em seguida: " + mensagem.GetConteudoCru());
                Logger.Error(e);
            }

            return mensagem;
        }

        /// <summary>
        /// Callback from EventosLinhasAplicacao. A null line resets every cached vehicle that has a
        /// serial number. A non-null line updates the one vehicle it names.
        /// </summary>
        private void HandlerEventLinha(LinhaTabelaAtualInfo linha)
        {
            var trocouOperacao = false;
            var veiculosCache = _consulta.CarregarVeiculosPeriodicosGrid().Where(x => !string.IsNullOrEmpty(x.NumeroSerie));

            if (veiculosCache == null)
                return;

            // Reset path: clears line data, sets the operation description to "DESLOCAMENTO" and
            // zeroes the three alarm counters. Each vehicle is then reported through
            // AoAtualizarMotorista rather than AoAtualizarLinha.
            if (linha == null)
            {
                veiculosCache.ToList().ForEach(x =>
                {
                    x.InfoOperacao.CodigoLinha = 0;
                    x.InfoOperacao.DescricaoLinha = string.Empty;
                    x.InfoOperacao.IdentificadorLinha = string.Empty;
                    x.DescricaoOperacao = "DESLOCAMENTO";
                    x.InfoOperacao.QtdAlarmesInvalidos = 0;
                    x.InfoOperacao.QtdAlarmesPendentes = 0;
                    x.InfoOperacao.QtdAlarmesValidos = 0;

                    listeners?.ToList().ForEach(l => l.AoAtualizarMotorista(x));
                });

                return;
            }

            // Only vehicles with a serial number can match, because the cache was already filtered
            // that way.
            var veiculoRGeral = veiculosCache?.FirstOrDefault(v => v.CodigoVeiculo == linha.CodigoVeiculo);

            if (veiculoRGeral != null)
            {
                // Compares before the description is overwritten below. Moving this check after
                // the assignments would always give false.
                if (!linha.DescricaoOperacao.Equals(veiculoRGeral.DescricaoOperacao))
                    trocouOperacao = true;

                veiculoRGeral.InfoOperacao.CodigoLinha = linha.CodigoLinha;
                veiculoRGeral.InfoOperacao.DescricaoLinha = linha.DescricaoLinha;
                veiculoRGeral.InfoOperacao.IdentificadorLinha = linha.IdentificadorLinha;
                veiculoRGeral.InfoOperacao.DescricaoOperacao = linha.DescricaoOperacao;
                veiculoRGeral.InfoOperacao.CodigoLinhaTabela = linha.CodigoLinhaTabela;
                veiculoRGeral.InfoOperacao.CodigoOperacao = linha.CodigoOperacao.GetValueOrDefault();
                veiculoRGeral.CodigoOperacao = linha.CodigoOperacao.GetValueOrDefault();
                veiculoRGeral.DescricaoOperacao = linha.DescricaoOperacao;
                // Clamps each alarm counter to zero or more. For example, -2 becomes 0 and 3 stays
                // 3.
                veiculoRGeral.InfoOperacao.QtdAlarmesInvalidos =
                    veiculoRGeral.InfoOperacao.QtdAlarmesInvalidos > 0 ? veiculoRGeral.InfoOperacao.QtdAlarmesInvalidos : 0;
                veiculoRGeral.InfoOperacao.QtdAlarmesPendentes =
                    veiculoRGeral.InfoOperacao.QtdAlarmesPendentes > 0 ? veiculoRGeral.InfoOperacao.QtdAlarmesPendentes : 0;
                veiculoRGeral.InfoOperacao.QtdAlarmesValidos =
                    veiculoRGeral.InfoOperacao.QtdAlarmesValidos > 0 ? veiculoRGeral.InfoOperacao.QtdAlarmesValidos : 0;

                // With RFID on, the top-level Motorista is left alone, because
                // ProcessarEventoMotorista maintains it from driver sessions. Only the
                // InfoOperacao driver fields are cleared.
                if (string.IsNullOrEmpty(linha.Motorista))
                {
                    if (!clienteRFID)
                        veiculoRGeral.Motorista = string.Empty;

                    veiculoRGeral.InfoOperacao.Motorista = string.Empty;
                    veiculoRGeral.InfoOperacao.MatriculaMotorista = string.Empty;
                }
                else
                    veiculoRGeral.InfoOperacao.Motorista = linha.MatriculaMotorista + " - " + linha.Motorista;

                // The conductor follows the same pattern: the Matricula, " - ", then the name, or
                // both fields cleared when no name is given.
                if (string.IsNullOrEmpty(linha.Cobrador))
                {
                    veiculoRGeral.InfoOperacao.Cobrador = string.Empty;
                    veiculoRGeral.InfoOperacao.MatriculaCobrador = string.Empty;
                }
                else
                    veiculoRGeral.InfoOperacao.Cobrador = linha.MatriculaCobrador + " - " + linha.Cobrador;
            }

            // Also called when no cached vehicle matched. In that case listeners get a null
            // vehicle and trocouOperacao false.
            listeners?.ToList().ForEach(l => l.AoAtualizarLinha(veiculoRGeral, trocouOperacao));
        }

        #endregion

        #region métodos

        /// <summary>
        /// The message body is a list of integer vehicle codes. It is passed to each listener as
        /// is.
        /// </summary>
        private object ProcessarReprocessamentoAlarmeRecebidos(MensagemMQ mensagem)
        {
            try
            {
                var veiculos = mensagem.GetConteudo<IList<int>>();

                listeners?.ForEach(l =>
                {
                    if (l == null) return;
                    l.AoReceberReprocessamentoAlarmes(veiculos);
                });
            }
            catch (Exception e)
            {
                Logger.Info("Conteúdo Recebido Que gerou o erro que vem logo em seguida: " + mensagem.GetConteudoCru());
                Logger.Error(e);
            }

            return mensagem;
        }

        /// <summary>
        /// Applies only when HabilitaEventoStatusViaBanco is false. When it is true,
        /// ProcessarStatusDbRecebidos handles status instead, and this queue's messages are
        /// ignored.
        /// </summary>
        private object ProcessarStatusRecebidos(MensagemMQ mensagem)
        {
            try
            {
                // The setting is read again for each message, not cached in a field.
                bool.TryParse(ConfigurationManager.AppSettings["HabilitaEventoStatusViaBanco"], out bool statusPorBanco);
                if (!statusPorBanco)
                {
                    // Tries a list body first. If that yields null, it reads the content as a
                    // single status event.
                    var listaStatus = mensagem.GetConteudo<List<TStatusVeiculo>>();
                    if (listaStatus != null)
                    {
                        foreach (var status in listaStatus)
                            EnviaStatus(status);
                    }
                    else
                    {
                        var item = mensagem.GetConteudoEvento<TStatusVeiculo>();
                        EnviaStatus(item);
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Info("Conteúdo Recebido Que gerou o erro que vem logo em seguida: " + mensagem.GetConteudoCru());
                Logger.Error(e);
            }

            return mensagem;
        }

        /// <summary>
        /// Copies the status into a StatusAtualizacao and updates ignition and connection on the
        /// cached row, if there is one. Listeners are notified even when the vehicle is not cached.
        /// </summary>
        private void EnviaStatus(TStatusVeiculo item)
        {
            var status = new StatusAtualizacao
            {
                CodigoAVL = item.CodigoAVL,
                CodigoVeiculo = item.CodigoVeiculo,
                Conectado = item.Conectado,
                Motorista = item.Motorista,
                NumeroSerie = item.NumeroSerie,
                StatusIgnicao = item.Ignicao,
                Tecnologia = item.Tecnologia
            };

            var veiculo = _consulta.CarregarVeiculoPeriodicoGrid(status.CodigoVeiculo);
            if (veiculo != null)
            {
                veiculo.StatusIgnicao = status.StatusIgnicao;
                veiculo.Conectado = status.Conectado;
            }

            listeners?.ForEach(l =>
            {
                if (l == null) return;
                l.AoAtualizarStatus(status);
            });
        }

        /// <summary>
        /// Logs the raw content of every message before parsing, then tries a single point first
        /// and falls back to a list when the single parse yields null.
        /// </summary>
        private object ProcessarPeriodicosRecebidos(MensagemMQ mensagem)
        {
            Logger.Info("ProcessarPeriodicosRecebidos: " + mensagem.GetConteudoCru());
            try
            {
                var item = mensagem.ParseConteudo<TPontoPeriodico>();
                if (item == null)
                {
                    var lista = mensagem.ParseConteudo<List<TPontoPeriodico>>();
                    foreach (var periodico in lista)
                    {
                        EnviaPeriodico(periodico);
                    }
                }
                else
                {
                    EnviaPeriodico(item);
                }
            }
            catch (Exception e)
            {
                Logger.Info("Conteúdo Recebido Que gerou o erro que vem logo em seguida: " + mensagem.GetConteudoCru());
                Logger.Error(e);
            }

            return mensagem;
        }

        /// <summary>
        /// Used only when HabilitaEventoStatusViaBanco is true. Here the message already holds
        /// StatusAtualizacao items, so they go straight to listeners without touching the cache.
        /// </summary>
        private void ProcessarStatusDbRecebidos(MessageRabbitMQ mensagem)
        {
            try
            {
                bool.TryParse(ConfigurationManager.AppSettings["HabilitaEventoStatusViaBanco"], out bool statusPorBanco);
                if (statusPorBanco)
                {
                    var listaStatus = mensagem.GetConteudo<List<StatusAtualizacao>>();
                    if (listaStatus != null)
                        foreach (var item in listaStatus)
                            listeners?.ForEach(l =>
                            {
                                if (l == null) return;
                                l.AoAtualizarStatus(item);
                            });
                }
            }
            catch (Exception e)
            {
                Logger.Info("Conteúdo Recebido Que gerou o erro que vem logo em seguida: " + mensagem.GetConteudoCru());
                Logger.Error(e);
            }
        }
        
        /// <summary>
        /// Public, so it can be called from outside as well as by the queue handler. It maps the
        /// point into a PeriodicoAtualizacao and refreshes the cached position, speed and counters.
        /// </summary>
        public void EnviaPeriodico(TPontoPeriodico item)
        {
            var periodico = new PeriodicoAtualizacao
            {
                CodigoVeiculo = item.CodigoVeiculo,
                DataHoraHistorico = item.DataHora,
                Direcao = item.Direcao,
                Latitude = item.Latitude,
                Logradouro = item.Logradouro,
                Longitude = item.Longitude,
                Hodometro = item.Hodometro,
                Horimetro = item.Horimetro,
                Velocidade = item.Velocidade,
                SinalCelular = item.SinalCelular,
                SinalGps = item.SinalGPS,
                Parado = item.Parado,
                Tipo = item.Tipo,
                CodigoDispositivo = item.CodigoAVL,
                Observacao = item.Observacao
            };

            var veiculo = _consulta.CarregarVeiculoPeriodicoGrid(item.CodigoVeiculo);
            if (veiculo != null)
            {
                veiculo.DataHora = periodico.DataHoraHistorico;
                // The odometer is copied only when it has a value, so a point without one keeps
                // the last known reading.
                if (periodico.Hodometro.HasValue)
                    veiculo.Hodometro = (int)periodico.Hodometro.Value;
                veiculo.Horimetro = periodico.Horimetro;
                veiculo.Latitude = periodico.Latitude;
                veiculo.Longitude = periodico.Longitude;
                veiculo.Parado = periodico.Parado;
                veiculo.Velocidade = periodico.Velocidade;
            }
            else
            {
                // A vehicle that is not cached is logged as an error with the point's JSON.
                // Listeners are still notified below.
                Logger.Error(new Exception($"Veículo {item.CodigoVeiculo} não encontrado no cache para atulizar evento de periódicos. {item.ToJson()}."));
            }

            listeners?.ForEach(l =>
            {
                if (l == null) return;
                l.AoAtualizarPeriodico(periodico);
            });
        }

        /// <summary>
        /// Passes the list of pending alarms to listeners. On error, the message object itself is
        /// written to the info log.
        /// </summary>
        private object ProcessarAlarmesRecebidos(MensagemMQ mensagem)
        {
            try
            {
                var pendentes = mensagem.GetConteudo<List<NovoAlarme>>();

                listeners?.ForEach(l =>
                {
                    if (l == null) return;
                    l.AoReceberAlarmesPendentes(pendentes);
                });
            } catch (Exception ex)
            {
                Logger.Info($"Conteúdo Recebido Que gerou o erro que vem logo em seguida: {mensagem}");
                Logger.Error(ex);
            }

            return mensagem;
        }

        /// <summary>
        /// Public entry point for the PontosVeiculos subscription. Any failure, including a bad
        /// JSON package, is logged and swallowed so the subscription keeps running.
        /// </summary>
        public void ProcessarMensagemRecebida(MessageRabbitMQ mensagem)
        {
            try
            {
                var pacote = mensagem.GetConteudoCru().JsonToObject<PacoteVeiculo>();

                switch (pacote.Evento)
                {
                    // Several event types are accepted on purpose and ignored. A value not listed
                    // here also falls through without any action.
                    case TipoEventoVeiculo.NenhumDeFinido:
                        break;
                    case TipoEventoVeiculo.AlarmeNovo:
                        EnviaEventoAlarmeNovo(pacote);
                        break;
                    case TipoEventoVeiculo.AlarmeAtualizado:
                        EnviaEventoAlarmeAtualizado(pacote);
                        break;
                    case TipoEventoVeiculo.AlarmeExcluir:
                        break;
                    case TipoEventoVeiculo.VeiculoExcluir:
                        break;
                    case TipoEventoVeiculo.VeiculoRemover:
                        EnviaEventoRemoverVeiculos(pacote);
                        break;
                    case TipoEventoVeiculo.VeiculoAdicionar:
                        EnviaEventoNovosVeiculos(pacote);
                        break;
                    case TipoEventoVeiculo.VeiculoAtualizar:
                        EnviaEventoVeiculoAtualizado(pacote);
                        break;
                    case TipoEventoVeiculo.ChatOperacao:
                        EnviaEventoMensagemChatOperacao(pacote);
                        break;
                    case TipoEventoVeiculo.AtualizacaoAlarmes:
                        EnviaEventoAtualizacaoAlarme(pacote);
                        break;
                    case TipoEventoVeiculo.OperacoesAtualizadas:
                        EnviaEventoOperacoesAtualizadas(pacote);
                        break;
                    case TipoEventoVeiculo.RecarregarOperacoesVeiculos:
                        EnviaEventoRecarregarOperacoesVeiculos();
                        break;
                    case TipoEventoVeiculo.AtualizacaoAlarmesRFID:
                        break;
                    case TipoEventoVeiculo.ReprocessarAlarmes:
                        EnviaEventoReprocessamentoAlarmes(pacote);
                        break;
                    case TipoEventoVeiculo.QuantidadeAlarmesOperacao:
                        EnviaEventoQuantidadeAlarmesOperacao(pacote);
                        break;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        private void EnviaEventoQuantidadeAlarmesOperacao(PacoteVeiculo pacote)
        {
            // Parsed once, so every listener gets the same object.
            var quantidadeAlarmesOperacao = pacote.Mensagem.JsonToObject<QuantidadeAlarmesOperacao>();
            listeners?.ForEach(l =>
            {
                if (l == null) return;
                l.AoReceberQuantidadeAlarmesOperacao(quantidadeAlarmesOperacao);
            });
        }

        private void EnviaEventoReprocessamentoAlarmes(PacoteVeiculo pacote)
        {
            listeners?.ForEach(l =>
            {
                if (l == null) return;
                // Parsed inside the lambda, so each listener gets its own deserialized list. A
                // parse failure throws on the first listener and stops the rest.
                l.AoReceberReprocessamentoAlarmes(pacote.Mensagem.JsonToObject<IList<int>>());
            });
        }

        private void EnviaEventoRecarregarOperacoesVeiculos()
        {
            listeners?.ForEach(l =>
            {
                if (l == null) return;
                l.AoRecarregarOperacoesVeiculos();
            });
        }

        private void EnviaEventoOperacoesAtualizadas(PacoteVeiculo pacote)
        {
            // The operation catalogue is loaded again for each item. An operation code with no
            // match leaves DescricaoOperacao null.
            var lista = pacote.Mensagem.JsonToObject<List<NovaOperacaoVeiculo>>();

            foreach (var item in lista)
            {
                var operacoes = _consulta.CarregarOperacoes();
                item.DescricaoOperacao = operacoes.FirstOrDefault(x => x.Codigo == item.CodigoOperacao)?.Descricao;
            }

            listeners?.ForEach(l =>
            {
                if (l == null) return;
                l.AoAtualizacaoOperacoes(lista);
            });
        }

        private void EnviaEventoAtualizacaoAlarme(PacoteVeiculo pacote)
        {
            // The message must be a numeric company code. Convert.ToInt32 throws on other text,
            // and ProcessarMensagemRecebida catches that.
            var codEmp = Convert.ToInt32(pacote.Mensagem);
            var obj = _consulta.CarregarAtualizacaoAlarme(codEmp);

            listeners?.ForEach(l =>
            {
                if (l == null) return;
                l.AoAtualizacaoAlarme(obj, codEmp);
            });
        }

        private void EnviaEventoMensagemChatOperacao(PacoteVeiculo pacote)
        {
            listeners?.ForEach(l =>
            {
                if (l == null) return;
                l.AoAdicionarMensagemChatOperacao(pacote.Mensagem);
            });
        }

        private void EnviaEventoVeiculoAtualizado(PacoteVeiculo pacote)
        {
            listeners?.ForEach(l =>
            {
                if (l == null) return;
                // A fresh LinhaTabelaAtualInfo is deserialized for each listener, so one
                // listener's changes are not seen by the others.
                l.AoAtualizarVeiculo(pacote.Mensagem.JsonToObject<LinhaTabelaAtualInfo>());
            });
        }

        private void EnviaEventoNovosVeiculos(PacoteVeiculo pacote)
        {
            listeners?.ForEach(l =>
            {
                if (l == null) return;
                l.AoReceberVeiculos(pacote.Mensagem.JsonToObject<List<LinhaTabelaAtualInfo>>());
            });
        }

        private void EnviaEventoRemoverVeiculos(PacoteVeiculo pacote)
        {
            // Removals are forwarded only when BuscaLinhasBrabelix is false or missing.
            bool.TryParse(ConfigurationManager.AppSettings["BuscaLinhasBrabelix"], out bool buscaDadosLinhaImport);
            if (!buscaDadosLinhaImport)
            {
                // The message is a comma-separated list of vehicle codes. For example, "12,34"
                // becomes ["12","34"], and each listener gets its own copy from ToList.
                var veiculos = pacote.Mensagem.Split(',');
                listeners?.ForEach(l =>
                {
                    if (l == null) return;
                    l.AoRemoverVeiculos(veiculos.ToList());
                });
            }
        }

        private void EnviaEventoAlarmeAtualizado(PacoteVeiculo pacote)
        {
            listeners?.ForEach(l =>
            {
                if (l == null) return;
                l.AoAtualizarAlarme(pacote.Mensagem.JsonToObject<AlarmeVeiculoAtualizacao>());
            });
        }

        private void EnviaEventoAlarmeNovo(PacoteVeiculo pacote)
        {
            listeners?.ForEach(l =>
            {
                if (l == null) return;
                l.AoReceberAlarme(pacote.Mensagem.JsonToObject<AlarmeVeiculoAtualizacao>());
            });
        }

        /// <summary>
        /// Add does not check for duplicates, so a listener registered twice is notified twice.
        /// After Dispose the list is null, and registering does nothing. Copy-on-write under the
        /// lock: a dispatch in progress keeps iterating the list it started with.
        /// </summary>
        public void RegistrarListener(IBridgeDBClientListener listener)
        {
            lock (_lock)
            {
                if (listeners != null)
                    listeners = new List<IBridgeDBClientListener>(listeners) { listener };
            }
        }

        /// <summary>
        /// Works on a copy, like RegistrarListener. List.Remove drops only the first match, so a
        /// listener registered twice stays registered once.
        /// </summary>
        public void RemoverListener(IBridgeDBClientListener listener)
        {
            lock (_lock)
            {
                if (listeners == null)
                    return;
                var novos = new List<IBridgeDBClientListener>(listeners);
                novos.Remove(listener);
                listeners = novos;
            }
        }

        #endregion

        #region dispose

        /// <summary>
        /// SuppressFinalize stops the finalizer from running again once the managed cleanup has
        /// been done here.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        // Dispose(bool disposing) executes in two distinct scenarios.
        // If disposing equals true, the method has been called directly
        // or indirectly by a user's code. Managed and unmanaged resources
        // can be disposed.
        // If disposing equals false, the method has been called by the
        // runtime from inside the finalizer and you should not reference
        // other objects. Only unmanaged resources can be disposed.
        protected virtual void Dispose(bool disposing)
        {
            // Fields that might never be assigned are disposed with ?.. The rest are always
            // created by the constructor.
            if (disposing)
            {
                this.handler.Dispose();
                handlerAlarmes.Dispose();
                handlerPeriodicos?.Dispose();
                handlerStatus.Dispose();
                handlerReprocessamento.Dispose();
                this.handlerMotoristaEventosDb?.Dispose();
                this.handlerNotificacaoManutencao.Dispose();
                this.handlerPeriodicosMQ.Dispose();
                this.handlerLinhaEventosDb?.Dispose();
                handlerStatusDbMQ.Dispose();
                handlerAtualizarCache.Dispose();

                // Once the list is null, every listeners?. dispatch and RegistrarListener do
                // nothing.
                this.listeners = null;
                handlerAlarmes = null;
                handlerPeriodicos = null;
                handlerStatus = null;
                handlerReprocessamento = null;
            }
        }

        // Use C# destructor syntax for finalization code.
        // This destructor will run only if the Dispose method
        // does not get called.
        ~DBClientMQObservable()
        {
            // Do not re-create Dispose clean-up code here.
            // Calling Dispose(false) is optimal in terms of
            // readability and maintainability.
            Dispose(false);
        }

        #endregion
    }
}
