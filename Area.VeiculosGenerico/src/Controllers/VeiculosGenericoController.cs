/*
 * MVC controller for the vehicle-monitoring area. Most actions return JSON strings built from view
 * models: the vehicle grid, its filters, marker and operation settings, location search and
 * passage queries. Index and RelatorioControlePassagem render views instead. Each request gets the
 * current user from Membership.GetUser cast to UsuarioMembership, and that user's ListaVeiculos
 * and ListaOperacoes limit what is returned. IndexVeiculo resets the user's FiltroVeiculo and
 * attaches it to the SignalR connection. The two ManterConfiguracoes actions copy that filter,
 * change a few fields and persist it through the command service, so they expect IndexVeiculo to
 * have run first.
 */
using Area.Comum.Models;
using Area.VeiculosGenerico.Helpers;
using Area.VeiculosGenerico.Models;
using Area.VeiculosGenerico.Util;
using Area.VeiculosGenerico.ViewModel;
using AutoMapper;
using Contexto.Comum.Entidades;
using Contexto.VeiculosGenerico.Entidades;
using Dominio.Comum.Contratos.Aplicacao;
using Dominio.Comum.Especificacao.Usuarios;
using Dominio.Comum.ObjetoValor;
using Dominio.VeiculosGenerico.Contratos.Aplicacao;
using Dominio.VeiculosGenerico.Entidades;
using Dominio.VeiculosGenerico.Enumeradores;
using Dominio.VeiculosGenerico.Especificacao.Comadas;
using Dominio.VeiculosGenerico.Especificacao.Comparadores;
using Dominio.VeiculosGenerico.Especificacao.HistoricoVeiculoPeriodicoSensor;
using Dominio.VeiculosGenerico.Eventos;
using Dominio.VeiculosGenerico.ObjetoValor;
using Dominio.VeiculosGenerico.Servicos;
using InfraEstrutura;
using InfraEstrutura.Acesso;
using InfraEstrutura.Geral;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using Area.Comum.Util;
using InfraEstrutura.SignalR;
using ItemSelecionavel = Dominio.VeiculosGenerico.ObjetoValor.ItemSelecionavel;

namespace Area.VeiculosGenerico.Controllers
{
    /// <summary>
    /// Every action requires an authenticated user except AtualizarCacheVeiculos, which overrides
    /// this with AllowAnonymous.
    /// </summary>
    [Authorize]
    public class VeiculosGenericoController : Controller
    {
        #region Construtores

        /// <summary>
        /// Read-side service behind the grid, filters, setor and referencia lookups, passages and
        /// the cache refresh in AtualizarCacheVeiculos.
        /// </summary>
        private readonly IVeiculosGenericoConsultaServico _veiculosConsulta;
        /// <summary>
        /// Write-side service that persists the user's vehicle filter and logs alarm notifications.
        /// </summary>
        private readonly IVeiculosGenericoComandoServico _veiculosComando;
        /// <summary>
        /// Used only by the address lookup in CarregarLocalidadeEndereco.
        /// </summary>
        private readonly IComumConsultaServico _servicoConsulta;
        /// <summary>
        /// Cache read with keys built from the company code to get ConfiguracoesGeraisCache, which
        /// supplies the map key and the geocoding choice.
        /// </summary>
        private readonly ICache cache;

        public VeiculosGenericoController(IVeiculosGenericoConsultaServico veiculosConsulta, IVeiculosGenericoComandoServico veiculosComando
                                         , IComumConsultaServico comumServico, ICache cache)
        {
            _veiculosConsulta = veiculosConsulta;
            _veiculosComando = veiculosComando;
            _servicoConsulta = comumServico;
            this.cache = cache;
        }

        #endregion

        #region Actions

        /// <summary>
        /// Renders the page shell; the client later fetches its data through the JSON actions
        /// below.
        /// </summary>
        public ActionResult Index(string Visao, string Acao, string Data)
        {
            // Turns null or blank into an empty string so the view model never carries null.
            Acao = string.IsNullOrWhiteSpace(Acao) ? string.Empty : Acao;
            // Any non-blank value is replaced by "Veiculos"; blank becomes an empty string, so the
            // caller's text itself is never passed on.
            Visao = string.IsNullOrWhiteSpace(Visao) ? string.Empty : "Veiculos";
            
            //Configurações de GMT usado na pagina de historico/operacao do monitoramento de veiculos
            bool.TryParse(ConfigurationManager.AppSettings["UsarGMTHistorico"], out var usarGmTHistorico);
            // Null when the membership user is not a UsuarioMembership; configUsuario then stays
            // null and the global map key is used.
            var usuario = System.Web.Security.Membership.GetUser() as UsuarioMembership;
            ConfiguracoesGeraisCache configUsuario = null;
            if (usuario != null)
            {
                var key = ConfiguracoesGeraisCache.KeyConfiguracaoGerais(usuario.CodigoEmpresa);
                configUsuario = this.cache.Carregar<ConfiguracoesGeraisCache>(key);
            }
            // TryParse leaves false when the setting is missing or unparsable; bool.ToString gives
            // "True"/"False", so ToLower turns it into a JavaScript literal.
            ViewBag.UsarGMTOperacao = usarGmTHistorico.ToString().ToLower();
            // The company-specific key from the cache wins; ConfiguracoesGerais.GetKeyMap is the
            // fallback when there is no user or no cache entry.
            ViewBag.ChaveMapa = configUsuario != null ? configUsuario.Key : ConfiguracoesGerais.GetKeyMap();

            // Hands the normalized view, action and the raw Data string to the view.
            var viewModel = new DetalhesRequest() { View = Visao, Action = Acao, Data = Data };
            return View(viewModel);
        }

        [HttpGet]
        public string IndexVeiculo(string connectionID)
        {
            // Dereferenced without a null check, so this action expects the current user to be a
            // UsuarioMembership.
            var usuario = System.Web.Security.Membership.GetUser() as UsuarioMembership;
            var listaVeiculos = usuario.ListaVeiculos;
            var listaOperacoes = usuario.ListaOperacoes;
            // When the user has no control groups this is an empty list, so every GrupoControle
            // entry is removed from the vehicles further down.
            var codigosGruposControles = (usuario.UsuarioGruposControles?.Select(x => x.CodigoGrupoControle))?.ToList() ?? new List<int>();
            var viewModel = new GridVeiculosViewModel();
            var alarmesResumo = _veiculosConsulta.CarregarVeiculosOperacoesAlarmesPendentes();
            // The next step keeps a vehicle only if its code is in ListaVeiculos and it shares at
            // least one linked operation with ListaOperacoes. Example: a vehicle with operations
            // {3, 5} and user operations {5} stays.
            var veiculosGrade = _veiculosConsulta.CarregarVeiculosPeriodicosGrid().ToList();
            //Exibir veiculos do usuario
            veiculosGrade = veiculosGrade.Where(v => listaVeiculos.Contains(v.CodigoVeiculo) && listaOperacoes.Any(op => v.OperacoesVinculadasVeiculo.Select(vop => vop.CodigoOperacao).Contains(op))).ToList();
            // Runs on the already filtered list, so drivers are looked up only for visible
            // vehicles.
            _veiculosConsulta.PopularMotorista(veiculosGrade);
            // Maintenance is requested only for the codes that survived the filter.
            var manutencaos = _veiculosConsulta.CarregarManutencaoVeiculo(veiculosGrade.Select(x => x.CodigoVeiculo).ToList());

            veiculosGrade.ForEach(x =>
            {
                // Because the vehicle passed the operation filter, at least one operation remains
                // after this trim; the comparer drops duplicates.
                x.OperacoesVinculadasVeiculo = x.OperacoesVinculadasVeiculo.Where(z => listaOperacoes.Contains(z.CodigoOperacao)).Distinct(ComparadorOperacaoVinculadaVeiculo.Instance).ToList();
                // Control groups the user does not belong to are removed.
                x.GrupoControle = x.GrupoControle.Where(z => codigosGruposControles.Contains(z.CodigoGrupoControle)).ToList();
                // Only the first maintenance record per vehicle is used.
                var manutencao = manutencaos.FirstOrDefault(y => y.CodigoVeiculo == x.CodigoVeiculo);
                if (manutencao != null)
                {
                    // An empty maintenance or reserve text leaves the vehicle's current value in
                    // place.
                    x.Manutencao = string.IsNullOrEmpty(manutencao.Manutencao) ? x.Manutencao : manutencao.Manutencao;
                    x.Reserva = string.IsNullOrEmpty(manutencao.Reserva) ? x.Reserva : manutencao.Reserva;
                }
            });

            // Each parallel worker writes only its own vehicle's count. The count comes from the
            // first summary row for that vehicle in one of the user's operations, not a sum. With
            // rows for operation 3 (2 pending) and operation 5 (4 pending), whichever comes first
            // is taken; with no match it is 0.
            if (alarmesResumo != null && alarmesResumo.Any())
                veiculosGrade.AsParallel().ForAll(va => va.QuantidadeAlarmesPendentes = alarmesResumo.FirstOrDefault(r => r.CodigoVeiculo == va.CodigoVeiculo && listaOperacoes.Contains(r.CodigoOperacao))?.TotalAlarmesPendentes ?? 0);

            // With no vehicles, VeiculosGrid keeps whatever value GridVeiculosViewModel gave it.
            if (veiculosGrade.Any())
                viewModel.Data.VeiculosGrid = veiculosGrade;

            // Tag is compared with the enum member's hash code, which for an int-backed enum is
            // its numeric value.
            viewModel.ExibeAlarmes = usuario.PermissoesUsuario.Any(permissao => permissao.Tag == PermissoesVeiculos.ControlarListaAlarme.GetHashCode());

            viewModel.ExibeDetalhes = usuario.PermissoesUsuario.Any(permissao => permissao.Tag == PermissoesVeiculos.ControlarListaDetalhes.GetHashCode());

            // Must run after the user is known; it overwrites the user's FiltroVeiculo and links
            // it to the SignalR connection.
            CarregarFiltrosVeiculos(viewModel, usuario, connectionID);

            // Sensors are loaded for the whole company, not filtered by vehicle.
            viewModel.Data.Sensores = this._veiculosConsulta.CarregarSensoresPorEmpresa(usuario.CodigoEmpresa);

            return viewModel.ToJson();
        }

        [HttpGet]
        public string Alarmes()
        {
            var veiculos = new List<VeiculoAlarme>()
            {
                new VeiculoAlarme() { Codigo = 1, Bairro = "Teste 1"}
            };
            var viewModel = new GridAlarmesViewModel()
            {
                Data = new VeiculosAlarmesModel() { Alarmes = veiculos }
            };

            return viewModel.ToJson();
        }

        /// <summary>
        /// Wraps the column list from GerarListaEnumeradores in the tool view model.
        /// </summary>
        [HttpGet]
        public string ColunasVisiveis()
        {
            var itens = GerarListaEnumeradores.ListaColunasVisiveis(true);
            var viewModel = new FerramentaColunasVisiveis()
            {
                Data = itens
            };

            return viewModel.ToJson();
        }

        /// <summary>
        /// Data is always an empty list.
        /// </summary>
        [HttpGet]
        public string NovoFiltroVeiculos()
        {
            var viewModel = new NovoFiltroVeiculosViewModel()
            {
                Data = new List<ItemSelecionavel>()
            };

            return viewModel.ToJson();
        }

        /// <summary>
        /// Returns marker settings that mix fixed values with the stored filter (see
        /// SetarConfiguracoesZoomMarker).
        /// </summary>
        [HttpGet]
        public string ConfiguracoesVeiculosMarkers()
        {
            var configuracoes = new ConfiguracoesVeiculosModel();
            SetarConfiguracoesZoomMarker(configuracoes);

            return configuracoes.ToJson();
        }

        [HttpGet]
        public string ControlePassagem()
        {
            var usuario = System.Web.Security.Membership.GetUser() as UsuarioMembership;
            // Permissions depend only on the user type code; the user is dereferenced without a
            // null check.
            var permissoesControlePassagem = _veiculosConsulta.CarregarPermissoesControlePassagemTipoUsuario(usuario.TipoUsuario.Codigo);

            var viewModel = new ControlePassagemModel();

            viewModel.Data = permissoesControlePassagem;

            return viewModel.ToJson();
        }

        [HttpGet]
        public string ConfiguracoesOperacoes()
        {
            var configuracoes = new ConfiguracoesOperacoesVeiculosModel();
            SetarOperacoesFerramentas(configuracoes);

            return configuracoes.ToJson();
        }

        /// <summary>
        /// Rebuilds the stored filter: every field is copied from the user's FiltroVeiculo except
        /// the four marker fields, which come from the post. ZoomClicar is stored as "T" or "F".
        /// FiltroVeiculo must already be set, as CarregarFiltrosVeiculos does.
        /// </summary>
        [HttpPost]
        public string ManterConfiguracoesVeiculosMarkers(ConfiguracoesVeiculosViewModel configuracoes)
        {
            var usuario = System.Web.Security.Membership.GetUser() as UsuarioMembership;

            var filtro = new FiltroUsuarioVeiculo()
            {
                DataHora = usuario.FiltroVeiculo.DataHora,
                Veiculos = usuario.FiltroVeiculo.Veiculos,
                Operacoes = usuario.FiltroVeiculo.Operacoes,
                Dispositivos = usuario.FiltroVeiculo.Dispositivos,
                QtdDiasAnteriores = usuario.FiltroVeiculo.QtdDiasAnteriores,
                StatusAlarme = usuario.FiltroVeiculo.StatusAlarme,
                OperacoesCores = usuario.FiltroVeiculo.OperacoesCores,
                ZoomMarkers = configuracoes.ZoomMarkers,
                QtdMarkers = configuracoes.QtdMarkers,
                ZoomClicar = configuracoes.ZoomClicar ? "T" : "F",
                QtdDeslize = configuracoes.QtdDeslize,
                TiposAlarmesTelemetria = string.Empty
            };

            // The alarm types are stored as JSON only when there is at least one; otherwise the
            // empty string set above is kept.
            if (usuario.FiltroVeiculo.OperacoesAlarmes != null && usuario.FiltroVeiculo.OperacoesAlarmes.Count > 0)
                filtro.TiposAlarmesTelemetria = usuario.FiltroVeiculo.OperacoesAlarmes.ToJson();

            // The result is always an empty string, whether or not the save succeeds.
            return EnviarConfiguracoes(filtro, usuario);
        }

        [HttpPost]
        public string ManterConfiguracoesVeiculosOperacoes(IEnumerable<ItemSelecionavel> operacoes)
        {
            var usuario = System.Web.Security.Membership.GetUser() as UsuarioMembership;

            var filtro = new FiltroUsuarioVeiculo()
            {
                DataHora = usuario.FiltroVeiculo.DataHora,
                Veiculos = usuario.FiltroVeiculo.Veiculos,
                Operacoes = usuario.FiltroVeiculo.Operacoes,
                Dispositivos = usuario.FiltroVeiculo.Dispositivos,
                QtdDiasAnteriores = usuario.FiltroVeiculo.QtdDiasAnteriores,
                StatusAlarme = usuario.FiltroVeiculo.StatusAlarme,
                OperacoesCores = operacoes.ToJson(),
                ZoomMarkers = usuario.FiltroVeiculo.ZoomMarkers,
                QtdMarkers = usuario.FiltroVeiculo.QtdMarkers,
                ZoomClicar = usuario.FiltroVeiculo.ZoomClicar,
                QtdDeslize = usuario.FiltroVeiculo.QtdDeslize,
                TiposAlarmesTelemetria = string.Empty
            };

            if (usuario.FiltroVeiculo.OperacoesAlarmes != null && usuario.FiltroVeiculo.OperacoesAlarmes.Count > 0)
                filtro.TiposAlarmesTelemetria = usuario.FiltroVeiculo.OperacoesAlarmes.ToJson();

            return EnviarConfiguracoes(filtro, usuario);
        }

        [HttpPost]
        public string AcaoVisualizarDetalhes(int CodigoVeiculo, int CodigoAlarmeEvento)
        {
            return string.Empty;
        }

        [HttpGet]
        public string CarregarPermissaoChat()
        {
            // Returns the raw setting text without parsing it; "false" only when the key is
            // missing.
            var ret = ConfigurationManager.AppSettings["PossuiAcessoChat"];
            return (ret ?? "false");
        }

        [HttpPost]
        public string LogarNotificacaoAlarme(int CodigoVeiculo, int CodigoAlarmeEvento)
        {
            var user = System.Web.Security.Membership.GetUser();
            if (user is UsuarioMembership usuario)
            {
                // The time is captured now so the log records when the request arrived, not when
                // the queued job runs.
                var dt = DateTime.Now;
                Action method = () =>
                 {
                     try
                     {
                         _veiculosComando.LogarNotificacaoAlarme(CodigoVeiculo, CodigoAlarmeEvento, usuario.CodigoUsuario, dt);
                     }
                     catch (Exception err)
                     {
                         // Errors in the background job are only logged, because nothing awaits
                         // it.
                         Logger.Error(err);
                     }
                 };

                // The write runs later on the shared task queue; the popup removal below does not
                // wait for it.
                QueueTasks.Instance().Add(method); //salva log de abertura do alerta

                //ENVIAR Fechamentos dos pop
                SetarEventoFechamentoPopups(CodigoVeiculo, CodigoAlarmeEvento);
            }
            return string.Empty;
        }

        #endregion Actions

        #region Métodos Auxiliares

        /// <summary>
        /// Resets the user's vehicle filter to defaults on every grid load, pushes it to the
        /// SignalR connection and builds the filter view model. Marker settings in the filter are
        /// not touched.
        /// </summary>
        private void CarregarFiltrosVeiculos(GridVeiculosViewModel viewModel, UsuarioMembership usuario, string connectionID)
        {
            viewModel.Data.Filtros.FiltrosDisponiveis = _veiculosConsulta.CarregarFiltrosDisponiveisVeiculos();
            // Replaces whatever status list the service returned with one generated from the
            // enumerators.
            viewModel.Data.Filtros.FiltrosDisponiveis.StatusAlarmes = GerarListaDeEnumeradores.ListaFiltroStatusAlarmesVeiculos();

            if (usuario.FiltroVeiculo == null)
                usuario.FiltroVeiculo = new FiltroUsuarioVeiculo();

            // End of the current day; a request at 14:05 gives 23:59:59 of the same date.
            usuario.FiltroVeiculo.DataHora = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 23, 59, 59);
            usuario.FiltroVeiculo.QtdDiasAnteriores = 0;
            // Dispositivos, Veiculos and Operacoes are cleared and status "2" is forced, so a new
            // grid load starts with these filters reset.
            usuario.FiltroVeiculo.StatusAlarme = "2";
            usuario.FiltroVeiculo.Dispositivos = string.Empty;
            usuario.FiltroVeiculo.Veiculos = string.Empty;
            usuario.FiltroVeiculo.Operacoes = string.Empty;
            // An empty JSON array is turned into an empty string, so SetarOperacoesFiltroGrid
            // skips deserializing it.
            if (usuario.FiltroVeiculo.OperacoesCores == null || usuario.FiltroVeiculo.OperacoesCores.Trim().Equals("[]"))
                usuario.FiltroVeiculo.OperacoesCores = string.Empty;

            // Registry lookup is done twice; the filter is attached only when a connection ID is
            // given and that connection is registered.
            if (!string.IsNullOrWhiteSpace(connectionID) && (UsuarioVeiculoSignal)(object)UsuariosSingalROnline.Instance(TipoPersistenteConnection.VeiculoPeriodico).Get(connectionID) != null)
                ((UsuarioVeiculoSignal)(object)UsuariosSingalROnline.Instance(TipoPersistenteConnection.VeiculoPeriodico).Get(connectionID)).Filtro = usuario.FiltroVeiculo;

            // The client is limited to 3 previous days.
            viewModel.Data.Filtros.FiltrosViewModel = new FiltrosVeiculosViewModel(usuario.FiltroVeiculo)
            {
                QtdDiasMax = 3
            };

            // Depends on FiltrosDisponiveis being loaded above.
            SetarOperacoesFiltroGrid(viewModel, usuario);
        }

        /// <summary>
        /// Keeps only available operations whose Value equals the text of one of the user's
        /// operation codes, then overlays SecondValue from the saved OperacoesCores. Example: user
        /// {3, 5}, available "3", "4", "5" leaves "3" and "5". A saved entry {Value "5",
        /// SecondValue "A"} gives "5" the value "A", while "3" keeps its own.
        /// </summary>
        private void SetarOperacoesFiltroGrid(GridVeiculosViewModel viewModel, UsuarioMembership usuario)
        {
            var operacoesUsuario = new List<string>();
            var operacoes = new List<ItemSelecionavel>();

            operacoesUsuario = usuario.ListaOperacoes.Select(x => x.ToString()).ToList();
            // When no operations are available the empty list is assigned below.
            if (viewModel.Data.Filtros.FiltrosDisponiveis.Operacoes != null)
                operacoes = viewModel.Data.Filtros.FiltrosDisponiveis.Operacoes.Where(o => operacoesUsuario.Contains(o.Value)).ToList();

            // FiltroVeiculo is non-null here because CarregarFiltrosVeiculos creates it.
            if (!string.IsNullOrEmpty(usuario.FiltroVeiculo.OperacoesCores) && operacoes.Count > 0)
            {
                var operacoesCores = usuario.FiltroVeiculo.OperacoesCores.JsonToObject<IEnumerable<ItemSelecionavel>>();

                foreach (var item in operacoes)
                {
                    var operacao = operacoesCores.FirstOrDefault(r => r.Value == item.Value);

                    // A blank saved SecondValue does not overwrite the available one.
                    if (operacao != null && !string.IsNullOrWhiteSpace(operacao.SecondValue))
                        item.SecondValue = operacao.SecondValue;
                }

            }
            viewModel.Data.Filtros.FiltrosDisponiveis.Operacoes = operacoes;
        }

        /// <summary>
        /// ZoomMarkers is always 20 and ZoomClicar always true, whatever is stored; only QtdMarkers
        /// and QtdDeslize come from the user's filter. FiltroVeiculo is dereferenced without a null
        /// check.
        /// </summary>
        private void SetarConfiguracoesZoomMarker(ConfiguracoesVeiculosModel configuracoes)
        {
            var usuario = System.Web.Security.Membership.GetUser() as UsuarioMembership;
            configuracoes.Data.ZoomMarkers = 20;
            configuracoes.Data.QtdMarkers = usuario.FiltroVeiculo.QtdMarkers;
            configuracoes.Data.ZoomClicar = true;
            configuracoes.Data.QtdDeslize = usuario.FiltroVeiculo.QtdDeslize;
        }

        /// <summary>
        /// Persists the filter through the command service. Only when that returns true is
        /// AtualizaFiltroUsuarioVeiculo called. Every outcome returns an empty string.
        /// </summary>
        private string EnviarConfiguracoes(FiltroUsuarioVeiculo filtro, UsuarioMembership usuario)
        {
            try
            {
                // DataHora.Value and QtdDiasAnteriores.Value throw when the nullable is empty; the
                // catch below logs it and nothing is saved.
                var result = _veiculosComando.ManterFiltroUsuarioVeiculo(filtro.Veiculos,
                                                                        filtro.TiposAlarmesTelemetria,
                                                                        filtro.Dispositivos,
                                                                        filtro.Operacoes,
                                                                        filtro.DataHora.Value,
                                                                        filtro.QtdDiasAnteriores.Value,
                                                                        filtro.StatusAlarme,
                                                                        filtro.OperacoesCores,
                                                                        filtro.ZoomMarkers,
                                                                        filtro.QtdMarkers,
                                                                        filtro.ZoomClicar,
                                                                        filtro.QtdDeslize,
                                                                        usuario.CodigoUsuario);
                if (result)
                    _veiculosComando.AtualizaFiltroUsuarioVeiculo(filtro);

                return string.Empty;
            }
            catch (Exception err)
            {
                Logger.Error(err);
                return string.Empty;
            }
        }

        /// <summary>
        /// Same operation selection and SecondValue overlay as SetarOperacoesFiltroGrid, but it
        /// loads available filters itself and tolerates a null FiltroVeiculo.
        /// </summary>
        private void SetarOperacoesFerramentas(ConfiguracoesOperacoesVeiculosModel configuracoes)
        {
            var filtrosDisponiveis = _veiculosConsulta.CarregarFiltrosDisponiveisVeiculos();
            var usuario = System.Web.Security.Membership.GetUser() as UsuarioMembership;
            var operacoesUsuario = new List<string>();
            var operacoes = new List<ItemSelecionavel>();

            operacoesUsuario = usuario.ListaOperacoes.Select(x => x.ToString()).ToList();
            if (filtrosDisponiveis.Operacoes != null)
                operacoes = filtrosDisponiveis.Operacoes.Where(o => operacoesUsuario.Contains(o.Value)).ToList();

            // Without a stored filter or saved values, operations keep the SecondValue supplied by
            // the service.
            if ((usuario.FiltroVeiculo != null) && !string.IsNullOrEmpty(usuario.FiltroVeiculo.OperacoesCores) && operacoes.Count > 0)
            {
                var operacoesCores = usuario.FiltroVeiculo.OperacoesCores.JsonToObject<IEnumerable<ItemSelecionavel>>();

                foreach (var item in operacoes)
                {
                    var operacaoCor = operacoesCores.FirstOrDefault(r => r.Value == item.Value);

                    if (operacaoCor != null && !string.IsNullOrWhiteSpace(operacaoCor.SecondValue))
                        item.SecondValue = operacaoCor.SecondValue;
                }

            }

            configuracoes.Data = operacoes;
        }

        /// <summary>
        /// Sends a removal request for the popups of this vehicle and alarm event through the
        /// message-queue observable.
        /// </summary>
        private void SetarEventoFechamentoPopups(int codigoVeiculo, int codigoAlarmeEvento)
        {
            var popup = new PopUpVeiculo
            {
                CodigoVeiculo = codigoVeiculo,
                CodigoAlarmeEvento = codigoAlarmeEvento
            };

            DBClientMQObservable.Instance().ProcessarRemocaoPopups(popup);
        }

        /// <summary>
        /// Dispatches on tipo, matched case-sensitively. An unknown tipo, or no matches, serializes
        /// an empty list.
        /// </summary>
        public string BuscarLocalidade(string tipo, string valor)
        {
            var localidades = new List<LocalidadeViewModel>();

            switch (tipo)
            {
                case "endereco":
                    CarregarLocalidadeEndereco(localidades, valor);
                    break;
                case "setor":
                    CarregarLocalidadeSetor(localidades, valor);
                    break;
                case "referencia":
                    CarregarLocalidadeReferencia(localidades, valor);
                    break;

            }
            return localidades.ToJson();
        }

        /// <summary>
        /// References are searched by company code; their coordinates are stored as integers scaled
        /// by one million, so -23550520 becomes -23.55052. A missing coordinate becomes 0.
        /// </summary>
        private void CarregarLocalidadeReferencia(List<LocalidadeViewModel> lista, string valor)
        {
            var usuario = System.Web.Security.Membership.GetUser() as UsuarioMembership;
            var referencias = _veiculosConsulta.ConsultaReferencias(valor, usuario.CodigoEmpresa).ToList();
            if (referencias != null && referencias.Count > 0)
            {
                referencias.ForEach(x =>
                {
                    var areas = CarregarAreas(x.Area);
                    lista.Add(new LocalidadeViewModel()
                    {
                        Descricao = x.Descricao,
                        Latitude = x.Latitude.HasValue ? x.Latitude.Value / 1000000d : 0,
                        Longitude = x.Longitude.HasValue ? x.Longitude.Value / 1000000d : 0,
                        Areas = areas
                    });
                });
            }
        }

        /// <summary>
        /// Converts each area into an AreaViewModel whose points are sorted by Codigo. Points are
        /// passed to Posicao without scaling. A null or empty input gives an empty list.
        /// </summary>
        private List<AreaViewModel> CarregarAreas(List<SetorArea> listaAreas)
        {
            var areas = new List<AreaViewModel>();
            if (listaAreas != null && listaAreas.Any())
            {
                listaAreas.ToList().ForEach(a =>
                {
                    var coordenadas = new List<Posicao>();
                    if (a.Coordenadas != null && a.Coordenadas.Any())
                        a.Coordenadas.OrderBy(x => x.Codigo).ToList().ForEach(c => coordenadas.Add(new Posicao(c.Latitude, c.Longitude)));

                    areas.Add(new AreaViewModel()
                    {
                        Coordenadas = coordenadas
                    });
                });
            }
            return areas;
        }

        /// <summary>
        /// Unlike referencias, setores are searched by user code. The center coordinates use the
        /// same division by one million.
        /// </summary>
        private void CarregarLocalidadeSetor(List<LocalidadeViewModel> lista, string valor)
        {
            var usuario = System.Web.Security.Membership.GetUser() as UsuarioMembership;
            var setores = _veiculosConsulta.CarregarSetores(valor, usuario.CodigoUsuario).ToList();
            if (setores != null && setores.Count > 0)
            {
                setores.ForEach(x =>
                {
                    var areas = CarregarAreas(x.Areas.ToList());
                    lista.Add(new LocalidadeViewModel()
                    {
                        Descricao = x.Descricao,
                        Latitude = x.CentroLatitude.HasValue ? x.CentroLatitude.Value / 1000000d : 0,
                        Longitude = x.CentroLongitude.HasValue ? x.CentroLongitude.Value / 1000000d : 0,
                        Areas = areas
                    });
                });
            }
        }

        /// <summary>
        /// The common service is queried only when the user's configuration does not use Google
        /// geocoding; otherwise the list stays empty. Coordinates are copied unscaled.
        /// </summary>
        private void CarregarLocalidadeEndereco(List<LocalidadeViewModel> lista, string valor)
        {
            var usuario = System.Web.Security.Membership.GetUser() as UsuarioMembership;
            if (!UsaGoogleMaps(usuario))
            {
                var localidades = _servicoConsulta.ConsultaLocalidade(valor).ToList();
                if (localidades != null && localidades.Count > 0)
                    localidades.ForEach(x =>
                    {
                        lista.Add(new LocalidadeViewModel()
                        {
                            Descricao = x.Descricao,
                            Latitude = x.Latitude,
                            Longitude = x.Longitude
                        });
                    });
            }
        }

        [HttpPost]
        public string BuscarPassagens(AreaViewModel area, DateTime dataInicio, DateTime dataFim)
        {
            var usuario = System.Web.Security.Membership.GetUser() as UsuarioMembership;

            //Obter Centro da área
            var centro = IdentificaPontoForma.GetCentroid(area.Coordenadas);
            var raio = IdentificaPontoForma.GetBiggestDistance(area.Coordenadas, centro);
            var consultaPassagem = new ConsultaPassagem()
            {
                DataInicio = dataInicio,
                DataFim = dataFim,
                CodigoUsuario = usuario.CodigoUsuario,
                Latitude = centro.Latitude,
                Longitude = centro.Longitude,
                Raio = raio,
                Area = area
            };

            return ConsultarPassagem(consultaPassagem);
        }

        private string ConsultarPassagem(ConsultaPassagem consultaPassagem)
        {
            // Shared by both BuscarPassagens overloads.
            var passagens = _veiculosConsulta.CarregarPassagens(consultaPassagem);
            return passagens.ToJson();
        }

        [HttpGet]
        public string BuscarPassagens(double latitude, double longitude, double raio, DateTime dataInicio, DateTime dataFim)
        {
            var usuario = System.Web.Security.Membership.GetUser() as UsuarioMembership;
            var consultaPassagem = new ConsultaPassagem()
            {
                DataInicio = dataInicio,
                DataFim = dataFim,
                CodigoUsuario = usuario.CodigoUsuario,
                Latitude = latitude,
                Longitude = longitude,
                Raio = raio
            };

            return ConsultarPassagem(consultaPassagem);
        }

        [HttpGet]
        public string BuscarDetalhesPassagem(int veiculo, DateTime dataInicio, DateTime dataFim)
        {
            var usuario = System.Web.Security.Membership.GetUser() as UsuarioMembership;
            if (usuario == null || usuario.ListaVeiculos == null || !usuario.ListaVeiculos.Any(v => v == veiculo))
                return new List<object>().ToJson();

            var detalhes = _veiculosConsulta.CarregarDetalhesPassagens(veiculo, dataInicio, dataFim);
            return detalhes.ToJson();
        }

        /// <summary>
        /// Renders the report with the same map key and GMT settings as Index; users who are not
        /// UsuarioMembership are redirected to Home.
        /// </summary>
        public ActionResult RelatorioControlePassagem()
        {
            var usuario = System.Web.Security.Membership.GetUser() as UsuarioMembership;
            if (usuario != null)
            {
                Area.Comum.Models.ConfiguracoesGeraisCache config = BuscarConfiguracoesGeraisCache(usuario);
                ViewBag.ChaveMapa = config != null ? config.Key : Area.Comum.Models.ConfiguracoesGerais.GetKeyMap();

                //Configurações de GMT usado na pagina de historico/operacao do monitoramento de veiculos
                bool.TryParse(ConfigurationManager.AppSettings["UsarGMTHistorico"], out var usarGmTHistorico);
                ViewBag.UsarGMTOperacao = usarGmTHistorico.ToString().ToLower();
                return View();
            }
            return RedirectToAction("Index", "Home");
        }

        /// <summary>
        /// Anonymous endpoint that refreshes the service-side vehicle caches.
        /// </summary>
        [HttpGet]
        [AllowAnonymous]
        [ActionName("AtualizarCacheVeiculos")]
        public void AtualizarCacheVeiculos()
        {
            // Runs the four refreshes concurrently and returns only when all finish; failures
            // surface together as an AggregateException.
            Parallel.Invoke(
                () => _veiculosConsulta.CarregarDescricaoAlarmeEvento(null),
                () => _veiculosConsulta.RecarregarVeiculosPeriodicosGrid(),
                () => _veiculosConsulta.SetarAtualizacaoOperacoesVeiculosAlarmesPendentes(),
                () => _veiculosConsulta.RecarregarVeiculosAlarmesResumo()
                );
        }

        /// <summary>
        /// Null for a missing user or a cache miss; callers then fall back to the global
        /// configuration.
        /// </summary>
        private Area.Comum.Models.ConfiguracoesGeraisCache BuscarConfiguracoesGeraisCache(UsuarioMembership usuario)
        {
            if (usuario == null) { return null; }
            var key = Area.Comum.Models.ConfiguracoesGeraisCache.KeyConfiguracaoGerais(usuario.CodigoEmpresa);
            return this.cache.Carregar<Area.Comum.Models.ConfiguracoesGeraisCache>(key);
        }

        /// <summary>
        /// The global UsarGoogleParaGeoCode is the default, replaced by the company's cached value
        /// when one exists.
        /// </summary>
        private bool UsaGoogleMaps(UsuarioMembership usuario)
        {
            var usarGoogle = Area.Comum.Models.ConfiguracoesGerais.UsarGoogleParaGeoCode;
            Area.Comum.Models.ConfiguracoesGeraisCache config = BuscarConfiguracoesGeraisCache(usuario);
            if (config != null)
            {
                usarGoogle = config.UsarGoogleParaGeoCode;
            }
            return usarGoogle;
        }
        #endregion Métodos Auxiliares
    }
}
