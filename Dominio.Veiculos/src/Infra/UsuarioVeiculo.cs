/*
 * Connects one SignalR user to the DBClientMQObservable singleton: the constructor registers this
 * object as a listener and UsuarioDesconectado removes it. Most events go to the
 * QueueTasks.Instance() queue. Periodic updates go to a queue owned by this user. Vehicle arrivals
 * and removals, line changes and driver changes run at once on the calling thread. Handlers read
 * and write the shared vehicle grid cache through IVeiculosConsultaServico, put a JSON payload in
 * a PacoteEvento, serialize it and send it to this ConnectionID. Most sends first check
 * _listaVeiculos, but many cache writes happen before that check, so each connected user's
 * listener repeats them.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using Contexto.Veiculos.Entidades;
using Dominio.Comum.Contratos.Aplicacao;
using Dominio.Veiculos.Contratos;
using Dominio.Veiculos.Contratos.Aplicacao;
using Dominio.Veiculos.Eventos;
using Dominio.Veiculos.ObjetoValor;
using Dominio.Veiculos.Enumeradores;
using Dominio.Operacao.ObjetoValor;
using InfraEstrutura;
using InfraEstrutura.SignalR;
using Contexto.Comum.Entidades;
using Dominio.Comum.ObjetoValor;
using FiltroUsuarioVeiculo = Contexto.Comum.Entidades.FiltroUsuarioVeiculo;
using NovaOperacaoVeiculo = Dominio.Veiculos.ObjetoValor.NovaOperacaoVeiculo;

namespace Dominio.Veiculos.Infra
{
    public class UsuarioVeiculo : UsuarioSignalR, IBridgeDBClientListener
    {
        /// <summary>
        /// Gives access to the shared grid cache (load and write back), to pending-alarm counts and
        /// to line lookups, so most handlers here read or change cached state through it.
        /// </summary>
        private readonly IVeiculosConsultaServico _veiculosConsulta;
        /// <summary>
        /// Operation codes for this user. ExecutarAcoes splits incoming operation changes by this
        /// list, and pending-alarm counts are loaded for it. When the list is null or empty,
        /// ExecutarAcoes sends nothing.
        /// </summary>
        private readonly List<int> _listaOperacoes;
        /// <summary>
        /// Vehicle codes this user may see. Almost every send calls Contains on this list first,
        /// which is a linear scan for each event.
        /// </summary>
        private readonly List<int> _listaVeiculos;
        /// <summary>
        /// A separate queue owned by this user, used only for periodic updates, apart from the
        /// shared QueueTasks instance used by the other events.
        /// </summary>
        private readonly QueueTasksPeriodicos queue;
        /// <summary>
        /// Static, so all UsuarioVeiculo instances share one lock. It makes
        /// ValidarQuantidadeAlarmesOperacao run for one user at a time, because that method changes
        /// the shared event object and a shared cache item.
        /// </summary>
        private static readonly object travaQuantidadeAlarmesOperacao = new object();

        /// <summary>
        /// Public and settable, but the constructor reads it at once to load NivelAcesso, so the
        /// value passed in must not be null.
        /// </summary>
        public IComumConsultaServico _comumConsulta { get; set; }
        public bool SemFiltro { get; set; }
        /// <summary>
        /// The user's company. Panic alerts and AoAtualizacaoAlarme messages go through only when
        /// the company of the alarm or message equals this value.
        /// </summary>
        public int CodigoEmpresa { get; set; }
        /// <summary>
        /// Nothing in this class sets it. While it is null, both AlarmeVeiculoAtualizacao handlers
        /// send nothing.
        /// </summary>
        public FiltroUsuarioVeiculo Filtro { get; set; }

        /// <summary>
        /// The constructor keeps both lists by reference, so if the caller later changes
        /// listaOperacoes or listaVeiculos, what this user receives changes too.
        /// </summary>
        public UsuarioVeiculo(int codigoUsuario, List<int> listaOperacoes, ISignalRController signalController, string connectionId, bool semFiltro, IVeiculosConsultaServico veiculosConsulta, IComumConsultaServico comumConsulta, int codigoEmpresa, List<int> listaVeiculos)
            : base(signalController, connectionId, codigoUsuario)
        {
            SemFiltro = semFiltro;
            _veiculosConsulta = veiculosConsulta;
            _comumConsulta = comumConsulta;
            _listaOperacoes = listaOperacoes;
            CodigoEmpresa = codigoEmpresa;
            _listaVeiculos = listaVeiculos;
            // NivelAcesso is declared on the base class. ValidarNovoAlarmesPendentes compares it
            // with each alarm's Nivel before sending a panic alert.
            NivelAcesso = _comumConsulta.GetNivelAcesso(codigoUsuario);

            // Created before Init registers the listener, so AoAtualizarPeriodico already has a
            // queue when the first events arrive.
            queue = new QueueTasksPeriodicos();

            // Registration comes last, so events reach this object only after every field,
            // including queue and NivelAcesso, has been set.
            Init();
        }

        private void Init()
        {
            // Adds this instance to the observable shared by the whole process. Only the
            // RemoverListener call in UsuarioDesconectado takes it back out.
            DBClientMQObservable.Instance().RegistrarListener(this);
        }

        /// <summary>
        /// Empty callbacks: connection, session and informational events send nothing to this user.
        /// </summary>
        public void AoConectar() { }
        public void AoDesconectar() { }

        /// <summary>
        /// Status updates are checked only against _listaVeiculos, with no Filtro or company check,
        /// unlike the alarm paths.
        /// </summary>
        public void AoAtualizarStatus(StatusAtualizacao st)
        {
            QueueTasks.Instance().Add(() => ValidaStatusAtualizacaoEnviar(st));
        }

        /// <summary>
        /// New alarms and alarm updates both go to the queue. Each queued method catches and logs
        /// its own exceptions, so a failing event does not escape into the queue.
        /// </summary>
        public void AoReceberAlarme(AlarmeVeiculoAtualizacao al)
        {
            QueueTasks.Instance().Add(() => ValidaAlarmeNovoVeiculoEnviar(al));
        }

        public void AoAtualizarAlarme(AlarmeVeiculoAtualizacao al)
        {
            QueueTasks.Instance().Add(() =>
            {
                ValidaAlarmeVeiculoEnviar(al);
            });
        }

        public void AoPerderSessao(string mensagem) { }
        public void AoReceberInformativo(string mensagem) { }
        /// <summary>
        /// Stops callbacks for this ConnectionID by detaching from the observable.
        /// </summary>
        public override void UsuarioDesconectado()
        {
            DBClientMQObservable.Instance().RemoverListener(this);
        }

        /// <summary>
        /// Queues one row update. AoReceberVeiculos queues the same work for a whole batch through
        /// EnviarAtualizacaoVeiculosLinhas.
        /// </summary>
        public void AoAtualizarVeiculo(LinhaTabelaAtualInfo atualizacao)
        {          
            QueueTasks.Instance().Add(() => EnviarAtualizacaoVeiculoLinha(atualizacao));            
        }

        public void AoAdicionarMensagemChatOperacao(string mensagem)
        {
            QueueTasks.Instance().Add(() => AdicionarMensagemChatOperacao(mensagem));            
        }

        /// <summary>
        /// ExecutarAcoes splits the changes into exclusions and insertions, based on
        /// _listaOperacoes.
        /// </summary>
        public void AoAtualizacaoOperacoes(List<NovaOperacaoVeiculo> list)
        {
            QueueTasks.Instance().Add(() => ExecutarAcoes(list));
        }

        

        public void AoReceberAlarmesPendentes(System.Collections.Generic.IList<Dominio.Veiculos.ObjetoValor.NovoAlarme> alarmes)
        {
            QueueTasks.Instance().Add(() => ValidarNovoAlarmesPendentes(alarmes));
        }

        /// <summary>
        /// The worker calls Distinct on the codes, so a repeated vehicle code is queried and sent
        /// only once.
        /// </summary>
        public void AoReceberReprocessamentoAlarmes(IList<int> veiculos)
        {
            QueueTasks.Instance().Add(() => ValidarReprocessamentoAlarmes(veiculos));
        }

        public void AoReceberNotificacaoManutencao(VeiculoEventoManutencao veiculo)
        {
            QueueTasks.Instance().Add(() => EnviarNotificacaoVeiculoManutencao(veiculo));
        }

        /// <summary>
        /// Queued like the other events, but the worker also takes the static lock, so counter
        /// changes are applied for one user at a time.
        /// </summary>
        public void AoReceberQuantidadeAlarmesOperacao(QuantidadeAlarmesOperacao quantidadeAlarmesOperacao)
        {
            QueueTasks.Instance().Add(() => ValidarQuantidadeAlarmesOperacao(quantidadeAlarmesOperacao));
        }

        /// <summary>
        /// Sent to this connection for any vehicle, with no _listaVeiculos or company check.
        /// </summary>
        private void EnviarNotificacaoVeiculoManutencao(VeiculoEventoManutencao veiculo)
        {
            try
            {
                _signalController.SendMessage(new PacoteEvento() { Tipo = TipoPacoteEventoUsuario.NotificacaoManutencao, Objeto = veiculo.ToJson() }.ToJson(), ConnectionID);
            }
            catch (Exception ex) 
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Gives the per-user queue an ExecuteAction that pairs the handler with its payload,
        /// instead of a lambda.
        /// </summary>
        public void AoAtualizarPeriodico(PeriodicoAtualizacao pe)
        {
            this.queue.Add(new ExecuteAction()
            {
                Acao = this.ValidarPeriodicoAtualizacaoEnviar,
                PeriodicoAtualizacao = pe
            });
        }

        /// <summary>
        /// New alarms go to a user who has a filter, when the vehicle exists in the grid cache
        /// and is in _listaVeiculos. The panic alert is further limited to the user's company.
        /// </summary>
        private void ValidaAlarmeNovoVeiculoEnviar(AlarmeVeiculoAtualizacao al)
        {
            try
            {
                if (Filtro != null)
                {
                    // The item loaded here also supplies veiculo.Identificador, which the panic
                    // packet below uses as the vehicle name.
                    var veiculo = _veiculosConsulta.CarregarVeiculoPeriodicoGrid(al.CodigoVeiculo);

                    if (veiculo != null && _listaVeiculos.Contains(al.CodigoVeiculo))
                    {
                        // AlarmeModelo is built with true on this path. The update path sends only
                        // the status instead.
                        _signalController.SendMessage(new PacoteEvento() { Codigo = al.CodigoVeiculo, CodigoAlarme = al.Codigo, Tipo = TipoPacoteEventoUsuario.AlarmeNovo, Objeto = new AlarmeModelo(al, true).ToJson() }.ToJson(), ConnectionID);

                        // The setting is read from AppSettings for each alarm. A missing key gives
                        // null, which Convert.ToBoolean turns into false, so panic alerts stay off
                        // until the key is set. A value other than true or false throws
                        // FormatException, which is caught below after the normal alarm packet has
                        // already gone out.
                        var habilitaAlarmePanico = Convert.ToBoolean(ConfigurationManager.AppSettings["HabilitaAlarmePanico"]);

                        if (al.AlarmePanico && habilitaAlarmePanico && al.CodigoEmpresa == CodigoEmpresa)
                        {
                            // Both timestamps use DataHoraAlarme when it has a value and
                            // DataHoraInsercao otherwise. DataHora is day/month/year for display;
                            // Data is the year-first form with a T and no offset.
                            var alarmePanico = new Dominio.Veiculos.ObjetoValor.AlarmePanico()
                            {
                                CodigoAlarme = al.Codigo,
                                CodigoAlarmeEvento = al.CodigoAlarmeEvento,
                                Alarme = al.DescricaoAlarme,
                                CodigoVeiculo = al.CodigoVeiculo,
                                Veiculo = veiculo.Identificador,
                                DataHora = al.DataHoraAlarme != null ? al.DataHoraAlarme.Value.ToString("dd/MM/yyyy HH:mm:ss") : al.DataHoraInsercao.ToString("dd/MM/yyyy HH:mm:ss"),
                                Data = al.DataHoraAlarme != null ? al.DataHoraAlarme.Value.ToString("yyyy-MM-ddTHH:mm:ss") : al.DataHoraInsercao.ToString("yyyy-MM-ddTHH:mm:ss")
                            };

                            if (_listaVeiculos.Contains(al.CodigoVeiculo))
                            {
                                _signalController.SendMessage(new PacoteEvento() { Codigo = al.CodigoVeiculo, Tipo = TipoPacoteEventoUsuario.AlarmePanico, Objeto = alarmePanico.ToJson() }.ToJson(), ConnectionID);
                            }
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
        /// Handles a change to an existing alarm. Only the status packet checks _listaVeiculos. The
        /// pending-count refresh and the panic check run for any vehicle found in the grid cache.
        /// </summary>
        private void ValidaAlarmeVeiculoEnviar(AlarmeVeiculoAtualizacao al)
        {
            try
            {
                if (Filtro != null)
                {
                    var veiculo = _veiculosConsulta.CarregarVeiculoPeriodicoGrid(al.CodigoVeiculo);

                    if (veiculo != null)
                    {
                        if (_listaVeiculos.Contains(al.CodigoVeiculo))
                        {
                            // Only the status is sent, inside an anonymous object, so the JSON has
                            // a single Status field.
                            _signalController.SendMessage(new PacoteEvento() { Codigo = al.CodigoVeiculo, CodigoAlarme = al.Codigo, Tipo = TipoPacoteEventoUsuario.Alarme, Objeto = new { al.Status }.ToJson() }.ToJson(), ConnectionID);
                        }

                        // Called directly on the same worker instead of being queued, so the
                        // pending count is reloaded right after the status change. That method
                        // does its own _listaVeiculos check.
                        ValidarReprocessamentoAlarmes(new List<int> { al.CodigoVeiculo });

                        var habilitaAlarmePanico = Convert.ToBoolean(ConfigurationManager.AppSettings["HabilitaAlarmePanico"]);
                        
                        // A panic alarm sends the same panic packet again on every update, not
                        // only when it is new.
                        if (al.AlarmePanico && habilitaAlarmePanico && al.CodigoEmpresa == CodigoEmpresa)
                        {
                            var alarmePanico = new Dominio.Veiculos.ObjetoValor.AlarmePanico()
                            {
                                CodigoAlarme = al.Codigo,
                                CodigoAlarmeEvento = al.CodigoAlarmeEvento,
                                Alarme = al.DescricaoAlarme,
                                CodigoVeiculo = al.CodigoVeiculo,
                                Veiculo = veiculo.Identificador,
                                DataHora = al.DataHoraAlarme != null ? al.DataHoraAlarme.Value.ToString("dd/MM/yyyy HH:mm:ss") : al.DataHoraInsercao.ToString("dd/MM/yyyy HH:mm:ss"),
                                Data = al.DataHoraAlarme != null ? al.DataHoraAlarme.Value.ToString("yyyy-MM-ddTHH:mm:ss") : al.DataHoraInsercao.ToString("yyyy-MM-ddTHH:mm:ss")
                            };

                            if (_listaVeiculos.Contains(al.CodigoVeiculo))
                            {
                                _signalController.SendMessage(new PacoteEvento() { Codigo = al.CodigoVeiculo, Tipo = TipoPacoteEventoUsuario.AlarmePanico, Objeto = alarmePanico.ToJson() }.ToJson(), ConnectionID);
                            }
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
        /// Any status for a vehicle in _listaVeiculos is forwarded as a StatusModelo.
        /// </summary>
        private void ValidaStatusAtualizacaoEnviar(StatusAtualizacao st)
        {
            try
            {
                if (_listaVeiculos.Contains(st.CodigoVeiculo))
                {
                    _signalController.SendMessage(new PacoteEvento() { Codigo = st.CodigoVeiculo, Tipo = TipoPacoteEventoUsuario.Status, Objeto = new StatusModelo(st).ToJson() }.ToJson(), ConnectionID);
                }                
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Runs from the per-user queue through ExecuteAction, not from QueueTasks.
        /// </summary>
        private void ValidarPeriodicoAtualizacaoEnviar(PeriodicoAtualizacao pe)
        {
            try
            {
                if (_listaVeiculos.Contains(pe.CodigoVeiculo))
                {
                    _signalController.SendMessage(new PacoteEvento() { Codigo = pe.CodigoVeiculo, Tipo = TipoPacoteEventoUsuario.Periodico, Objeto = new PeriodicoModelo(pe).ToJson() }.ToJson(), ConnectionID);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }            
        }

        /// <summary>
        /// Does two things: queues the row updates, and then writes the driver text and the
        /// VeiculoRemovido flag straight into the cache on the calling thread.
        /// </summary>
        public void AoReceberVeiculos(List<LinhaTabelaAtualInfo> novos)
        {
            QueueTasks.Instance().Add(() => EnviarAtualizacaoVeiculosLinhas(novos));
            
            // Loads the whole grid once and scans it for each incoming item by Identificador.
            // Several grid items can share an Identificador, and every one of them is updated.
            var lista = _veiculosConsulta.CarregarVeiculosPeriodicosGrid();
            novos.ForEach(item =>
            {
                var listaAtualizada = lista.Where(r => r.Identificador == item.IdentificadorVeiculo).ToList();
                if (listaAtualizada.Any())
                {
                    listaAtualizada.ForEach(x =>
                    {
                        // The driver is overwritten only when the incoming item has a
                        // registration. The new value comes from the incoming item.
                        if (!string.IsNullOrEmpty(item.MatriculaMotorista))
                            x.InfoOperacao.Motorista = item.MatriculaMotorista + " - " + item.Motorista;
                        // Clears the removal mark that AoRemoverVeiculos sets, so a vehicle that
                        // comes back appears again.
                        x.VeiculoRemovido = false;
                        _veiculosConsulta.AtualizarCacheVeiculoItemGrid(x);
                    });
                }                
            });           
        }      

        /// <summary>
        /// Runs on the calling thread. The grid is reloaded for every identifier, so removals made
        /// earlier in the loop are already in the cache when later identifiers are processed.
        /// </summary>
        public void AoRemoverVeiculos(List<string> veiculos)
        {
            try
            {
                foreach (var vei in veiculos)
                {
                    var lista = _veiculosConsulta.CarregarVeiculosPeriodicosGrid();

                    if(lista != null && lista.Any())
                    {
                        var listaAtualizada = lista.Where(r => r.Identificador == vei).ToList();
                        if (listaAtualizada.Any())
                        {
                            listaAtualizada.ForEach(x =>
                            {
                                // Replacing InfoOperacao with an empty LinhaTabelaAtualInfo drops
                                // the line, driver, collector and alarm counters that were cached
                                // for this vehicle.
                                x.InfoOperacao = new LinhaTabelaAtualInfo();
                                x.VeiculoRemovido = true;
                                _veiculosConsulta.AtualizarCacheVeiculoItemGrid(x);
                            });
                        }                        
                    }
                    
                    // Sent for every identifier, even when the grid is empty or has no match, and
                    // with no _listaVeiculos check. Objeto is the raw identifier string, not JSON.
                    _signalController.SendMessage(new PacoteEvento() { Tipo = TipoPacoteEventoUsuario.RemoverVeiculoLinha, Objeto = vei }.ToJson(), ConnectionID);                    
                }                
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Runs on the calling thread. The line label comes from the first Linha returned:
        /// "Identificador - Descricao" when Identificador is set, otherwise Descricao, or "" when
        /// that is null or no line is found.
        /// </summary>
        public void AoAtualizarLinha(VeiculoItemGrid itemGrid, bool trocouOperacao)
        {
            var codigoLinha = new List<int> { itemGrid.CodigoLinha };
            IEnumerable<Linha> lista = _veiculosConsulta.CarregarLinhasPorCodigo(codigoLinha);

            var descricaoLinha = "";
            // Example: Identificador "101" and Descricao "Centro" give "101 - Centro"; an empty
            // Identificador gives just "Centro".
            if (lista.Any())
                descricaoLinha = (!string.IsNullOrEmpty(lista.First().Identificador) ? lista.First().Identificador + " - " + lista.First().Descricao : lista.First().Descricao ?? "");

            var listaVeiculosGrid = _veiculosConsulta.CarregarVeiculosPeriodicosGrid();

            var listaAtualizada = listaVeiculosGrid.Where(r => r.Identificador == itemGrid.IdentificadorVeiculo).ToList();
            if (listaAtualizada.Any())
            {
                listaAtualizada.ForEach(x =>
                {                    
                    // The cached item's Motorista changes only when the incoming InfoOperacao has
                    // a driver. itemGrid.Motorista is preferred when it is set, and
                    // InfoOperacao.Motorista is used otherwise.
                    if (!string.IsNullOrEmpty(itemGrid.InfoOperacao.Motorista))
                        x.Motorista = !string.IsNullOrEmpty(itemGrid.Motorista) ? itemGrid.Motorista : itemGrid.InfoOperacao.Motorista;
                    _veiculosConsulta.AtualizarCacheVeiculoItemGrid(itemGrid);
                });
            }

            // The line packet and the optional operations packet go only to users who see this
            // vehicle.
            if (_listaVeiculos.Contains(itemGrid.CodigoVeiculo))
            {
                // CrachaMotorista prefers the top-level Motorista and falls back to
                // InfoOperacao.Motorista, the same rule EnviarAtualizacaoVeiculoLinha uses.
                _signalController.SendMessage(new PacoteEvento()
                {
                    Tipo = TipoPacoteEventoUsuario.AtualizarVeiculoLinha,
                    Objeto = new
                    {
                        descricaoLinha,
                        codLinha = itemGrid.CodigoLinha,
                        itemGrid.IdentificadorVeiculo,
                        itemGrid.InfoOperacao.IdentificadorLinha,
                        itemGrid.InfoOperacao.DescricaoLinha,
                        itemGrid.DescricaoOperacao,
                        CrachaMotorista = !string.IsNullOrEmpty(itemGrid.Motorista) ? itemGrid.Motorista : itemGrid.InfoOperacao.Motorista,
                        itemGrid.InfoOperacao.Cobrador,
                        itemGrid.InfoOperacao.QtdAlarmesInvalidos,
                        itemGrid.InfoOperacao.QtdAlarmesPendentes,
                        itemGrid.InfoOperacao.QtdAlarmesValidos,
                        itemGrid.InfoOperacao.CodigoLinhaTabela,
                        itemGrid.InfoOperacao.InconformidadeChegadaEnlaceVigente
                    }.ToJson()
                }.ToJson(), ConnectionID);

                // The operations list is sent again only when the caller reports an operation
                // change and the item has a description. It carries the grid items matched above,
                // so it is an empty list when no item matched.
                if (!string.IsNullOrEmpty(itemGrid.DescricaoOperacao) && trocouOperacao)
                {
                    _signalController.SendMessage(new PacoteEvento() { Tipo = TipoPacoteEventoUsuario.OperacoesInsercoesAtualizacoes, Objeto = listaAtualizada.ToJson() }.ToJson(), ConnectionID);
                }
            }
        }

        /// <summary>
        /// Sent to this connection for any vehicle, with no _listaVeiculos or company check, and
        /// the cache is not changed.
        /// </summary>
        public void AoAtualizarMotorista(VeiculoItemGrid itemGrid)
        {
            _signalController.SendMessage(new PacoteEvento()
            {
                Tipo = TipoPacoteEventoUsuario.AtualizarMotorista,
                Objeto = new
                {
                    Codigo = itemGrid.CodigoVeiculo,
                    Motorista = itemGrid.Motorista
                }.ToJson()
            }.ToJson(), ConnectionID);
        }

        /// <summary>
        /// Merges one LinhaTabelaAtualInfo into the first grid item with the same Identificador,
        /// writes the item back and sends it. The alarm counters, CodigoLinhaTabela and the
        /// nonconformity flag are copied every time a match is found.
        /// </summary>
        private void EnviarAtualizacaoVeiculoLinha(Dominio.Operacao.ObjetoValor.LinhaTabelaAtualInfo atualizacao)
        {
            try
            {
                var veiculosGrid = _veiculosConsulta.CarregarVeiculosPeriodicosGrid();

                if (veiculosGrid != null)
                {
                    var veiculoGrid = veiculosGrid.FirstOrDefault(v => v.Identificador == atualizacao.IdentificadorVeiculo);

                    if (veiculoGrid != null)
                    {
                        veiculoGrid.InfoOperacao.QtdAlarmesInvalidos = atualizacao.QtdAlarmesInvalidos;
                        veiculoGrid.InfoOperacao.QtdAlarmesPendentes = atualizacao.QtdAlarmesPendentes;
                        veiculoGrid.InfoOperacao.QtdAlarmesValidos = atualizacao.QtdAlarmesValidos;
                        veiculoGrid.InfoOperacao.CodigoLinhaTabela = atualizacao.CodigoLinhaTabela;
                        veiculoGrid.InfoOperacao.InconformidadeChegadaEnlaceVigente = atualizacao.InconformidadeChegadaEnlaceVigente;

                        // Operation fields change only for a positive code that is not an
                        // operation event. A null CodigoOperacao makes the > 0 comparison false,
                        // so GetValueOrDefault is never reached with null here.
                        if(atualizacao.CodigoOperacao > 0 && !atualizacao.EventoOperacao)
                        {
                            veiculoGrid.CodigoOperacao = atualizacao.CodigoOperacao.GetValueOrDefault();
                            veiculoGrid.DescricaoOperacao = atualizacao.DescricaoOperacao;
                            veiculoGrid.InfoOperacao.CodigoOperacao = atualizacao.CodigoOperacao.GetValueOrDefault();
                            veiculoGrid.InfoOperacao.DescricaoOperacao = atualizacao.DescricaoOperacao;
                        }

                        // For operation events, the line, collector and driver fields keep their
                        // cached values.
                        if (!atualizacao.EventoOperacao)
                        {
                            veiculoGrid.InfoOperacao.CodigoLinha = atualizacao.CodigoLinha;
                            veiculoGrid.InfoOperacao.IdentificadorLinha = atualizacao.IdentificadorLinha;
                            veiculoGrid.InfoOperacao.DescricaoLinha = atualizacao.DescricaoLinha;
                            veiculoGrid.InfoOperacao.Cobrador = atualizacao.Cobrador;
                            // As in AoReceberVeiculos, the driver text is registration + " - " +
                            // name, and an empty registration keeps the driver already cached.
                            if (!string.IsNullOrEmpty(atualizacao.MatriculaMotorista))
                                veiculoGrid.InfoOperacao.Motorista = atualizacao.MatriculaMotorista + " - " + atualizacao.Motorista;
                        }

                        // The cache is written for every matched vehicle, before the
                        // _listaVeiculos check and whatever its result.
                        _veiculosConsulta.AtualizarCacheVeiculoItemGrid(veiculoGrid);

                        var descricaoLinha = veiculoGrid.InfoOperacao.DescricaoLinha;

                        if (_listaVeiculos.Contains(veiculoGrid.CodigoVeiculo))
                        {
                            _signalController.SendMessage(new PacoteEvento
                            {
                                Tipo = TipoPacoteEventoUsuario.AtualizarVeiculoLinha,
                                Objeto = new
                                {
                                    descricaoLinha,
                                    codLinha = veiculoGrid.InfoOperacao.CodigoLinha,
                                    veiculoGrid.IdentificadorVeiculo,
                                    CodigoLinhaTabela = veiculoGrid.InfoOperacao.CodigoLinhaTabela,
                                    veiculoGrid.InfoOperacao.QtdAlarmesInvalidos,
                                    veiculoGrid.InfoOperacao.QtdAlarmesPendentes,
                                    veiculoGrid.InfoOperacao.QtdAlarmesValidos,
                                    veiculoGrid.InfoOperacao.InconformidadeChegadaEnlaceVigente,
                                    veiculoGrid.InfoOperacao.IdentificadorLinha,
                                    veiculoGrid.InfoOperacao.DescricaoLinha,
                                    veiculoGrid.InfoOperacao.DescricaoOperacao,
                                    CrachaMotorista = !string.IsNullOrEmpty(veiculoGrid.Motorista) ? veiculoGrid.Motorista : veiculoGrid.InfoOperacao.Motorista,
                                    veiculoGrid.InfoOperacao.Cobrador,
                                    veiculoGrid.InfoOperacao
                                }.ToJson()
                            }.ToJson(), ConnectionID);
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
        /// Applies the rows in order on the same worker. EnviarAtualizacaoVeiculoLinha catches its
        /// own exceptions, so one failing row does not stop the rest.
        /// </summary>
        private void EnviarAtualizacaoVeiculosLinhas(List<Dominio.Operacao.ObjetoValor.LinhaTabelaAtualInfo> novos)
        {
            foreach (var atualizacao in novos)
            {
                EnviarAtualizacaoVeiculoLinha(atualizacao);
            }
        }

        /// <summary>
        /// The chat text goes into Objeto as it is, without being serialized again.
        /// </summary>
        private void AdicionarMensagemChatOperacao(string mensagem)
        {
            try
            {
                _signalController.SendMessage(new PacoteEvento
                {
                    Tipo = TipoPacoteEventoUsuario.MensagemAdicionadaChatOperacao,
                    Objeto = mensagem
                }.ToJson(), ConnectionID);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// The company is checked before the work is queued, so messages for other companies are
        /// dropped on the caller's thread.
        /// </summary>
        public void AoAtualizacaoAlarme(AlarmesPendentes mensagem, int codigoEmpresa)
        {
            if(CodigoEmpresa == codigoEmpresa)
                QueueTasks.Instance().Add(() => AtualizacaoAlarme(mensagem));
        }

        private void AtualizacaoAlarme(AlarmesPendentes mensagem)
        {
            try
            {
                _signalController.SendMessage(new PacoteEvento
                {
                    Tipo = TipoPacoteEventoUsuario.AtualizacaoAlarme,
                    Objeto = mensagem.ToJson()
                }.ToJson(), ConnectionID);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Example: with _listaOperacoes {1,2} and changes for vehicle A (operation 1) and vehicle
        /// B (operation 3), B goes out as an exclusion, and A's grid item gets operation 1 and is
        /// sent only if A is in _listaVeiculos.
        /// </summary>
        private void ExecutarAcoes(List<NovaOperacaoVeiculo> list)
        {
            try
            {
                if (_listaOperacoes != null && _listaOperacoes.Count > 0)
                {
                    var listaExclusaoAtualizacao = list.Where(r => !_listaOperacoes.Contains(r.CodigoOperacao)).ToList();

                    // Exclusions are sent before the grid is loaded, so they go out even when the
                    // grid is empty, and they are not filtered by _listaVeiculos.
                    ExcluirOperacoesVeiculos(listaExclusaoAtualizacao);

                    var lista = _veiculosConsulta.CarregarVeiculosPeriodicosGrid();

                    if (lista != null && lista.Any())
                    {
                        var listaInsercaoAtualizacao = list.Where(r => _listaOperacoes.Contains(r.CodigoOperacao)).Select(x => x.CodigoVeiculo).ToList();
                        
                        if (listaInsercaoAtualizacao != null && listaInsercaoAtualizacao.Count > 0)
                        {
                            // Grid items are matched by CodigoVeiculo. When one vehicle has
                            // several changes, FirstOrDefault applies only the first one in list
                            // order.
                            var quais = lista.Where(r => listaInsercaoAtualizacao.Contains(r.CodigoVeiculo)).ToList();

                            // This only checks that the user has any vehicles at all. Cache
                            // updates happen for every matched vehicle, and the per-vehicle filter
                            // is applied afterwards in InserirAtualizarOperacoesVeiculos.
                            if (_listaVeiculos.Any())
                            {
                                quais.ForEach(x =>
                                {
                                    var operacaoAtualizado = list.FirstOrDefault(z => z.CodigoVeiculo == x.CodigoVeiculo);

                                    x.DescricaoOperacao = operacaoAtualizado.DescricaoOperacao;
                                    x.CodigoOperacao = operacaoAtualizado.CodigoOperacao;

                                    _veiculosConsulta.AtualizarCacheVeiculoItemGrid(x);
                                });

                                InserirAtualizarOperacoesVeiculos(quais);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        private void InserirAtualizarOperacoesVeiculos(List<VeiculoItemGrid> list)
        {
            try
            {
                // Keeps only this user's vehicles; an empty result sends nothing.
                list = list.Where(x => _listaVeiculos.Contains(x.CodigoVeiculo)).ToList();

                if (list != null && list.Count > 0)
                {
                    _signalController.SendMessage(new PacoteEvento() { Tipo = TipoPacoteEventoUsuario.OperacoesInsercoesAtualizacoes, Objeto = list.ToJson() }.ToJson(), ConnectionID);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// The incoming change objects are serialized as they are, with no lookup in the grid.
        /// </summary>
        private void ExcluirOperacoesVeiculos(List<NovaOperacaoVeiculo> list)
        {
            try
            {
                if (list != null && list.Count > 0)
                {
                    _signalController.SendMessage(new PacoteEvento() { Tipo = TipoPacoteEventoUsuario.OperacoesExlusoes, Objeto = list.ToJson() }.ToJson(), ConnectionID);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Empty, so reload requests send nothing to this user.
        /// </summary>
        public void AoRecarregarOperacoesVeiculos()
        {
        }
        /// <summary>
        /// For each alarm in each batch, reloads the vehicle's pending count for this user's
        /// operations and sends it, then checks whether a panic alert is due. The count is loaded
        /// even when the vehicle is not in _listaVeiculos.
        /// </summary>
        private void ValidarNovoAlarmesPendentes(System.Collections.Generic.IList<Dominio.Veiculos.ObjetoValor.NovoAlarme> alarmes)
        {
            try
            {
                foreach (var novoAlarme in alarmes)
                {
                    foreach (var alarme in novoAlarme.ListaDeAlarmesNovos)
                    {
                        // One query per alarm: a batch with three alarms for the same vehicle
                        // loads and sends the count three times, unlike
                        // ValidarReprocessamentoAlarmes, which removes duplicates.
                        var quantidadeAlarmes = _veiculosConsulta.CarregarQuantidadeAlarmesPendentesPorVeiculo(alarme.CodigoVeiculo, _listaOperacoes);

                        var veiculoQuantidadeAlarmes = new Dominio.Veiculos.ObjetoValor.VeiculoQuantidadeAlarmes
                        {
                            CodigoVeiculo = alarme.CodigoVeiculo,
                            QuantidadePendentes = quantidadeAlarmes
                        };

                        if (_listaVeiculos.Contains(alarme.CodigoVeiculo))
                        {
                            _signalController.SendMessage(new PacoteEvento
                            {
                                Codigo = alarme.CodigoVeiculo,
                                Tipo = TipoPacoteEventoUsuario.QuantidadeAlarmesPendentes,
                                Objeto = veiculoQuantidadeAlarmes.ToJson()
                            }.ToJson(), ConnectionID); 
                        }

                        //ALARME DE PÂNICO

                        var habilitaAlarmePanico = Convert.ToBoolean(ConfigurationManager.AppSettings["HabilitaAlarmePanico"]);
                        
                        // Unlike the other panic paths, the company check here loads the vehicle
                        // from the grid cache. A vehicle missing from the cache gets no panic
                        // alert, and the remaining alarms in this batch are still processed.
                        if (alarme.AlarmePanico && habilitaAlarmePanico && _veiculosConsulta.CarregarVeiculoPeriodicoGrid(alarme.CodigoVeiculo)?.CodigoEmpresa == CodigoEmpresa)
                        {
                            // On this path the vehicle name comes from the alarm itself, not from
                            // the grid item, and the single DataHora value feeds both text
                            // formats.
                            var alarmePanico = new Dominio.Veiculos.ObjetoValor.AlarmePanico
                            {
                                CodigoAlarme = alarme.Codigo,
                                CodigoAlarmeEvento = alarme.CodigoAlarmeEvento,
                                Alarme = alarme.Descricao,
                                CodigoVeiculo = alarme.CodigoVeiculo,
                                Veiculo = alarme.Veiculo,
                                DataHora = alarme.DataHora.ToString("dd/MM/yyyy HH:mm:ss"),
                                Data = alarme.DataHora.ToString("yyyy-MM-ddTHH:mm:ss")
                            };

                            // Among the panic paths, only this one checks the access level. With
                            // NivelAcesso 2, an alarm of Nivel 1 is dropped and alarms of Nivel 2
                            // or 3 are sent.
                            if (NivelAcesso <= alarme.Nivel)
                            {
                                if (_listaVeiculos.Contains(alarme.CodigoVeiculo))
                                {
                                    _signalController.SendMessage(new PacoteEvento() { Codigo = alarme.CodigoVeiculo, Tipo = TipoPacoteEventoUsuario.AlarmePanico, Objeto = alarmePanico.ToJson() }.ToJson(), ConnectionID);
                                }
                            }                            
                        }
                    }
                }               
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }


        private void ValidarReprocessamentoAlarmes(IList<int> veiculos)
        {
            try
            {
                // Distinct means that codes {5, 5, 7} load and send counts for 5 and 7 once each.
                foreach (var veiculo in veiculos.Distinct())
                {
                    // The count is limited to _listaOperacoes, so users with different operations
                    // can get different counts for the same vehicle.
                    var quantidadeAlarmes = _veiculosConsulta.CarregarQuantidadeAlarmesPendentesPorVeiculo(veiculo, _listaOperacoes);

                    var veiculoQuantidadeAlarmes = new Dominio.Veiculos.ObjetoValor.VeiculoQuantidadeAlarmes
                    {
                        CodigoVeiculo = veiculo,
                        QuantidadePendentes = quantidadeAlarmes
                    };

                    if (_listaVeiculos.Contains(veiculo))
                    {
                        _signalController.SendMessage(new PacoteEvento
                        {
                            Codigo = veiculo,
                            Tipo = TipoPacoteEventoUsuario.QuantidadeAlarmesPendentes,
                            Objeto = veiculoQuantidadeAlarmes.ToJson()
                        }.ToJson(), ConnectionID);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        private void ValidarQuantidadeAlarmesOperacao(QuantidadeAlarmesOperacao quantidadeAlarmesOperacao)
        {
            // Every listener gets the same event object, and the listeners handle it one at a time.
            lock (travaQuantidadeAlarmesOperacao)
            try
            {
                // Finds the cached grid item for the vehicle; the counter changes below are made
                // directly on that shared item.
                var veiculoItemGrid = _veiculosConsulta.CarregarVeiculosPeriodicosGrid().FirstOrDefault(v => v.CodigoVeiculo == quantidadeAlarmesOperacao.CodigoVeiculo);

                switch (quantidadeAlarmesOperacao.StatusNovo)
                {
                    case "F":
                    case "A":
                        if (quantidadeAlarmesOperacao.StatusAntigo.Equals("I"))
                        {
                            // The > 0 check only keeps the old counter from going below zero. The
                            // increment still happens, so invalid 0 and valid 4 become invalid 0
                            // and valid 5.
                            if (veiculoItemGrid.InfoOperacao.QtdAlarmesInvalidos > 0)
                                veiculoItemGrid.InfoOperacao.QtdAlarmesInvalidos--;

                            veiculoItemGrid.InfoOperacao.QtdAlarmesValidos++;
                        }
                        else if (quantidadeAlarmesOperacao.StatusAntigo.Equals("P"))
                        {
                            if (veiculoItemGrid.InfoOperacao.QtdAlarmesPendentes > 0)
                                veiculoItemGrid.InfoOperacao.QtdAlarmesPendentes--;

                            veiculoItemGrid.InfoOperacao.QtdAlarmesValidos++;
                        }
                        break;
                    case "I":
                        if (quantidadeAlarmesOperacao.StatusAntigo.Equals("F") || quantidadeAlarmesOperacao.StatusAntigo.Equals("A"))
                        {
                            if (veiculoItemGrid.InfoOperacao.QtdAlarmesValidos > 0)
                                veiculoItemGrid.InfoOperacao.QtdAlarmesValidos--;

                            veiculoItemGrid.InfoOperacao.QtdAlarmesInvalidos++;
                        }
                        else if (quantidadeAlarmesOperacao.StatusAntigo.Equals("P"))
                        {
                            if (veiculoItemGrid.InfoOperacao.QtdAlarmesPendentes > 0)
                                veiculoItemGrid.InfoOperacao.QtdAlarmesPendentes--;

                            veiculoItemGrid.InfoOperacao.QtdAlarmesInvalidos++;
                        }
                        break;
                    default:
                        break;
                }

                // The first listener moves the shared counters; the event's old status then becomes
                // the new one, so the next listeners leave them as they are and only send them.
                quantidadeAlarmesOperacao.StatusAntigo = quantidadeAlarmesOperacao.StatusNovo;

                // The cache is written before the permission check, by every user's listener.
                _veiculosConsulta.AtualizarCacheVeiculoItemGrid(veiculoItemGrid);

                // Only the send checks _listaVeiculos, and it sends the whole grid item rather
                // than just the counters.
                if (_listaVeiculos.Contains(veiculoItemGrid.CodigoVeiculo))
                {
                    _signalController.SendMessage(new PacoteEvento
                    {
                        Codigo = veiculoItemGrid.CodigoVeiculo,
                        Tipo = TipoPacoteEventoUsuario.QuantidadeAlarmesOperacao,
                        Objeto = veiculoItemGrid.ToJson()
                    }.ToJson(), ConnectionID);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

    }
}
