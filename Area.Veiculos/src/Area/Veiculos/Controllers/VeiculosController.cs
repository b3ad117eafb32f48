/*
 * An ASP.NET MVC controller that serves the vehicle overview screen and its tools. Most actions
 * return JSON strings built with ToJson. Each request reads the signed-in UsuarioMembership from
 * Membership.GetUser and uses its VeiculosOperacoes map (operation code to vehicles) to limit the
 * vehicles and operations it returns. The grid load in IndexVeiculos combines cached vehicle rows,
 * maintenance data and line information, then resets the user's FiltroVeiculo and attaches it to
 * the caller's SignalR connection entry. The settings actions copy that filter, change a few
 * fields, persist it and then update the session copy. The passage-control actions search passages
 * by circle or polygon. CarregaHistorico stores a history in Session, and
 * RelatorioControlePassagem reads it back on a later request.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using System.Web.Security;
using Area.Comum.Models;
using Area.Comum.Util;
using Area.Operacao.ViewModels.Comum;
using Area.Veiculos.Helpers;
using Area.Veiculos.Models;
using Area.Veiculos.ViewModel;
using AutoMapper;
using Contexto.Comum.Entidades;
using Contexto.Veiculos.Entidades;
using Dominio.Autenticador.Contratos.Aplicacao;
using Dominio.Comum.Contratos.Aplicacao;
using Dominio.Comum.ObjetoValor;
using Dominio.Operacao.ObjetoValor;
using Dominio.Veiculos;
using Dominio.Veiculos.Comandos;
using Dominio.Veiculos.Contratos.Aplicacao;
using Dominio.Veiculos.Infra;
using Dominio.Veiculos.ObjetoValor;
using InfraEstrutura;
using InfraEstrutura.Acesso;
using InfraEstrutura.Geral;
using InfraEstrutura.SignalR;
using Newtonsoft.Json.Linq;
using Dominio.Operacao.Contratos.Aplicacao;
using Area.Comum.Filters;
using PermissoesVeiculos = Dominio.Veiculos.Enumeradores.PermissoesVeiculos;
using ItemSelecionavel = Dominio.Veiculos.ObjetoValor.ItemSelecionavel;
using FiltroUsuarioVeiculo = Contexto.Comum.Entidades.FiltroUsuarioVeiculo;
using DetalhesRequest = Area.Veiculos.Models.DetalhesRequest;
using Posicao = Area.Comum.Util.Posicao;

namespace Area.Veiculos.Controllers
{
    [Authorize]
    [HandleError]
    public class VeiculosController : Controller
    {
        readonly IVeiculosConsultaServico _veiculosConsulta;
        readonly IComumConsultaServico _servicoConsulta;
        readonly IVeiculosComandoServico _veiculosComando;
        readonly ISessaoControle _sessaoControle;
        readonly IOperacaoConsultaServico _servicoTempoRealConsulta;
        /// <summary>
        /// Per-company cache that VerificarSeUsaGoogleParaGeoCode reads to choose between Google
        /// geocoding and the local address lookup.
        /// </summary>
        readonly ICache cache;
        /// <summary>
        /// Written only by CarregaHistorico. The controller is created per request, so the Session
        /// entry written beside it, not this field, is what RelatorioControlePassagem reads later.
        /// </summary>
        private Passagens _historico;

        public VeiculosController(IVeiculosConsultaServico veiculosConsulta, IVeiculosComandoServico veiculosComando, ISessaoControle sessaoControle, IComumConsultaServico comumServico, IOperacaoConsultaServico servicoTempoRealConsulta, ICache cache)
        {
            _veiculosConsulta = veiculosConsulta;
            _servicoConsulta = comumServico;
            _veiculosComando = veiculosComando;
            _sessaoControle = sessaoControle;
            _servicoTempoRealConsulta = servicoTempoRealConsulta;
            this.cache = cache;

            // Registers the mapping on AutoMapper's static configuration each time a controller
            // instance is built.
            Mapper.CreateMap<VeiculoRastreamentoGeral, VeiculoLinha>();
        }

        public ActionResult Index(string Visao, string Acao, string Data)
        {
            ViewBag.Title = "Sinótico de Veículos";
            ViewBag.ChaveMapa = ConfiguracoesGerais.GetKeyMap();

            // A missing or unparsable setting leaves the flag false, so the view receives the
            // lowercase string "false" for JavaScript.
            bool.TryParse(ConfigurationManager.AppSettings["UsarGMTHistorico"], out var UsarGMTHistorico);
            ViewBag.UsarGMTOperacao = UsarGMTHistorico.ToString().ToLower();

            Acao = string.IsNullOrWhiteSpace(Acao) ? string.Empty : Acao;
            // Any non-blank Visao is replaced by "Veiculos", and a blank one becomes empty. The
            // view therefore only ever sees those two values.
            Visao = string.IsNullOrWhiteSpace(Visao) ? string.Empty : "Veiculos";

            var detalhes = new DetalhesRequest() { View = Visao, Action = Acao, Data = Data };
            return View(detalhes);
        }

        [HttpGet]
        public string IndexVeiculos(string connectionID)
        {
            string vm;

            try
            {
                var model = new GridVeiculosViewModel();
                // The cast yields null if the membership provider returns another user type. Any
                // exception this causes is caught below, and the action then returns an empty
                // string.
                var usuario = Membership.GetUser() as UsuarioMembership;

                ViewBag.UrlMaps = "https://maps.google.com/maps/api/js?sensor=false&libraries=places&key=" + usuario.Empresa.ChaveGoogle;
                bool.TryParse(ConfigurationManager.AppSettings["UsarGMTHistorico"], out var UsarGMTHistorico);
                ViewBag.UsarGMTOperacao = UsarGMTHistorico.ToString().ToLower();
                // Loads the cached vehicle rows already narrowed to what this user may see. The
                // maintenance lookup, the line enrichment and the per-vehicle pass below all work
                // on this one list in place.
                var veiculos = CarregarVeiculosPermissoes();

                var manutencao = _veiculosConsulta.CarregarManutencaoVeiculo(veiculos.Select(x => x.CodigoVeiculo).ToList());
                var listaUsuarioGrupoControle = usuario.UsuarioGruposControles != null ? usuario.UsuarioGruposControles.Select(usuarioGruposControles => usuarioGruposControles.CodigoGrupoControle).Distinct().ToList() : new List<int>();
                // Alarms are shown only if the user holds at least one permission tagged
                // ExibirDados. No other permission affects the flag.
                var permissoesUsuario = usuario.PermissoesUsuario.Where(permissao => permissao.Tag == (int)PermissoesVeiculos.ExibirDados);

                if (permissoesUsuario.Any())
                    model.ExibeAlarmes = true;
                else
                    model.ExibeAlarmes = false;

                // The BuscaLinhasDftrans setting picks the source of each vehicle's current line.
                // When it is false or missing, the operation-based lookup with its per-vehicle
                // fallback is used. When it is true, the Brabelix line list is used.
                bool.TryParse(ConfigurationManager.AppSettings["BuscaLinhasDftrans"], out var isBuscaDftrans);

                if (!isBuscaDftrans)
                    SetarInformacoesFcvs(veiculos);
                else
                    SetarInformacoesFcvsDftrans(veiculos);

                // Runs in parallel, and each iteration writes only to its own vehicle. Every row
                // needs non-null VeiculoConectado and GrupoControle, or the exception ends the
                // whole request with an empty response.
                veiculos.AsParallel().ForAll(veiculo =>
                {
                    veiculo.Ignicao = veiculo.VeiculoConectado.Equals("Desconhecido") ? "Desconhecido" : veiculo.Ignicao;
                    // Keeps only control groups the user belongs to, one per group code. A user
                    // with no UsuarioGruposControles ends up with an empty list on every vehicle.
                    veiculo.GrupoControle = veiculo.GrupoControle.Where(x => listaUsuarioGrupoControle.Contains(x.CodigoGrupoControle)).DistinctBy(z => z.CodigoGrupoControle).ToList();


                    var manu = manutencao.FirstOrDefault(y => y.CodigoVeiculo == veiculo.CodigoVeiculo);
                    if (manu != null)
                    {
                        // Maintenance and reserve text replace the row values only when the
                        // maintenance record has a non-empty value, so blanks never erase existing
                        // text.
                        veiculo.Manutencao = String.IsNullOrEmpty(manu.Manutencao) ? veiculo.Manutencao : manu.Manutencao;
                        veiculo.Reserva = String.IsNullOrEmpty(manu.Reserva) ? veiculo.Reserva : manu.Reserva;
                    }
                });

                if (veiculos != null)
                    model.Data.VeiculosGrid = veiculos;

                // Runs after the rows are built, so the filter reset and SignalR binding happen
                // only on a successful load.
                CarregarFiltrosVeiculos(usuario, connectionID);
                vm = model.ToJson();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                vm = string.Empty;
            }

            return vm;
        }

        private List<VeiculoItemGrid> CarregarVeiculosPermissoes()
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            // Flattens every operation's vehicle list into one set of vehicle codes. For example,
            // {10: [1,2], 20: [2,3]} gives vehicles {1,2,3} and operations {10,20}.
            var listaVeiculos = usuario.VeiculosOperacoes != null ? usuario.VeiculosOperacoes.SelectMany(veiculoOperacao => veiculoOperacao.Value).Select(veiculoOperacao => veiculoOperacao.Codigo).Distinct().ToList() : new List<int>();
            var listaOperacoes = usuario.VeiculosOperacoes != null ? usuario.VeiculosOperacoes.Select(veiculoOperacao => veiculoOperacao.Key).Distinct().ToList() : new List<int>();

            var veiculos = _veiculosConsulta.CarregarVeiculosPeriodicosGrid().ToList();
            // A row passes if its vehicle is in the set and its operation is one of the user's or
            // is 0. The vehicle is not checked against that particular operation. With the example
            // above, vehicle 1 under operation 20 passes, vehicle 2 under 0 passes, and vehicle 2
            // under 30 is dropped.
            veiculos = veiculos != null ? veiculos.Where(veiculo => listaVeiculos.Contains(veiculo.CodigoVeiculo) && (listaOperacoes.Contains(veiculo.CodigoOperacao) || veiculo.CodigoOperacao == 0)).ToList() : null;
            return veiculos;
        }

        [HttpGet]
        public string CarregarVeiculosOperacoesAlarmesPendentes()
        {
            string vm;

            try
            {
                var usuario = Membership.GetUser() as UsuarioMembership;
                var permissoesUsuario = usuario.PermissoesUsuario.Where(permissao => permissao.Tag == (int)PermissoesVeiculos.ExibirDados);
                var listaOperacoes = usuario.VeiculosOperacoes != null ? usuario.VeiculosOperacoes.Select(veiculoOperacao => veiculoOperacao.Key).Distinct().ToList() : new List<int>();

                // Without the ExibirDados permission the response is an empty string, not an empty
                // JSON array. Clients must handle both forms.
                if (permissoesUsuario.Any())
                {
                    var lista = _veiculosConsulta.CarregarVeiculosOperacoesAlarmesPendentes().ToList();

                    if (lista != null && lista.Any())
                    {
                        // Keeps rows in the user's operations whose NivelAcesso is at least the
                        // user's level, then sums the pending counts per vehicle. For example, a
                        // user at level 2 sees alarms at levels 2 and 3, not level 1. Rows (veh 5,
                        // 3) and (veh 5, 4) give {CodigoVeiculo 5, TotalAlarmesPendentes 7}.
                        var alarmesPendentes = lista.Where(a => listaOperacoes.Contains(a.CodigoOperacao) && usuario.TipoUsuario.NivelAcesso <= a.NivelAcesso).GroupBy(g => g.CodigoVeiculo).Select(s => new
                        {
                            CodigoVeiculo = s.Key,
                            TotalAlarmesPendentes = s.Sum(x => x.TotalAlarmesPendentes)
                        });

                        vm = alarmesPendentes.ToJson();
                    }
                    else
                    {
                        // Serialises an empty typed list, so the client gets an empty JSON array,
                        // not an empty string, when nothing is pending.
                        var alarmesPendentes = new List<OperacaoVeiculoAlarmePendentes>();
                        vm = alarmesPendentes.ToJson();
                    }
                }
                else
                {
                    vm = string.Empty;
                }
            }

            catch (Exception ex)
            {
                Logger.Error(ex);
                vm = string.Empty;
            }

            return vm;
        }

        [HttpGet]
        public string Alarmes()
        {
            var items = new List<VeiculoAlarme>()
            {
                new VeiculoAlarme(){ Codigo = 1, Bairro = "Teste 1"}
            };

            var model = new GridAlarmesViewModel();
            model.Data = new VeiculosAlarmesModel();
            model.Data.Alarmes = items;

            return model.ToJson();
        }

        #region Ferramentas

        [HttpGet]
        public string LinhasVeiculos()
        {
            var usuario = Membership.GetUser() as UsuarioMembership;

            // Lines are loaded for the user's planning company (CodigoEmpresaPlanejamento), not
            // CodigoEmpresa. NovoFiltroVeiculos uses the same source.
            var vm = new FerramentaLinhasVeiculos { Data = CarregarLinhasVeiculos(usuario.CodigoEmpresaPlanejamento) };
            return vm.ToJson();
        }

        [HttpGet]
        public string FerramentaLegenda()
        {
            var vm = new FerramentaLegenda();
            return vm.ToJson();
        }

        [HttpGet]
        public string ControlePassagem()
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            var verificaCarregaPassagem = _veiculosConsulta.CarregarPermissoesControlePassagemTipoUsuario(usuario.TipoUsuario.Codigo);

            var vm = new ControlePassagemModel { Data = verificaCarregaPassagem };
            return vm.ToJson();
        }

        [HttpGet]
        public string ColunasVisiveis()
        {
            // The column list comes from an enum helper, not from user settings, so every user
            // gets the same set.
            var items = Helpers.GerarListaEnumeradores.ListaColunasVisiveis(true);
            var vm = new FerramentaColunasVisiveis { Data = items };

            return vm.ToJson();
        }

        [HttpGet]
        public string NovoFiltroVeiculos()
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            var vm = new NovoFiltroVeiculosViewModel { Data = CarregarLinhasVeiculos(usuario.CodigoEmpresaPlanejamento) };
            return vm.ToJson();
        }

        public List<ItemSelecionavel> CarregarLinhasVeiculos(int codigoEmpresa)
        {
            return _veiculosConsulta.CarregarLinhasVeiculos(codigoEmpresa);
        }

        #endregion

        #region Configuracoes

        [HttpGet]
        public string ConfiguracoesVeiculosMarkers()
        {
            var vm = new ConfiguracoesVeiculosModel();
            SetarConfiguracoesZoomMarker(vm);
            return vm.ToJson();
        }

        [HttpGet]
        public string ConfiguracoesOperacoes()
        {
            var vm = new ConfiguracoesOperacoesVeiculosModel();
            SetarOperacoesFerramentas(vm);
            return vm.ToJson();
        }

        [HttpPost]
        [AllowAnonymous]
        public JObject ManterVideo(VeiculoAlarmeVideoComando model)
        {
            // An invalid model gets a JSON object with success false and one entry per ModelState
            // key. Each key is paired with the value at the same index position.
            if (!ModelState.IsValid)
                return JObject.FromObject(new
                {
                    success = ModelState.IsValid,
                    message = "Invalid Model",
                    Fields = ModelState.Keys.Select((e, index) => new
                    {
                        Id = e,
                        Value = ModelState.Values.Where((v, indexV) => index == indexV).Select(v => v.Errors.Select(m => m.ErrorMessage)).FirstOrDefault()
                    })
                });

            // The command result is cast with as, so anything that is not a JObject reaches the
            // client as null.
            return _veiculosComando.ManterVideo(model) as JObject;
        }

        [HttpPost]
        public string ManterConfiguracoesVeiculosMarkers(ConfiguracoesVeiculosViewModel configuracoes)
        {
            var usuario = Membership.GetUser() as UsuarioMembership;

            // Builds a full copy of the current filter and changes only the marker settings.
            // ManterFiltroUsuarioVeiculo receives every field, so untouched fields must be carried
            // over. The stored filter uses "T" or "F" for the boolean ZoomClicar.
            FiltroUsuarioVeiculo filtro = new FiltroUsuarioVeiculo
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

            // The telemetry alarm types are saved only when OperacoesAlarmes has entries.
            // Otherwise the empty string set above is sent.
            if (usuario.FiltroVeiculo.OperacoesAlarmes != null && usuario.FiltroVeiculo.OperacoesAlarmes.Count > 0)
                filtro.TiposAlarmesTelemetria = usuario.FiltroVeiculo.OperacoesAlarmes.ToJson();


            return EnviarConfiguracoes(filtro, usuario);
        }

        [HttpPost]
        public string ManterConfiguracoesVeiculosOperacoes(IEnumerable<ItemSelecionavel> operacoes)
        {
            var usuario = Membership.GetUser() as UsuarioMembership;

            FiltroUsuarioVeiculo filtro = new FiltroUsuarioVeiculo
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
                ZoomClicar = !string.IsNullOrWhiteSpace(usuario.FiltroVeiculo.ZoomClicar) ? usuario.FiltroVeiculo.ZoomClicar : "F",
                QtdDeslize = usuario.FiltroVeiculo.QtdDeslize,
                TiposAlarmesTelemetria = string.Empty
            };

            if (usuario.FiltroVeiculo.OperacoesAlarmes != null && usuario.FiltroVeiculo.OperacoesAlarmes.Count > 0)
                filtro.TiposAlarmesTelemetria = usuario.FiltroVeiculo.OperacoesAlarmes.ToJson();

            return EnviarConfiguracoes(filtro, usuario);
        }

        #endregion

        [HttpGet]
        public string CarregarPermissaoChat()
        {
            string AcessoChat = ConfigurationManager.AppSettings["PossuiAcessoChat"];
            // Returns the raw setting text. Only a missing key gives "false", so any other value,
            // including an empty string, reaches the client unchanged.
            return AcessoChat ?? "false";
        }

        #region Metodos Privados

        private void CarregarFiltrosVeiculos(UsuarioMembership usuario, string connectionID)
        {
            // Sets up a filter for users who have none, so the resets below always have an object
            // to write to.
            if (usuario.FiltroVeiculo == null)
                usuario.FiltroVeiculo = new FiltroUsuarioVeiculo();

            // Each grid load resets the time window to the end of today, for example 23:59:59 on
            // the current date. It also clears the vehicle, device and operation selections and
            // sets StatusAlarme to "2". Only colours, marker settings and alarm types survive.
            usuario.FiltroVeiculo.DataHora = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 23, 59, 59);
            usuario.FiltroVeiculo.QtdDiasAnteriores = 0;
            usuario.FiltroVeiculo.StatusAlarme = "2";
            usuario.FiltroVeiculo.Dispositivos = string.Empty;
            usuario.FiltroVeiculo.Veiculos = string.Empty;
            usuario.FiltroVeiculo.Operacoes = string.Empty;

            // A serialised empty list "[]" becomes an empty string. SetarOperacoesFerramentas then
            // skips colour merging.
            if (usuario.FiltroVeiculo.OperacoesCores == null || usuario.FiltroVeiculo.OperacoesCores.Trim().Equals("[]"))
                usuario.FiltroVeiculo.OperacoesCores = string.Empty;

            if (!String.IsNullOrWhiteSpace(connectionID))
            {
                // Hands the same filter object to the caller's SignalR entry, so changes to it
                // show up there too. An unknown connection ID is ignored.
                var usuarioVeiculo = (InfraEstrutura.SignalR.UsuariosSingalROnline.Instance(TipoPersistenteConnection.Veiculos).Get(connectionID)) as UsuarioVeiculo;
                if(usuarioVeiculo != null)
                    usuarioVeiculo.Filtro = usuario.FiltroVeiculo;
            }
        }

        private void SetarConfiguracoesZoomMarker(ConfiguracoesVeiculosModel configuracoes)
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            // ZoomMarkers and ZoomClicar are always sent as 20 and true, whatever the user saved.
            // Only QtdMarkers and QtdDeslize come from the stored filter.
            configuracoes.Data.ZoomMarkers = 20;
            configuracoes.Data.QtdMarkers = usuario.FiltroVeiculo.QtdMarkers;
            configuracoes.Data.ZoomClicar = true;
            configuracoes.Data.QtdDeslize = usuario.FiltroVeiculo.QtdDeslize;
        }

        private string EnviarConfiguracoes(FiltroUsuarioVeiculo filtro, UsuarioMembership usuario)
        {
            try
            {
                // DataHora and QtdDiasAnteriores are read with Value, so a filter lacking either
                // throws here. The catch then logs it and the session is not updated.
                bool atualizou = _veiculosComando.ManterFiltroUsuarioVeiculo(filtro.Veiculos, filtro.TiposAlarmesTelemetria, filtro.Dispositivos, filtro.Operacoes, filtro.DataHora.Value, filtro.QtdDiasAnteriores.Value, filtro.StatusAlarme, filtro.OperacoesCores, filtro.ZoomMarkers, filtro.QtdMarkers, filtro.ZoomClicar, filtro.QtdDeslize, usuario.CodigoUsuario);
                // The session copy changes only after the command reports success, so it never
                // holds settings that were not persisted.
                if (atualizou)
                    _sessaoControle.AtualizaFiltroUsuarioVeiculo(filtro);

                // Success and failure both return an empty string. The client cannot tell them
                // apart from the response.
                return string.Empty;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return string.Empty;
            }
        }

        private void SetarOperacoesFerramentas(ConfiguracoesOperacoesVeiculosModel configuracoes)
        {
            var usuario = Membership.GetUser() as UsuarioMembership;

            var listaVeiculos = usuario.VeiculosOperacoes != null ? usuario.VeiculosOperacoes.SelectMany(v => v.Value).Select(v => v.Codigo).Distinct().ToList() : new List<int>();
            var listaOperacoes = usuario.VeiculosOperacoes != null ? usuario.VeiculosOperacoes.Select(v => v.Key).Distinct().ToList() : new List<int>();
            var veiculos = _veiculosConsulta.CarregarVeiculosPeriodicosGrid().ToList();

            // Unlike CarregarVeiculosPermissoes, rows with operation 0 are dropped here, because
            // only the user's own operation codes are kept.
            veiculos = veiculos.Where(v => listaVeiculos.Contains(v.CodigoVeiculo) && listaOperacoes.Contains(v.CodigoOperacao)).ToList();

            // Builds one selectable item per operation code. GroupBy and First keep the
            // description of the first row seen for each code.
            var data = veiculos.Select(x => new ItemSelecionavel()
            {
                Value = x.CodigoOperacao.ToString(),
                Text = x.DescricaoOperacao
            }).GroupBy(x => x.Value).Select(x => x.First()).ToList();

            // Colours are merged only when a stored colour list exists and the user has at least
            // one operation. Otherwise every item keeps an empty SecondValue.
            if (usuario.FiltroVeiculo != null && !string.IsNullOrEmpty(usuario.FiltroVeiculo.OperacoesCores) && listaOperacoes.Count > 0)
            {
                IEnumerable<ItemSelecionavel> operacoes = usuario.FiltroVeiculo.OperacoesCores.JsonToObject<IEnumerable<ItemSelecionavel>>();

                foreach (var item in data)
                {
                    if (operacoes != null)
                    {
                        // Matches stored colours by operation code. For example, stored [{Value
                        // "10", SecondValue "#f00"}] colours the item with Value "10" red, and
                        // blank stored colours are ignored.
                        var operacao = operacoes.FirstOrDefault(r => r.Value == item.Value);

                        if (operacao != null && !string.IsNullOrWhiteSpace(operacao.SecondValue))
                            item.SecondValue = operacao.SecondValue;
                    }
                }
            }

            configuracoes.Data = data;
        }

        private void SetarInformacoesFcvs(List<VeiculoItemGrid> listaVeiculos)
        {
            var infoVeiculoEmOperacao = _veiculosConsulta.CarregarLinhasDisponiveisEmOperacao();

            if (infoVeiculoEmOperacao != null && infoVeiculoEmOperacao.Any())
            {
                // The result is keyed by vehicle Identificador, and matching vehicles get that
                // line info. Vehicles without a match keep their existing InfoOperacao, which must
                // be non-null for the checks below.
                Parallel.ForEach(infoVeiculoEmOperacao, item =>
                {
                    var veiculo = listaVeiculos.FirstOrDefault(v => v.Identificador.Equals(item.Key));

                    if (veiculo != null)
                        veiculo.InfoOperacao = item.Value;
                });
            }

            // Picks vehicles that still have no line (CodigoLinha below 1), except those whose
            // operation is DESLOCAMENTO. The uppercase comparison matches any casing, and a null
            // description counts as not DESLOCAMENTO.
            var veiculosEmOperacaoDesconhecida = listaVeiculos.Where(w => w.InfoOperacao.CodigoLinha < 1 && w.DescricaoOperacao?.ToUpper() != "DESLOCAMENTO").Select(s => s.CodigoVeiculo).ToList();

            if (veiculosEmOperacaoDesconhecida.Any())
            {
                // Passes the vehicle codes as one comma-separated string, for example [12, 15]
                // becomes "12,15".
                var veiculosIds = String.Join(",", veiculosEmOperacaoDesconhecida.Select(n => n.ToString()).ToArray());

                var linhas = _veiculosConsulta.CarregarLinhaVeiculo(veiculosIds);

                if (linhas.Any())
                {
                    // Runs over the whole list, but the lines were fetched only for the vehicles
                    // picked above, so in practice only those get line fields.
                    Parallel.ForEach(listaVeiculos, item =>
                    {
                        var linha = linhas.FirstOrDefault(f => f.CodigoVeiculo == item.CodigoVeiculo);

                        if (linha != null)
                        {
                            item.InfoOperacao.CodigoLinha = linha.Codigo;
                            item.InfoOperacao.IdentificadorLinha = linha.Identificador;
                            item.InfoOperacao.DescricaoLinha = linha.Descricao;
                        }
                    });
                }
            }
        }

        private void SetarInformacoesFcvsDftrans(List<VeiculoItemGrid> listaVeiculos)
        {
            var linhas = _veiculosConsulta.CarregarLinhasBrabelix();
            if (linhas != null && linhas.Any())
            {
                Parallel.ForEach(listaVeiculos, item =>
                {
                    var linha = linhas.FirstOrDefault(f => f.CodigoVeiculo == item.CodigoVeiculo);

                    // Only lines with a positive code are applied, so a vehicle whose entry has
                    // code 0 or less keeps its previous line info.
                    if (linha != null && linha.Codigo > 0)
                    {
                        item.InfoOperacao.CodigoLinha = linha.Codigo;
                        item.InfoOperacao.IdentificadorLinha = linha.Identificador;
                        item.InfoOperacao.DescricaoLinha = linha.Descricao;
                    }
                });
            }
        }

        #endregion

        #region Controle de Passagem

        [HttpGet]
        [CompressFilter]
        public string CarregarPlanejamento(int codigoLinha)
        {
            // With no plan for the line the response is an empty string. Otherwise the plan goes
            // out together with the colour assigned to that line. The CompressFilter attribute
            // applies to this response.
            var planejamentoPadrao = _servicoTempoRealConsulta.CarregarPlanejamentoPorCodigoLinha(codigoLinha);

            if (planejamentoPadrao != null)
            {
                var model = new PlanejamentoViewModel(planejamentoPadrao)
                {
                    CorEnlace = HelperPlanejamento.GetCorPorLinha(codigoLinha)
                };

                return model.ToJson();
            }

            return string.Empty;
        }

        #region Som Alarme
        public ActionResult BuscarSomAlarme(int codigoAlarmeEvento)
        {
            try
            {
                // Serves the same default WAV file whatever codigoAlarmeEvento is passed. The
                // catch returns that same file.
                return base.File(Server.MapPath(Url.Content("~/Sounds/alarme_padrao.wav")), "audio/wav");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return base.File(Server.MapPath(Url.Content("~/Sounds/alarme_padrao.wav")), "audio/wav");
            }
        }
        #endregion

        public string BuscarLocalidade(string tipo, string valor)
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            var lista = new List<LocalidadeViewModel>();

            switch (tipo)
            {
                case "endereco":
                    // Address searches use the local lookup only when Google geocoding is off.
                    // With Google on, the endereco case returns an empty JSON list.
                    if (!VerificarSeUsaGoogleParaGeoCode())
                    {
                        var locais = _servicoConsulta.ConsultaLocalidade(valor).ToList();

                        if (locais != null && locais.Count > 0)
                            locais.ForEach(x =>
                            {
                                lista.Add(new LocalidadeViewModel()
                                {
                                    Descricao = x.Descricao, Latitude = x.Latitude, Longitude = x.Longitude
                                });
                            });
                    }
                    break;

                case "forma":
                    var formas = _veiculosConsulta.CarregarFormas(valor, usuario.CodigoEmpresa).ToList();

                    if (formas != null && formas.Count > 0)
                        formas.ForEach(x =>
                        {
                            var coordenadas = new List<Posicao>();
                            if (x.Coordenadas != null && x.Coordenadas.Any())
                                x.Coordenadas.OrderBy(y => y.Sequencia).ToList().ForEach(c =>
                                {
                                    // Stored coordinates are integers scaled by one million and
                                    // are ordered by Sequencia first. For example, -23550520
                                    // becomes -23.55052.
                                    coordenadas.Add(new Posicao(c.Latitude / 1000000, c.Longitude / 1000000));
                                });

                            lista.Add(new LocalidadeViewModel()
                            {
                                Descricao = x.Identificador + " - " + x.Descricao,
                                Latitude = x.CentroLatitude != null ? (double)x.CentroLatitude / 1000000 : 0,
                                Longitude = x.CentroLongitude != null ? (double)x.CentroLongitude / 1000000 : 0,
                                Coordenadas = coordenadas
                            });
                        });
                    break;

                case "referencia":
                    var referencias = _veiculosConsulta.ConsultaReferencia(valor, usuario.CodigoEmpresa).ToList();

                    if (referencias != null && referencias.Count > 0)
                        referencias.ForEach(x =>
                        {
                            lista.Add(new LocalidadeViewModel() { Descricao = x.Descricao, Latitude = (double)(x.Latitude / 1000000), Longitude = (double)(x.Longitude / 1000000) });
                        });
                    break;
                default:
                    break;
            }

            return lista.ToJson();
        }

        [HttpPost]
        public string BuscarPassagens(AreaViewModel area, DateTime dataInicio, DateTime dataFim)
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            // The polygon is turned into a centre and a radius. The radius is the largest distance
            // from the centroid to the polygon's vertices. The polygon itself is also passed on in
            // Area.
            var centro = IdentificaPontoForma.GetCentroid(area.Coordenadas);
            var raio = IdentificaPontoForma.GetBiggestDistance(area.Coordenadas, centro);

            ConsultaPassagem consultaPassagem = new ConsultaPassagem()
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

        private bool VerificarSeUsaGoogleParaGeoCode()
        {
            ConfiguracoesGeraisCache _configuracoesGeraisCache = null;

            UsuarioMembership usuarioMembership = Membership.GetUser() as UsuarioMembership;
            if (usuarioMembership != null)
            {
                var keyCache = ConfiguracoesGeraisCache.KeyConfiguracaoGerais(usuarioMembership.CodigoEmpresa);
                // The key is built from the company code. A user with no cache entry, or no
                // signed-in user, falls back to the global setting.
                _configuracoesGeraisCache = cache.Carregar<ConfiguracoesGeraisCache>(keyCache);
            }

            // The per-company value wins when present. ConfiguracoesGerais.UsarGoogleParaGeoCode
            // applies only when the cache entry or its value is missing.
            return _configuracoesGeraisCache?.UsarGoogleParaGeoCode ?? ConfiguracoesGerais.UsarGoogleParaGeoCode;
        }

        private string ConsultarPassagem(ConsultaPassagem consultaPassagem)
        {
            var itens = _veiculosConsulta.CarregarPassagens(consultaPassagem);
            return itens.ToJson();
        }

        [HttpGet]
        public string BuscarPassagens(double latitude, double longitude, double raio, DateTime dataInicio, DateTime dataFim)
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            // Circle-only search from explicit coordinates. Area is null, so no polygon is passed
            // on.
            ConsultaPassagem consultaPassagem = new ConsultaPassagem()
            {
                DataInicio = dataInicio,
                DataFim = dataFim,
                CodigoUsuario = usuario.CodigoUsuario,
                Latitude = latitude,
                Longitude = longitude,
                Raio = raio,
                Area = null
            };
            return ConsultarPassagem(consultaPassagem);
        }

        [HttpGet]
        public string BuscarDetalhesPassagem(int veiculo, DateTime dataInicio, DateTime dataFim)
        {
            var itens = _veiculosConsulta.CarregarDetalhesPassagem(veiculo, dataInicio, dataFim);
            return itens.ToJson();
        }

        #endregion

        #region Relatorio

        public ActionResult RelatorioControlePassagem()
        {

            var usuario = Membership.GetUser() as UsuarioMembership;

            if (usuario != null)
            {
                ViewBag.UrlMaps = "https://maps.google.com/maps/api/js?librarie=places&key=" + usuario.Empresa.ChaveGoogle;
                bool.TryParse(ConfigurationManager.AppSettings["UsarGMTHistorico"], out var UsarGMTHistorico);
                ViewBag.UsarGMTOperacao = UsarGMTHistorico.ToString().ToLower();
                // Shows the history saved by CarregaHistorico earlier in the same session. If none
                // was saved, the view model is null. Without a signed-in user the request goes to
                // Home/Index.
                return View(Session["HistoricoPassagem"] as Passagens);
            }
            else
            {
                return RedirectToAction("Index", "Home");
            }
        }

        public string CarregaHistorico(List<HistoricoPassagem> historico)
        {
            // First throws on an empty list, and the vehicle code is taken only from the first
            // entry. The history is kept under Session["HistoricoPassagem"] for
            // RelatorioControlePassagem. The action always returns null.
            _historico = new Passagens()
            {
                Veiculo = historico.First().CodigoVeiculo,
                Historico = historico.ToList()
            };
            Session["HistoricoPassagem"] = _historico;
            return null;
        }

        [HttpGet]
        public string BuscarHodometroVeiculo(int codigoVeiculo)
        {
            return _veiculosConsulta.BuscarHodometroVeiculo(codigoVeiculo);
        }

        #endregion

        [HttpGet]
        [AllowAnonymous]
        [ActionName("AtualizarCacheVeiculos")]
        public void AtualizarCacheVeiculos()
        {
             // Reloads both caches concurrently, and the request returns only after both reloads
             // finish. Parallel.Invoke wraps any failure in an AggregateException.
             Parallel.Invoke(
                 () => _veiculosConsulta.RecarregarVeiculosPeriodicosGrid(),
                 () => _veiculosConsulta.CarregarMotoristasVeiculosTempoReal()
            );
        }
    }
}
