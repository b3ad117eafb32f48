/*
 * Serves the vehicle detail screen's JSON endpoints: one vehicle's grid data with its pending
 * alarms, alarm lists filtered and paged by status, route history with computed trip statistics,
 * the track around a single alarm, and the lock, treat and unlock cycle for alarms. Reads go
 * through the injected query service, while writes and alarm locks go through the injected command
 * service. The SignalR online-user registry, keyed by connection id, holds each user's current
 * alarm filter: Index stores it, and the filtering helpers update that same object in place.
 * Treating alarms needs a set order of calls. TratarAlarme or TratarAlarmeTodos takes the locks,
 * and FinalizarAlarmes or RemoverAlarmeCache then releases them for the same connection id.
 */
#region

using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Security.Principal;
using AutoMapper;
using Contexto.Comum.Entidades;
using Contexto.Veiculos.Entidades;
using Dominio.Autenticador.ObjetoValor;
using Dominio.Comum.Enumeradores;
using Dominio.Comum.ObjetoValor;
using Dominio.Veiculos.Contratos.Aplicacao;
using Dominio.Veiculos.Contratos.Infra;
using Dominio.Veiculos.Enumeradores;
using Dominio.Veiculos.Filtros;
using Dominio.Veiculos.Infra;
using Dominio.Veiculos.ObjetoValor;
using InfraEstrutura;
using InfraEstrutura.Acesso;
using InfraEstrutura.SignalR;
using Newtonsoft.Json;
using Area.Comum.Components;
using Area.Comum.Filtros;
using Area.Comum.Models;
using Area.Comum.Services;
using Area.Comum.Util;
using Area.Comum.Util.Filtros;
using Area.Veiculos.Helpers;
using Area.Veiculos.Models;
using Area.Veiculos.ViewModel;
using static Area.Comum.Models.ConfiguracoesAdmin;
using Aplicacao.Geral.Componente.Filtro;
using ItemSelecionavel = Dominio.Veiculos.ObjetoValor.ItemSelecionavel;
using UsersOnline = InfraEstrutura.SignalR.UsuariosSingalROnline;
using FiltroUsuarioVeiculo = Contexto.Comum.Entidades.FiltroUsuarioVeiculo;
#endregion
namespace Area.Veiculos.Controllers
{
    /// <summary>
    /// Every action requires an authenticated request. Several actions also dereference the
    /// membership user, so they rely on GetUser returning a UsuarioMembership.
    /// </summary>
    [Authorize]
    public class VeiculoDetalhesController : Controller
    {
        #region Constantes

        /// <summary>
        /// Page size for alarm queries. Each alarm request fetches at most 10 rows, and paging
        /// skips pageIndex times this value. ProcessaListaHistoricoModel also compares stop and
        /// movement intervals, in minutes, against this value.
        /// </summary>
        private const int QTD_MAX_PER_REQUEST_ALARMES = 10;

        #endregion

        #region Atributos
        /// <summary>
        /// Query side: loads vehicles, alarms, available filters, history points and
        /// justifications.
        /// </summary>
        private readonly IVeiculosConsultaServico _veiculosConsulta;
        /// <summary>
        /// Command side: locks and unlocks alarms per connection id, and treats or edits alarms.
        /// </summary>
        private readonly IVeiculosComandoServico _veiculosComando;
        #endregion
        #region Construtor

        public VeiculoDetalhesController(IVeiculosConsultaServico veiculosConsulta,
                                         IVeiculosComandoServico veiculosComando)
        {
            _veiculosConsulta = veiculosConsulta;
            _veiculosComando = veiculosComando;
            // Registers the AutoMapper map in the static configuration each time a controller
            // instance is built.
            Mapper.CreateMap<VeiculoRastreamentoGeral, VeiculoLinha>();
        }

        #endregion Construtor

        #region Métodos


        /// <summary>
        /// Returns the grid payload for one vehicle as JSON. Alarms are loaded only when the user
        /// holds the alarm-detail permission; otherwise ExibeAlarmes is false and only the vehicle
        /// row is sent.
        /// </summary>
        [HttpGet]
        public string Index(int veiculoid, DateTime? data, string connectionId)
        {
            var UsuarioLogado = System.Web.Security.Membership.GetUser() as UsuarioMembership;
            ViewBag.ChaveMapa = ConfiguracoesGerais.GetKeyMap();
            bool usarGmtHistorico;
            // A missing or unparsable UsarGMTHistorico setting leaves the flag false. The ViewBag
            // receives the lowercase text "true" or "false".
            bool.TryParse(ConfigurationManager.AppSettings["UsarGMTHistorico"], out usarGmtHistorico);
            ViewBag.UsarGMTOperacao = usarGmtHistorico.ToString().ToLower();

            FiltroUsuarioVeiculo statusAlarme = null;
            //Busca os dados do veículos
            var modelView = new VeiculoDetalhesViewModel();
            var retorno = string.Empty;
            var gridVeiculo = new GridVeiculoDetalhesViewModel();
            // This load runs before the try, so an exception here propagates instead of producing
            // the error JSON built in the catch.
            var veiculosOperacaoItem = _veiculosConsulta.CarregarVeiculoPeriodicoGrid(veiculoid);
            try
            {
                // Permission tags are compared with the enum value's hash code, which for an enum
                // is its underlying integer value.
                var permissoesUsuario = UsuarioLogado.PermissoesUsuario.Where(p => p.Tag == PermissoesVeiculos.DetalheVeiculosAlarmes.GetHashCode());
                var existePermissao = permissoesUsuario.Any();
                if (existePermissao)
                {
                    // The date is pushed to the last second of its day so the whole day is
                    // included. For example, 2 March 14:05 becomes 2 March 23:59:59. With no date,
                    // DataHora stays null.
                    statusAlarme = new FiltroUsuarioVeiculo
                    {
                        Veiculos = veiculoid.ToString(),
                        DataHora = (data.HasValue) ? new DateTime(data.Value.Year, data.Value.Month, data.Value.Day, 23, 59, 59) : data,
                        QtdDiasAnteriores = 0
                    };

                    // Stores the filter on the online user for this SignalR connection, but only
                    // when the connection is registered. CarregarAlarmesPendentes later reads and
                    // updates this same object.
                    if (!string.IsNullOrWhiteSpace(connectionId) &&
                        (Dominio.Veiculos.Infra.UsuarioVeiculo)UsersOnline.Instance(TipoPersistenteConnection.Veicul).Get(connectionId) != null)
                    {
                        ((Dominio.Veiculos.Infra.UsuarioVeiculo)UsersOnline.Instance(TipoPersistenteConnection.Veicul).Get(connectionId)).Filtro = statusAlarme;
                    }

                    // Filter echoed back to the client. CodigoOperacao falls back to 0 when no
                    // vehicle row was found.
                    var filtroAlarmeReturn = new FiltroAlarmesViewModel
                    {
                        CodigoVeiculo = veiculoid,
                        Data = null,
                        StatusAlarmeFiltro = statusAlarme.StatusAlarme,
                        CodigoOperacao = veiculosOperacaoItem != null ? veiculosOperacaoItem.CodigoOperacao : 0,
                        ConnectionID = connectionId,
                        TiposAlarmesSelecionados = new List<string>()
                    };
                    // Fills the filter's available alarm types before the pending alarms are
                    // loaded with it.
                    this.CarregaFiltroAlarmes(filtroAlarmeReturn);
                    // Replaces the empty model created above, so Veiculos must be assigned after
                    // this call.
                    modelView = CarregarAlarmesPendentes(filtroAlarmeReturn);
                    modelView.Filtro = filtroAlarmeReturn;
                    modelView.NovoFiltro = FerramentaFiltro();
                    gridVeiculo.ExibeAlarmes = true;
                }
                else gridVeiculo.ExibeAlarmes = false;

                modelView.Veiculos = veiculosOperacaoItem;
                gridVeiculo.Data = modelView;
                retorno = JsonConvert.SerializeObject(gridVeiculo);
            }
            catch (Exception e)
            {
                // Errors are logged and turned into a JSON object carrying a message plus whatever
                // models were built before the failure, so the client still receives a string.
                Logger.Error(e);
                retorno =
                JsonConvert.SerializeObject(new
                {
                    Mensagem = Resources.ResourcesVeiculos.ErroCarregarVeiculo,
                    Exception = (string)null,
                    VeiculoAlarmesVM = modelView,
                    quadroOperacoesVeiculosVM = gridVeiculo
                });
            }

            return retorno;
        }

        [HttpGet]
        public ActionResult DetalheHistoricoVeiculos()
        {
            // Without a logged-in membership user the request is redirected to Home. Otherwise the
            // map key and the GMT flag are placed in the ViewBag for the history view.
            var UsuarioLogado = System.Web.Security.Membership.GetUser() as UsuarioMembership;
            if (UsuarioLogado != null)
            {
                ViewBag.ChaveMapa = ConfiguracoesGerais.GetKeyMap();
                bool usarGmtHistorico;
                bool.TryParse(ConfigurationManager.AppSettings["UsarGMTHistorico"], out usarGmtHistorico);
                ViewBag.UsarGMTOperacao = usarGmtHistorico.ToString().ToLower();
            }

            return UsuarioLogado == null
                ? RedirectToAction("Index", "Home")
                : View("~/Areas/Veiculos/Views/VeiculoDetalhes/DetalheHistoricoVeiculos.cshtml");
        }

        /// <summary>
        /// Returns one page of a vehicle's alarms as JSON. Page n skips n*10 rows and takes 10; for
        /// example, pageIndex 2 returns rows 20 to 29 of the query.
        /// </summary>
        [HttpGet]
        public string PaginarListaAlarmes(FiltroAlarmesViewModel filtroVM, [System.Web.Http.FromUri] int pageIndex)
        {
            var listaSituacao = new List<string>();
            var listaTiposAlarmes = new List<int>();
            DateTime? dataFiltro = null;
            bool? ordenacaoData = null;
            var listaAlarmes = new List<AlarmeModel>();

            // The sort flag is passed along only when a date is given; without a date, both values
            // stay null.
            if (filtroVM.Data.HasValue)
            {
                dataFiltro = filtroVM.Data.Value;
                ordenacaoData = filtroVM.OrdenacaoData;
            }

            if (filtroVM.TiposAlarmesSelecionados != null)
            {
                // Selected types arrive as one comma-joined string in the first element, and a
                // literal "null" entry is dropped first. For example, ["3,7,"] gives [3, 7] once
                // empty pieces are skipped. A non-numeric piece makes int.Parse throw.
                filtroVM.TiposAlarmesSelecionados.Remove("null");
                if (filtroVM.TiposAlarmesSelecionados.Count > 0)
                    listaTiposAlarmes =
                        filtroVM.TiposAlarmesSelecionados.FirstOrDefault()
                            .Split(',')
                            .Where(x => !x.Equals(""))
                            .Select(r => int.Parse(r))
                            .ToList();
            }

            // Maps the status filter to situations: "P" queries P, "F" queries F and A, and any
            // other value queries I. StatusAlarmeFiltro must not be null.
            if (filtroVM.StatusAlarmeFiltro.Equals("P"))
            {
                listaSituacao.Add("P");
            }
            else if (filtroVM.StatusAlarmeFiltro.Equals("F"))
            {
                listaSituacao.Add("F");
                listaSituacao.Add("A");
            }
            else
            {
                listaSituacao.Add("I");
            }

            var UsuarioLogado = System.Web.Security.Membership.GetUser() as UsuarioMembership;
            // Operation codes are the keys of the user's VeiculosOperacoes. When there are none,
            // an empty list is passed to the query.
            var listaOperacoesDoUsuario =
                UsuarioLogado != null && UsuarioLogado.VeiculosOperacoes != null && UsuarioLogado.VeiculosOperacoes.Count > 0
                    ? UsuarioLogado.VeiculosOperacoes.Keys.Select(op => op).ToList()
                    : new List<int>();

            // UsuarioLogado is dereferenced here for its access level, so this call needs a
            // logged-in user even though the list above tolerates null.
            var listaAlarmesTelemetria = _veiculosConsulta.CarregarVeiculosAlarmesTelemetria(filtroVM.CodigoVeiculo, listaOperacoesDoUsuario, listaTiposAlarmes, listaSituacao, dataFiltro, filtroVM.timezoneSelecionadoInicial, ordenacaoData, QTD_MAX_PER_REQUEST_ALARMES, (pageIndex * QTD_MAX_PER_REQUEST_ALARMES), UsuarioLogado.TipoUsuario.NivelAcesso).ToList();
            listaAlarmesTelemetria.ForEach(i =>
                listaAlarmes.Add(new AlarmeModel(i)));

            return listaAlarmes.ToJson(false);
        }

        [HttpPost]
        public string FiltrarAlarmes(FiltroAlarmesViewModel filtro)
        {
            // Reloads the first page of alarms for the status in the filter and returns the whole
            // detail model as JSON.
            var viewModel = FiltrarVeiculoAlarmes(filtro);
            return JsonConvert.SerializeObject(viewModel);
        }

        [HttpGet]
        public string FerramentaHistorico()
        {
            // Each Ferramenta endpoint takes no input and serializes a freshly built tool object
            // with ToJson(false).
            var ferramenta = new FerramentaBuscaHistorico();
            return ferramenta.ToJson(false);
        }

        [HttpGet]
        public string FerramentaVisualizacao()
        {
            var ferramenta = new FerramentaOpcoesVisualizacao();
            return ferramenta.ToJson(false);
        }

        [HttpGet]
        public string FerramentaPosicionamento()
        {
            var ferramenta = new FerramentaPosicionamento();
            return ferramenta.ToJson(false);
        }

        [HttpGet]
        public string FerramentaLocalizacao()
        {
            var ferramenta = new FerramentaLocalizacao();
            return ferramenta.ToJson(false);
        }

        [HttpGet]
        public string FerramentaUltimasPosicoes()
        {
            var ferramenta = new FerramentaUltimasPosicoes();
            return ferramenta.ToJson(false);
        }

        /// <summary>
        /// Builds the filter panel model from two items: a custom date item that uses the
        /// template-filtro-alarmes-data template, and a searchable checkbox list of the alarm types
        /// available to the user's operations. With no types, the checkbox list is empty. Index
        /// also calls this method directly to fill NovoFiltro.
        /// </summary>
        [HttpGet]
        public FiltroDalnolia FerramentaFiltro()
        {
            var user = System.Web.Security.Membership.GetUser() as UsuarioMembership;
            var listaAlarmesFiltro = new List<FiltroAlarmeModel>();
            var listaOperacoesDoUsuario =
                user != null && user.VeiculosOperacoes != null && user.VeiculosOperacoes.Count > 0
                    ? user.VeiculosOperacoes.Keys.Select(op => op).ToList()
                    : new List<int>();

            FiltrosDisponiveisVE filtrosDisponiveis = _veiculosConsulta.CarregarFiltrosDisponiveisVeiculos(listaOperacoesDoUsuario);
            if (filtrosDisponiveis != null && filtrosDisponiveis.TiposAlarmesTelemetria != null && filtrosDisponiveis.TiposAlarmesTelemetria.Any())
                listaAlarmesFiltro = GetAlarmesFiltros(filtrosDisponiveis.TiposAlarmesTelemetria);


            FiltroDalnolia filtroHtml = new FiltroDalnolia();
            filtroHtml.AddItemFiltroPersonalizado("Data", "Data", "template-filtro-alarmes-data");
            filtroHtml.AddItemFiltroCheckboxComPesquisa("Alarmes", "Alarmes", listaAlarmesFiltro.Select(x => x.Name).ToList(), listaAlarmesFiltro);

            return filtroHtml;
        }

        [HttpGet]
        public string ModuloEstatisticas()
        {
            // Serializes an empty statistics module model for the client.
            var modulo = new ModuloEstatisticasViewModel();
            return modulo.ToJson(false);
        }

        [HttpGet]
        public string BuscarUltimosHistoricosPorQuantidade(int codigoVeiculo, int quantidade)
        {
            // Loads the vehicle's last quantidade points and returns them with statistics. The
            // DataHora ordering here is replaced by the DataHoraGMT ordering inside
            // ProcessaListaHistoricoModel.
            var retorno = _veiculosConsulta.CarregarUltimosHistoricosPorQuantidade(codigoVeiculo, quantidade);
            var retornoFormatado = ProcessaListaHistoricoModel(retorno.OrderBy(d => d.DataHora).ToList());
            return retornoFormatado.ToJson(false);
        }

        /// <summary>
        /// Loads a vehicle's history between two dates, passing the optional timezone values to the
        /// query, and returns the points plus statistics as JSON.
        /// </summary>
        public string BuscarHistorico(int codigoVeiculo, DateTime dataInicio, DateTime dataFim, int? timezoneInicial, int? timezoneFinal)
        {
            var retorno = _veiculosConsulta.CarregarHistoricoPorData(codigoVeiculo, dataInicio, dataFim, timezoneInicial, timezoneFinal);
            var historicoModel = ProcessaListaHistoricoModel(retorno.ToList());
            //Verifica a paradas para colocar no mapa
            historicoModel.PontosParada.ForEach(parada =>
            {
                // For each stop, gathers the coordinates of the other stops (those with a
                // different DataHora). If another stop shares the exact longitude or latitude,
                // this stop's value moves by 0.000005 degrees so the markers do not overlap. Each
                // axis is checked on its own, and later iterations see stops that were already
                // shifted.
                var longLDV = historicoModel.PontosParada.Where(p => p.DataHora != parada.DataHora).Select(x => x.Longitude).ToList();
                var latLDV = historicoModel.PontosParada.Where(p => p.DataHora != parada.DataHora).Select(x => x.Latitude).ToList();

                parada.Longitude = longLDV.Contains(parada.Longitude) ? parada.Longitude + 0.000005 : parada.Longitude;
                parada.Latitude = latLDV.Contains(parada.Latitude) ? parada.Latitude + 0.000005 : parada.Latitude;
            });

            return historicoModel.ToJson(false);
        }

        /// <summary>
        /// Turns raw points into display models and totals in one pass over the points sorted by
        /// DataHoraGMT. Every point except the first gets the distance and the time from its
        /// predecessor. Stop points (Parado or AbriuPorta equal to "T") add to the stop totals and
        /// count as a stop; all other points add to the movement totals. Each point must have
        /// DataHora, Velocidade, Parado and AbriuPorta set, because .Value and Equals are called on
        /// them.
        /// </summary>
        private static HistoricoViewModel ProcessaListaHistoricoModel(List<HistoricoPonto> retorno)
        {
            var listaSaida = new List<HistoricoModel>();
            HistoricoModel objHistoricoModel = null;
            var estatisticasModel = new EstatisticasViewModel();

            retorno = retorno.OrderBy(a => a.DataHoraGMT).ToList();



            if (retorno.Count > 0)
            {
                for (var i = 0; i < retorno.Count; i++)
                {
                    objHistoricoModel = new HistoricoModel();


                    //Cálculando totais
                    if (i > 0)
                    {
                        var anterior = i - 1;
                        if (!(anterior < retorno.Count)) anterior = i;
                        // Distance in meters between consecutive positions, which is also summed
                        // into DistanciaTotal.
                        var distanciaMetros = DistanciaGPS.LeiCosenos(retorno[anterior].Posicao, retorno[i].Posicao);
                        objHistoricoModel.Distancia = distanciaMetros;


                        var tempoEntreMedicoes = retorno[i].DataHora.Value - retorno[anterior].DataHora.Value;
                        objHistoricoModel.Duracao = tempoEntreMedicoes;

                        estatisticasModel.DistanciaTotal += distanciaMetros;
                        // TempoTotal is the sum of the gaps between consecutive points in the
                        // sorted list.
                        estatisticasModel.TempoTotal = estatisticasModel.TempoTotal.Add(tempoEntreMedicoes);
                    }

                    if (retorno[i].Posicao != null)
                    {
                        objHistoricoModel.Latitude = retorno[i].Posicao.Latitude;
                        objHistoricoModel.Longitude = retorno[i].Posicao.Longitude;
                    }

                    objHistoricoModel.DataHora = retorno[i].DataHora.Value;
                    objHistoricoModel.DataHoraGMT = retorno[i].DataHoraGMT;
                    objHistoricoModel.DataHoraCompleta = retorno[i].DataHora.Value;
                    objHistoricoModel.Velocidade = retorno[i].Velocidade.Value;
                    // Joins the integer odometer and its remainder as decimal text: the remainder
                    // is left-padded to three digits and cut to its first three. For example,
                    // Hodometro 1234 with HodometroSobra 5 gives "1234.005", which is 1234.005,
                    // and a remainder of 12345 gives 1234.123. The result is null when both parts
                    // are null.
                    objHistoricoModel.Hodometro =
                        retorno[i].Hodometro != null || retorno[i].HodometroSobra != null
                            ? Convert.ToDouble(((retorno[i].Hodometro ?? 0).ToString(CultureInfo.InvariantCulture) + "." + (retorno[i].HodometroSobra ?? 0).ToString(CultureInfo.InvariantCulture).PadLeft(3, '0').Substring(0, 3)), CultureInfo.InvariantCulture)
                            : (double?)null;
                    objHistoricoModel.Motorista = retorno[i].Motorista;
                    objHistoricoModel.Parado = retorno[i].Parado == "T";
                    objHistoricoModel.AbriuPorta = retorno[i].AbriuPorta == "T";

                    // A stop lasts until the next point. The last point pairs with itself, which
                    // gives a zero duration and a DataHoraFim equal to its own time.
                    if (retorno[i].Parado.Equals("T") || retorno[i].AbriuPorta.Equals("T"))
                    {
                        var proximoPonto = i + 1;
                        if (((i + 1) < retorno.Count) && proximoPonto > -1)
                        {
                            objHistoricoModel.TempoParado = ProcessaInfoPontoParado(retorno[i], retorno[proximoPonto]);
                            objHistoricoModel.DataHoraFim = retorno[proximoPonto].DataHora.Value;
                        }
                        else
                        {
                            objHistoricoModel.TempoParado = ProcessaInfoPontoParado(retorno[i], retorno[i]);
                            objHistoricoModel.DataHoraFim = retorno[i].DataHora.Value;
                        }

                        objHistoricoModel.DataHoraInicio = retorno[i].DataHora.Value;

                        if (proximoPonto < retorno.Count)
                        {
                            DateTime dataHora = retorno[proximoPonto].DataHora.Value;
                            var tempoParado = dataHora.Subtract(retorno[i].DataHora.Value);
                            estatisticasModel.TempoParadoTotal = estatisticasModel.TempoParadoTotal.Add(tempoParado);

                            // Stops longer than the constant (10 minutes) also count toward
                            // TempoParadoConsiderado. For example, a stop at 10:00 followed by a
                            // point at 10:15 adds 15 minutes to both totals, while one followed at
                            // 10:08 adds only to TempoParadoTotal.
                            if (tempoParado.TotalMinutes > QTD_MAX_PER_REQUEST_ALARMES)
                                estatisticasModel.TempoParadoConsiderado = estatisticasModel.TempoParadoConsiderado.Add(tempoParado);
                        }

                        estatisticasModel.NumeroParadas++;

                        objHistoricoModel.InfoWindow = new PainelHistorico(objHistoricoModel);
                    }
                    else
                    {
                        // Movement time is the gap to the next point, or zero for the last point.
                        // Gaps over 10 minutes also go into TempoMovimentoConsiderado.
                        var proximoPonto = i + 1;
                        var tempoMovimento = (((i + 1) < retorno.Count) && proximoPonto > -1) ?

                        retorno[proximoPonto].DataHora.Value.Subtract(retorno[i].DataHora.Value) :
                        retorno[i].DataHora.Value.Subtract(retorno[i].DataHora.Value);

                        estatisticasModel.TempoMovimentoTotal = estatisticasModel.TempoMovimentoTotal.Add(tempoMovimento);

                        if (tempoMovimento.TotalMinutes > QTD_MAX_PER_REQUEST_ALARMES)
                            estatisticasModel.TempoMovimentoConsiderado = estatisticasModel.TempoMovimentoConsiderado.Add(tempoMovimento);

                        objHistoricoModel.InfoWindow = new PainelHistorico(objHistoricoModel);
                    }


                    // Speeds are summed here and divided by the point count after the loop.
                    estatisticasModel.VelocidadeMedia += retorno[i].Velocidade.Value;


                    listaSaida.Add(objHistoricoModel);
                }


                //Processa os dados estatísticos
                estatisticasModel.VelocidadeMedia = estatisticasModel.VelocidadeMedia / retorno.Count;
                // Converts meters to kilometers rounded to two decimals; for example, 12340 m
                // becomes 12.34.
                estatisticasModel.DistanciaTotal = Math.Round(estatisticasModel.DistanciaTotal / 1000, 2);
            }
            // With no points, every total keeps its default and the copied average is 0.
            estatisticasModel.VelocidadeMediaConsiderada = estatisticasModel.VelocidadeMedia;

            return new HistoricoViewModel(listaSaida, estatisticasModel);
        }

        /// <summary>
        /// Duration from one point to the next. Passing the same point twice gives TimeSpan.Zero.
        /// </summary>
        public static TimeSpan ProcessaInfoPontoParado(HistoricoPonto ponto, HistoricoPonto proximoPonto)
        {
            return proximoPonto.DataHora.Value.Subtract(ponto.DataHora.Value);
        }

        [HttpGet]
        public string TratarAlarme(string regraOrigem, int codigoAlarme, bool editarAlarme, string connectionId)
        {
            // Tries to lock one alarm for the given connection. On success, the model gets the
            // convocation flag, the justification lists and, when editarAlarme is true, the
            // alarm's current state. On failure, only the in-treatment message is set. The lock
            // must later be released through FinalizarAlarmes or RemoverAlarmeCache.
            var tratarAlarmesVM = new TratarAlarmesVeiculosViewModel();

            
            if (tratarAlarmesVM.CodigosAlarmes == null)
                tratarAlarmesVM.CodigosAlarmes = new List<int>();
            else
                tratarAlarmesVM.CodigosAlarmes.Clear();

            tratarAlarmesVM.CodigosAlarmes.Add(codigoAlarme);
            tratarAlarmesVM.MensagemTravaAlarme = string.Empty;
            var sucesso = _veiculosComando.TravarAlarmeVeiculoUsuario(connectionId, tratarAlarmesVM.CodigosAlarmes);

            if (sucesso)
            {
                LoadViewModelTratarAlarmeVeiculo(tratarAlarmesVM, editarAlarme, regraOrigem);
            }
            else
                tratarAlarmesVM.MensagemTravaAlarme = Resources.ResourcesVeiculos.Alarmes_Em_Tratamento;

            return tratarAlarmesVM.ToJson(false);
        }

        [HttpPost]
        public string TratarAlarmeTodos(TratarTodosAlarmesViewModel objTratarTodosAlarmesVM)
        {
            // Locks many alarms at once, all or nothing. A request holding more codes than the
            // count in Total_Alarmes_Qtde is rejected before any lock is taken, and that resource
            // must contain an integer.
            var tratarAlarmesVM = new TratarAlarmesVeiculosViewModel();
            if (objTratarTodosAlarmesVM.CodigosAlarmes.Count > int.Parse(Resources.ResourcesVeiculos.Total_Alarmes_Qtde))
            {
                tratarAlarmesVM.MensagemTravaAlarme = string.Format(Resources.ResourcesVeiculos.Total_Alarmes_Excedido, Resources.ResourcesVeiculos.Total_Alarmes_Qtde, objTratarTodosAlarmesVM.CodigosAlarmes.Count);
                return tratarAlarmesVM.ToJson(false);
            }

            // Each code is locked separately so the codes that succeeded are known. ToList runs
            // each lock call exactly once.
            var travados = objTratarTodosAlarmesVM.CodigosAlarmes.Where(codigo => _veiculosComando.TravarAlarmeVeiculoUsuario(objTratarTodosAlarmesVM.ConnectionId, new List<int> { codigo })).ToList();
            // Partial success counts as failure. For example, with 5 codes requested and 4 locked,
            // those 4 locks are released.
            var sucesso = travados.Count == objTratarTodosAlarmesVM.CodigosAlarmes.Count;
            tratarAlarmesVM.CodigosAlarmes = objTratarTodosAlarmesVM.CodigosAlarmes;
            tratarAlarmesVM.MensagemTravaAlarme = string.Empty;

            if (sucesso)
            {
                LoadViewModelTratarAlarmeVeiculo(tratarAlarmesVM, objTratarTodosAlarmesVM.EditarAlarme, objTratarTodosAlarmesVM.RegraOrigem);
                return tratarAlarmesVM.ToJson(false);
            }
            else
            {
                // Releases only the locks this call took; other users' locks are kept.
                _veiculosComando.RemoverTravaAlarmeVeiculoUsuario(objTratarTodosAlarmesVM.ConnectionId, travados);

                tratarAlarmesVM.MensagemTravaAlarme = Resources.ResourcesVeiculos.Alarmes_Em_Tratamento;
                return tratarAlarmesVM.ToJson(false);
            }
            
        }

        [HttpGet]
        public string CarregarContextoAlarme(int codigoAlarme)
        {
            // Builds the track around one alarm as JSON: points up to the alarm time (Menores),
            // points from it onward (Maiores), and the alarm's position and description.
            bool usarGmtHistorico;
            bool.TryParse(ConfigurationManager.AppSettings["UsarGMTHistorico"], out usarGmtHistorico);

            var configuracaoEnlace = default(ConfiguracaoEnlace);
            var dataMenor = default(DateTime?);
            var dataMaior = default(DateTime?);
            var retornoMaior = new List<HistoricoDE>();
            var retornoMenor = new List<HistoricoDE>();

            var veiculoAlarme = _veiculosConsulta.CarregarAlarmePlotagem(codigoAlarme);
            // Falls back to local time when GMT is configured but the alarm has no GMT timestamp.
            // This choice drives both the history query and the split below.
            if (usarGmtHistorico && veiculoAlarme.DatahoraGMT == null)
                usarGmtHistorico = false;

            // Fetches points before the alarm time. The minimum quantity and the hour window come
            // from the admin configuration.
            var playbackAlarme = _veiculosConsulta.CarregarHistoricoAdicional(veiculoAlarme.CodigoVeiculo, usarGmtHistorico ? veiculoAlarme.DatahoraGMT.Value : veiculoAlarme.DataHoraAlarme.Value, CondicaoBuscaHistorico.TodosMenoresQueData, ConfiguracoesAdmin.Configuracoes.QuantidadeMinima, ConfiguracoesAdmin.Configuracoes.IntevaloHorasPontosHistorico, usarGmtHistorico);

            var dataHoraTicksMaiores = usarGmtHistorico ? veiculoAlarme.DatahoraGMT.Value.Ticks : veiculoAlarme.DataHoraAlarme.Value.Ticks;
            if (usarGmtHistorico)
            {
                // Both comparisons include equality, so a point at exactly the alarm time lands in
                // both lists; the check further down drops one copy.
                retornoMenor = playbackAlarme.AsParallel().Where(h => h.DataHoraGMT.Value.Ticks <= dataHoraTicksMaiores).OrderByDescending(h => h.DataHoraGMT).ToList();
                retornoMaior = playbackAlarme.AsParallel().Where(h => h.DataHoraGMT.Value.Ticks >= dataHoraTicksMaiores).OrderBy(h => h.DataHoraGMT).ToList();
            }
            else
            {
                retornoMenor = playbackAlarme.AsParallel().Where(h => h.DataHora.Value.Ticks <= dataHoraTicksMaiores).OrderByDescending(h => h.DataHora).ToList();
                retornoMaior = playbackAlarme.AsParallel().Where(h => h.DataHora.Value.Ticks >= dataHoraTicksMaiores).OrderBy(h => h.DataHora).ToList();
            }

            // RegraOrigem must hold a value whose text is a TiposAlarme name or number, or
            // Enum.Parse throws.
            var tipoAlarme = (TiposAlarme)Enum.Parse(typeof(TiposAlarme), veiculoAlarme.RegraOrigem.Value.ToString());
            var historicoMenorModel = Helpers.HelperDetalhes.ProcessaListaHistorico2Model(retornoMenor, int.MaxValue, true, configuracaoEnlace, tipoAlarme, dataMenor, dataMaior).OrderBy(c => c.DataHoraCompleta).ToList();
            var historicoMaiorModel = Helpers.HelperDetalhes.ProcessaListaHistorico2Model(retornoMaior, int.MaxValue, false, configuracaoEnlace, tipoAlarme, dataMenor, dataMaior).OrderBy(c => c.DataHoraCompleta).ToList();
            // When both sides hold exactly 50 items, the boundary items come from the whole
            // history processed in time order: item 49 ends Menores and item 50 starts Maiores.
            if (historicoMenorModel.Count == 50 && historicoMaiorModel.Count == 50)
            {
                var historicoMenorBusca =
                usarGmtHistorico
                    ? Helpers.HelperDetalhes.ProcessaListaHistorico2Model(playbackAlarme.OrderBy(h => h.DataHoraGMT).ToList(), int.MaxValue, false, configuracaoEnlace, tipoAlarme, dataMenor, dataMaior).OrderBy(c => c.DataHoraGMT).ToList()
                    : Helpers.HelperDetalhes.ProcessaListaHistorico2Model(playbackAlarme.OrderBy(h => h.DataHora).ToList(), int.MaxValue, false, configuracaoEnlace, tipoAlarme, dataMenor, dataMaior).OrderBy(c => c.DataHora).ToList();

                historicoMenorModel[49] = historicoMenorBusca[49];
                historicoMaiorModel[0] = historicoMenorBusca[50];
            }

            // Removes the first later point when it repeats the time of the last earlier point.
            if (historicoMaiorModel[0].DataHora == historicoMenorModel[historicoMenorModel.Count - 1].DataHora)
                historicoMaiorModel.RemoveAt(0);

            var veiculoAlarmeDetalhes = new AlarmeContextoViewModel();
            // Empresa is cleared before serialization, and the serializer below ignores reference
            // loops.
            veiculoAlarme.Empresa = null;
            veiculoAlarmeDetalhes.VeiculoAlarme = veiculoAlarme;
            // Coordinates are stored as integers in millionths of a degree; for example, -23550520
            // becomes -23.55052.
            veiculoAlarmeDetalhes.Longitude = ((double)veiculoAlarme.Longitude.Value) / 1000000;
            veiculoAlarmeDetalhes.Latitude = ((double)veiculoAlarme.Latitude.Value) / 1000000;
            // The user's description takes priority. The device event description is used only
            // when the user's is empty, and with neither, Descricao keeps its default.
            if (veiculoAlarme.AlarmesEventos != null && !string.IsNullOrWhiteSpace(veiculoAlarme.AlarmesEventos.DescricaoUsuario))
            {
                veiculoAlarmeDetalhes.Descricao = veiculoAlarme.AlarmesEventos.DescricaoUsuario;
            }
            else if (veiculoAlarme.AlarmesEventos != null
                && veiculoAlarme.AlarmesEventos.DispositivosEventos != null
                && !string.IsNullOrWhiteSpace(veiculoAlarme.AlarmesEventos.DispositivosEventos.Descricao))
            {
                veiculoAlarmeDetalhes.Descricao = veiculoAlarme.AlarmesEventos.DispositivosEventos.Descricao;
            }
            veiculoAlarmeDetalhes.InformacoesAdicionais = veiculoAlarme.InformacoesAdicionais;
            // Shown as day/month and time without the year, for example 05/03 14:07:09. The value
            // is empty when the alarm has no time.
            veiculoAlarmeDetalhes.DataHora = veiculoAlarme.DataHoraAlarme.HasValue ? String.Format("{0:dd/MM HH:mm:ss}", veiculoAlarme.DataHoraAlarme.Value) : String.Empty;
            veiculoAlarmeDetalhes.Maiores = historicoMaiorModel;
            veiculoAlarmeDetalhes.Menores = historicoMenorModel;

            return JsonConvert.SerializeObject(veiculoAlarmeDetalhes, Formatting.None, new JsonSerializerSettings() { ReferenceLoopHandling = ReferenceLoopHandling.Ignore });
        }

        [HttpPost]
        public string FinalizarAlarmes(TratarAlarmesVeiculosViewModel tratarAlarmeVeiculoVM)
        {
            // Saves the treatment of the locked alarms, then releases their locks. Edicao selects
            // editing an already treated alarm instead of treating it for the first time. The
            // result is a resource message serialized as JSON.
            if (tratarAlarmeVeiculoVM != null)
            {
                int? codJustificativa = null;
                codJustificativa = null;
                // Status "A" uses the validation justification and "I" uses the invalidation one.
                // Any other status is saved with no justification.
                if (tratarAlarmeVeiculoVM.StatusSelecionado.Equals("A"))
                    codJustificativa = tratarAlarmeVeiculoVM.JustificativaSelecionada;
                else if (tratarAlarmeVeiculoVM.StatusSelecionado.Equals("I"))
                    codJustificativa = tratarAlarmeVeiculoVM.JustificativaInvalidacaoSelecionada;

                var UsuarioLogado = System.Web.Security.Membership.GetUser() as UsuarioMembership;

                if (UsuarioLogado != null)
                {
                    bool sucesso;
                    if (!tratarAlarmeVeiculoVM.Edicao)
                    {
                        var retorno = _veiculosComando.TratarAlarmeVeiculo(
                            tratarAlarmeVeiculoVM.CodigosAlarmes,
                            tratarAlarmeVeiculoVM.StatusSelecionado,
                            codJustificativa,
                            tratarAlarmeVeiculoVM.Observacao,
                            UsuarioLogado.CodigoUsuario);
                        sucesso = retorno.Sucesso;
                    }
                    else
                        sucesso = _veiculosComando.EditarAlarmeVeiculo(
                            tratarAlarmeVeiculoVM.CodigosAlarmes,
                            tratarAlarmeVeiculoVM.StatusSelecionado,
                            codJustificativa,
                            tratarAlarmeVeiculoVM.Observacao,
                            UsuarioLogado.CodigoUsuario);

                    // Runs after either outcome of the save, releasing the locks that TratarAlarme
                    // or TratarAlarmeTodos took for this connection.
                    _veiculosComando.RemoverTravaAlarmeVeiculoUsuario(tratarAlarmeVeiculoVM.ConnectionID, tratarAlarmeVeiculoVM.CodigosAlarmes);
                    return
                        sucesso
                            ? Resources.ResourcesVeiculos.Tratamento_Alarme_Sucesso.ToJson(false)
                            : Resources.ResourcesVeiculos.Tratamento_Alarme_Erro.ToJson(false);
                }
                else
                    return Resources.ResourcesVeiculos.Impossivel_Recuperar_Usuario.ToJson(false);
            }

            return Resources.ResourcesVeiculos.Impossivel_Tratar_Alarme.ToJson(false);
        }

        [HttpPost]
        public string RemoverAlarmeCache(TratarAlarmesVeiculosViewModel tratarAlarmeVeiculoVM)
        {
            // Releases the locks for the given codes and connection without saving anything.
            _veiculosComando.RemoverTravaAlarmeVeiculoUsuario(tratarAlarmeVeiculoVM.ConnectionID, tratarAlarmeVeiculoVM.CodigosAlarmes);
            return Resources.ResourcesVeiculos.Remover_Alarme_Cache.ToJson(false);
        }

        /// <summary>
        /// Filtro dos alarmes disponiveis
        /// </summary>
        /// <param name="filtro"></param>
        private void CarregaFiltroAlarmes(FiltroAlarmesViewModel filtro)
        {
            FiltrosDisponiveisVE filtrosDisponiveis = null;

            // Failures are logged and swallowed, leaving the filter without alarm types so Index
            // can still return data.
            try
            {
                var UsuarioLogado = System.Web.Security.Membership.GetUser() as UsuarioMembership;

                var listaOperacoesDoUsuario =
                    UsuarioLogado != null && UsuarioLogado.VeiculosOperacoes != null && UsuarioLogado.VeiculosOperacoes.Count > 0
                        ? UsuarioLogado.VeiculosOperacoes.Keys.Select(op => op).ToList()
                        : new List<int>();

                // TiposAlarmes and AlarmesFiltro are set only when types are found; otherwise they
                // keep their previous values.
                filtrosDisponiveis = _veiculosConsulta.CarregarFiltrosDisponiveisVeiculos(listaOperacoesDoUsuario);
                if (filtrosDisponiveis != null && filtrosDisponiveis.TiposAlarmesTelemetria != null && filtrosDisponiveis.TiposAlarmesTelemetria.Any())
                {
                    filtro.TiposAlarmes = filtrosDisponiveis.TiposAlarmesTelemetria;
                    filtro.AlarmesFiltro = GetAlarmesFiltros(filtrosDisponiveis.TiposAlarmesTelemetria);
                }

            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Maps each selectable item's Text and Value to a filter entry. Null or empty input gives
        /// an empty list.
        /// </summary>
        private List<FiltroAlarmeModel> GetAlarmesFiltros(IEnumerable<ItemSelecionavel> itens)
        {
            List<FiltroAlarmeModel> alarmes = new List<FiltroAlarmeModel>();
            if (itens != null && itens.Any())
            {
                foreach (var alarme in itens)
                {
                    var alarmeModel = new FiltroAlarmeModel
                    {
                        Name = alarme.Text,
                        Value = alarme.Value
                    };
                    alarmes.Add(alarmeModel);
                }
            }
            return alarmes;
        }

        /// <summary>
        /// Realiza a consulta dos alarmes de acordo com o status informado
        /// </summary>
        /// <param name="filtro"></param>
        private VeiculoDetalhesViewModel CarregarAlarmesPendentes(FiltroAlarmesViewModel filtro)
        {
            var objVeicDetalhesViewModel = new VeiculoDetalhesViewModel();
            //Converte os filtros passado
            var listaTiposAlarmes = new List<int>();
            DateTime? dataFiltro = null;
            bool? ordenacaoData = null;

            if (filtro.Data.HasValue)
            {
                dataFiltro = filtro.Data.Value;
                ordenacaoData = filtro.OrdenacaoData;
            }

            // Here each selected type is one number per element, unlike PaginarListaAlarmes, which
            // splits a comma-joined first element.
            if (filtro.TiposAlarmesSelecionados != null && filtro.TiposAlarmesSelecionados.Count > 0)
                listaTiposAlarmes = filtro.TiposAlarmesSelecionados.Select(r => int.Parse(r)).ToList();


            if (!string.IsNullOrWhiteSpace(filtro.ConnectionID))
            {
                // The online user's filter is updated in place with the new date, day count and
                // comma-joined types, so the registry holds the current filter for this
                // connection.
                var usuarioOnline = (Dominio.Veiculos.Infra.UsuarioVeiculo)UsersOnline.Instance(TipoPersistenteConnection.Veicul).Get(filtro.ConnectionID);
                if (usuarioOnline != null && usuarioOnline.Filtro != null)
                {
                    var statusAlarme = usuarioOnline.Filtro;
                    statusAlarme.DataHora = dataFiltro;
                    statusAlarme.QtdDiasAnteriores = filtro.QtdeDiasAnteriores;
                    if (filtro.TiposAlarmesSelecionados != null && filtro.TiposAlarmesSelecionados.Count > 0)
                        statusAlarme.TiposAlarmesTelemetria = string.Join(",", filtro.TiposAlarmesSelecionados);
                    else statusAlarme.TiposAlarmesTelemetria = string.Empty;

                    ((Dominio.Veiculos.Infra.UsuarioVeiculo)UsersOnline.Instance(TipoPersistenteConnection.Veicul).Get(filtro.ConnectionID)).Filtro = statusAlarme;

                }
            }
            var user = System.Web.Security.Membership.GetUser() as UsuarioMembership;
            var listaOperacoesDoUsuario =
                user != null && user.VeiculosOperacoes != null && user.VeiculosOperacoes.Count > 0
                    ? user.VeiculosOperacoes.Keys.Select(op => op).ToList()
                    : new List<int>();

            // Always loads the first page of pending ("P") alarms, and the situation list is
            // cleared after the query.
            var listaSituacao = new List<string>() { "P" };

            var listaAlarmesTelemetria = _veiculosConsulta.CarregarVeiculosAlarmesTelemetria(filtro.CodigoVeiculo, listaOperacoesDoUsuario, listaTiposAlarmes, listaSituacao,
                                                                                             dataFiltro, filtro.timezoneSelecionadoInicial, ordenacaoData, QTD_MAX_PER_REQUEST_ALARMES, 0, user.TipoUsuario.NivelAcesso).ToList();

            listaSituacao.Clear();

            listaAlarmesTelemetria.ForEach(i => objVeicDetalhesViewModel.Pendentes.Add(new AlarmeModel(i)));
            return objVeicDetalhesViewModel;
        }

        private VeiculoDetalhesViewModel FiltrarVeiculoAlarmes(FiltroAlarmesViewModel filtro)
        {
            var objVeicDetalhesViewModel = new VeiculoDetalhesViewModel();

            var listaTiposAlarmes = new List<int>();
            DateTime? dataFiltro = null;
            bool? ordenacaoData = null;

            if (filtro.Data.HasValue)
            {
                dataFiltro = filtro.Data.Value;
                ordenacaoData = filtro.OrdenacaoData;
            }

            if (filtro.TiposAlarmesSelecionados != null && filtro.TiposAlarmesSelecionados.Count > 0)
                listaTiposAlarmes = filtro.TiposAlarmesSelecionados.Select(r => int.Parse(r)).ToList();


            if (!string.IsNullOrWhiteSpace(filtro.ConnectionID))
            {
                var usuarioOnline = (Dominio.Veiculos.Infra.UsuarioVeiculo)UsersOnline.Instance(TipoPersistenteConnection.Veicul).Get(filtro.ConnectionID);
                if (usuarioOnline != null && usuarioOnline.Filtro != null)
                {
                    var statusAlarme = usuarioOnline.Filtro;
                    statusAlarme.DataHora = dataFiltro;
                    statusAlarme.QtdDiasAnteriores = filtro.QtdeDiasAnteriores;
                    if (filtro.TiposAlarmesSelecionados != null && filtro.TiposAlarmesSelecionados.Count > 0)
                        statusAlarme.TiposAlarmesTelemetria = string.Join(",", filtro.TiposAlarmesSelecionados);
                    else statusAlarme.TiposAlarmesTelemetria = string.Empty;

                    ((Dominio.Veiculos.Infra.UsuarioVeiculo)UsersOnline.Instance(TipoPersistenteConnection.Veicul).Get(filtro.ConnectionID)).Filtro = statusAlarme;

                }
            }
            var user = System.Web.Security.Membership.GetUser() as UsuarioMembership;
            var listaOperacoesDoUsuario =
                    user != null && user.VeiculosOperacoes != null && user.VeiculosOperacoes.Count > 0
                        ? user.VeiculosOperacoes.Keys.Select(op => op).ToList()
                        : new List<int>();

            var listaSituacao = new List<string>();

            

            if (filtro.StatusAlarmeFiltro.Equals("P"))
            {
                listaSituacao.Add("P");
                var listaAlarmesPendentesTelemetria = _veiculosConsulta.CarregarVeiculosAlarmesTelemetria(filtro.CodigoVeiculo, listaOperacoesDoUsuario, listaTiposAlarmes, listaSituacao,
                                                                                             dataFiltro, filtro.timezoneSelecionadoInicial, ordenacaoData, QTD_MAX_PER_REQUEST_ALARMES, 0, user.TipoUsuario.NivelAcesso).ToList();
                listaSituacao.Clear();
                listaAlarmesPendentesTelemetria.ForEach(i => objVeicDetalhesViewModel.Pendentes.Add(new AlarmeModel(i)));
            }
            else if (filtro.StatusAlarmeFiltro.Equals("F"))
            {
                listaSituacao.Add("F");
                listaSituacao.Add("A");

                var listaAlarmesValidadosTelemetria = _veiculosConsulta.CarregarVeiculosAlarmesTelemetria(filtro.CodigoVeiculo, listaOperacoesDoUsuario, listaTiposAlarmes, listaSituacao,
                                                                                                           dataFiltro, filtro.timezoneSelecionadoInicial, ordenacaoData, QTD_MAX_PER_REQUEST_ALARMES, 0, user.TipoUsuario.NivelAcesso).ToList();
                listaSituacao.Clear();
                listaAlarmesValidadosTelemetria.ForEach(i => objVeicDetalhesViewModel.Validos.Add(new AlarmeModel(i)));
            }
            else
            {
                listaSituacao.Add("I");
                var listaAlarmesTelemetria = _veiculosConsulta.CarregarVeiculosAlarmesTelemetria(filtro.CodigoVeiculo, listaOperacoesDoUsuario, listaTiposAlarmes, listaSituacao,
                                                                                             dataFiltro, filtro.timezoneSelecionadoInicial, ordenacaoData, QTD_MAX_PER_REQUEST_ALARMES, 0, user.TipoUsuario.NivelAcesso).ToList();

                listaAlarmesTelemetria.ForEach(i => objVeicDetalhesViewModel.Invalidos.Add(new AlarmeModel(i)));

            }

            return objVeicDetalhesViewModel;
        }

        /// <summary>
        /// Fills the treatment model with three things: the convocation flag over all codes, the
        /// first alarm's current state when editing, and both justification lists for the rule
        /// origin and the user's company.
        /// </summary>
        private void LoadViewModelTratarAlarmeVeiculo(TratarAlarmesVeiculosViewModel objTratarAlarmeVeiculoViewModel, bool edicaoAlarme, string regraOrigem)
        {
            var UsuarioLogado = System.Web.Security.Membership.GetUser() as UsuarioMembership;
            ListaJustificativas justificativas;
            var alarmesConvocados = false;
            foreach (var codAlarme in objTratarAlarmeVeiculoViewModel.CodigosAlarmes)
                alarmesConvocados |= _veiculosConsulta.ExisteConvocacaoParaAlarme(codAlarme);

            objTratarAlarmeVeiculoViewModel.ExisteConvocacaoParaOAlarme = alarmesConvocados;

            if (edicaoAlarme)
            {
                var alarme = _veiculosConsulta.CarregarAlarmePorCodigoDetalhes(objTratarAlarmeVeiculoViewModel.CodigosAlarmes.FirstOrDefault());
                objTratarAlarmeVeiculoViewModel.Observacao = alarme.Observacao;

                // The stored justification goes to the validation or the invalidation selector,
                // depending on whether the status is "A" or "I".
                if (alarme.CodigoJustificativaTabVertical.HasValue && alarme.Status.Equals("A"))
                {
                    objTratarAlarmeVeiculoViewModel.JustificativaSelecionada = alarme.CodigoJustificativaTabVertical.Value;

                }
                else if (alarme.CodigoJustificativaTabVertical.HasValue && alarme.Status.Equals("I"))
                {
                    objTratarAlarmeVeiculoViewModel.JustificativaInvalidacaoSelecionada = alarme.CodigoJustificativaTabVertical.Value;
                }

                objTratarAlarmeVeiculoViewModel.StatusSelecionado = alarme.Status;
                objTratarAlarmeVeiculoViewModel.Status = alarme.Status;
                objTratarAlarmeVeiculoViewModel.Edicao = true;
            }

            // The lists are built after the edit branch so the preselected codes loaded there are
            // marked.
            justificativas = _veiculosConsulta.CarregarPorCodigoVinculacaoJustificativaRegraOrigem(regraOrigem, UsuarioLogado.CodigoEmpresa);
            objTratarAlarmeVeiculoViewModel.Justificativas = CriaListaJustificativas(justificativas.Justificativas, objTratarAlarmeVeiculoViewModel.JustificativaSelecionada);
            objTratarAlarmeVeiculoViewModel.JustificativasInvalidacao = CriaListaJustificativas(justificativas.JustificativasInvalidacao, objTratarAlarmeVeiculoViewModel.JustificativaInvalidacaoSelecionada);
        }

        /// <summary>
        /// Builds a dropdown with a "-1" placeholder inserted first. The placeholder stays selected
        /// unless an item matches codJustificativa. For example, code 5 among items 3 and 5 selects
        /// item 5 and deselects the placeholder.
        /// </summary>
        private List<SelectListItem> CriaListaJustificativas(List<Justificativas> justificativas, int? codJustificativa)
        {
            List<SelectListItem> lista = new List<SelectListItem>();
            SelectListItem selecione = new SelectListItem();
            selecione.Text = Resources.ResourcesVeiculos.Selecione;
            selecione.Value = "-1";
            selecione.Selected = true;

            foreach (var item in justificativas)
            {
                SelectListItem justificativa = new SelectListItem();
                justificativa.Value = item.CodigoJustificativa.ToString();
                justificativa.Text = item.DescricaoJustificativa;

                if (codJustificativa != null && codJustificativa.Value.Equals(item.CodigoJustificativa))
                {
                    selecione.Selected = false;
                    justificativa.Selected = true;
                }
                lista.Add(justificativa);
            }
            lista.Insert(0, selecione);
            return lista;
        }

        #endregion
    }
}
