/*
 * Serves the real-time operations screen: it builds the page model, answers JSON filter requests
 * for FCVs and returns per-FCV data and indicator counts. CriarViewModel loads the available
 * filter lists, fills empty ones with enum-generated defaults and restores the user's saved filter
 * into the model. Filtrar parses the client's filter and, depending on the status, pages finished
 * FCVs through the query service (EnviarFiltroFinalizados) or filters the connection's cached FCVs
 * (EnviarFiltro). The quick-filter actions call those same two methods with fixed arguments. Both
 * paths save the filter through ManterFiltroUsuário before reading usuario.Filtro, push results
 * into the SignalR online user found by connection id, and convert them with ConverterViewModels.
 * The shared state is the membership user object, whose Filtro is read and reassigned, and the
 * online-user registry keyed by connectionId.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Dominio.Autenticador.Contratos.Aplicacao;
using Dominio.Comum.ObjetoValor;
using Dominio.Operacao.Contratos.Aplicacao;
using Dominio.Operacao.Enumeradores;
using Dominio.Operacao.Eventos;
using Dominio.Operacao.ObjetoValor;
using Dominio.Operacao.Permissoes.Enumeradores;
using InfraEstrutura;
using InfraEstrutura.Mobile;
using InfraEstrutura.SignalR;
using Area.Operacao.Filters;
using Area.Operacao.Helpers;
using Area.Operacao.Models;
using Area.Operacao.ViewModels.TempoReal;
using Newtonsoft.Json;
using AutoMapper;
using InfraEstrutura.Acesso;
using Contexto.Comum.Entidades;
using Aplicacao.Geral;
using UsersOnline = InfraEstrutura.SignalR.UsuariosSingalROnline;
using PermissoesUsuario = Dominio.Operacao.ObjetoValor.PermissoesUsuario;

namespace Area.Operacao.Controllers
{
    // Area.Operacao.Mapper (um namespace) esconderia AutoMapper.Mapper aqui dentro.
    using Mapper = AutoMapper.Mapper;
    /// <summary>
    /// Only authenticated users reach these actions. Most actions return raw strings, either
    /// serialized JSON or an empty string, rather than ActionResults, and the client has to treat
    /// an empty string as "nothing to show".
    /// </summary>
    [Authorize]
    [HandleError]
    public class TempoRealController : Controller
    {
        /// <summary>
        /// Query side: loads operations, available filters, pages of finished FCVs and the counts
        /// used by the indicators.
        /// </summary>
        private readonly IOperacaoConsultaServico _servico;
        /// <summary>
        /// Command side: finishes an FCV and persists the user's filter.
        /// </summary>
        private readonly IOperacaoComandoServico _servicoComando;
        /// <summary>
        /// In-memory FCV store keyed by SignalR connection id; filters FCVs, drops a connection's
        /// filter cache, and loads a single FCV or its current position.
        /// </summary>
        private readonly IOperacaoCache _servicoCache;
        /// <summary>
        /// Receives every filter change together with the persisted copy, inside
        /// ManterFiltroUsuário.
        /// </summary>
        private readonly ISessaoControle _sessaoControle;

        public TempoRealController(IOperacaoConsultaServico servico, IOperacaoCache servicoCache, ISessaoControle sessaoControle, IOperacaoComandoServico servicoComando)
        {
            _servico = servico;
            _servicoCache = servicoCache;
            _sessaoControle = sessaoControle;
            _servicoComando = servicoComando;
            // These maps go into AutoMapper's static configuration and are registered again every
            // time a controller instance is constructed. The second map copies FiltroUsuario onto
            // the same type.
            Mapper.CreateMap<Fcv, FcvOP>();
            Mapper.CreateMap<Contexto.Operacao.Entidades.FiltroUsuario, Contexto.Operacao.Entidades.FiltroUsuario>();
        }

        [ActionMobile]
        public ActionResult Index()
        {
            // The desktop and mobile pages share one model; only the view and ViewBag flags
            // differ.
            var model = CriarViewModel();
            return View(model);
        }

        public ActionResult IndexMobile()
        {
            var model = CriarViewModel();
            // These ViewBag flags are read by the mobile view.
            ViewBag.ShowFiltro = true;
            ViewBag.ShowAtualizar = true;
            return View(model);
        }

        public string FinalizarFCV(int codigoFCV)
        {
            // Both messages are set up front, so the JSON carries them whatever the outcome, and
            // the client picks one by Sucesso.
            var resposta = new RespostaComando
            {
                MensagemErro = App_GlobalResources.Operacoes.MensagemFinalizacaoFCVErro,
                MensagemSucesso = App_GlobalResources.Operacoes.MensagemFinalizacaoFCVRealizada
            };

            try
            {
                // Sucesso comes only from the command result. If the call throws, it is never
                // assigned and the response is still returned after logging.
                resposta.Sucesso = _servicoComando.FinalizarFCV(codigoFCV);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }

            return resposta.ToJson();
        }

        [HttpPost]
        public string Filtrar(string filtro, string connectionId)
        {
            try
            {
                // A null or malformed payload throws here, and the catch below turns it into an
                // empty-string reply.
                var filtrosViewModel = filtro.JsonToObject<FiltrosViewModel>();

                // With nothing selected, no filter is saved and no data is sent.
                if (filtrosViewModel.ExisteFiltroSelecionado)
                {
                    // Each selection list becomes a comma-separated string, the format the
                    // session, command service and cache filter take; for example ["3","8"]
                    // becomes "3,8". A null list makes string.Join throw, which ends in the catch.
                    string terminais = string.Join(",", filtrosViewModel.TerminaisSelecionados);
                    string linhas = string.Join(",", filtrosViewModel.LinhasSelecionadas);
                    string linhasOrigens = string.Join(",", filtrosViewModel.LinhasOrigensSelecionadas);
                    string veiculos = string.Join(",", filtrosViewModel.VeiculosSelecionados);
                    var tabelas = filtrosViewModel.TabelasSelecionadas;
                    string tiposAlarmes = string.Join(",", filtrosViewModel.TiposAlarmesSelecionados);
                    string statusAlarme = filtrosViewModel.StatusAlarmeSelecionado;
                    string statusFCV = filtrosViewModel.StatusFCVSelecionado;
                    string motoristas = string.Join(",", filtrosViewModel.MotoristasSelecionados);
                    string operacoes = string.Join(",", filtrosViewModel.OperacoesSelecionadas);
                    string estadosFCVAtiva = string.Join(",", filtrosViewModel.EstadosFCVAtivaSelecionados);
                    string estadosFCVInativa = string.Join(",", filtrosViewModel.EstadosFCVInativaSelecionados);
                    string estadosFCVFinalizada = string.Join(",", filtrosViewModel.EstadosFCVFinalizadaSelecionados);
                    string ordernar = string.Join(",", filtrosViewModel.Ordenar);

                    // Page defaults: start at index 0 and take 30 items. int.TryParse writes 0 to
                    // its out argument when parsing fails, so a non-numeric Quantidade such as
                    // "abc" yields quantidade 0, not 30.
                    int indice = 0;
                    int quantidade = 30;
                    if (!String.IsNullOrWhiteSpace(filtrosViewModel.Indice))
                        int.TryParse(filtrosViewModel.Indice, out indice);
                    if (!String.IsNullOrWhiteSpace(filtrosViewModel.Quantidade))
                        int.TryParse(filtrosViewModel.Quantidade, out quantidade);

                    // caso o filtrosViewModel.DataFinalizado nao seja anterior ao momento atual, nao faz nada//
                    if (filtrosViewModel.DataFinalizado.Ticks >= DateTime.Now.Ticks)
                        return string.Empty;
                    //caso a requisição seja mobile e no saia do app, manter o estados de todos os FCVs//
                    if (BusMobile.ValidaMobileRequest(this.HttpContext.Request))
                    {
                        // On a mobile request, the first entry of the mobile status lists replaces
                        // the single-value status fields taken above.
                        if (filtrosViewModel.StatusFCVSelecionadoMobile != null && filtrosViewModel.StatusFCVSelecionadoMobile.Count > 0)
                            statusFCV = filtrosViewModel.StatusFCVSelecionadoMobile.FirstOrDefault();
                        if (filtrosViewModel.StatusAlarmeSelecionadoMobile != null && filtrosViewModel.StatusAlarmeSelecionadoMobile.Count > 0)
                            statusAlarme = filtrosViewModel.StatusAlarmeSelecionadoMobile.FirstOrDefault();
                    }
                    //caso a requisição seja mobile e no saia do app, manter o estados de todos os FCVs//

                    StatusFCV status;
                    // If parsing fails (null or unknown text), status keeps the enum's default
                    // value. A numeric string such as "7" parses even when no member has that
                    // value.
                    Enum.TryParse(statusFCV, out status);
                    var startTime = new Stopwatch();
                    startTime.Start();

                    // A finished status switches to the paged query path, which also uses the
                    // finished date, paging and finished states. Every other status filters the
                    // connection's cached FCVs, using the active and inactive states.
                    if (status.Equals(StatusFCV.Finalizada))
                    {
                        return EnviarFiltroFinalizados(connectionId, terminais, linhas, linhasOrigens, veiculos, tabelas, tiposAlarmes, statusFCV, statusAlarme, filtrosViewModel.DataFinalizado, motoristas, operacoes, estadosFCVFinalizada, indice, quantidade, ordernar);
                    }
                    else
                    {
                        return EnviarFiltro(connectionId, terminais, linhas, linhasOrigens, veiculos, tabelas, tiposAlarmes, statusFCV, statusAlarme, motoristas, operacoes, estadosFCVAtiva, estadosFCVInativa, ordernar);
                    }
                }
                return string.Empty;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return string.Empty;
            }
        }
        /// <summary>
        /// Returns one page of finished FCVs as JSON with Fcvs, the indicators flag and Total.
        /// Index 0 marks a fresh search, and later indices append pages to the same search.
        /// </summary>
        private string EnviarFiltroFinalizados(string connectionId,
          string terminais, string linhas, string linhasOrigens, string veiculos, List<ItemLista> tabelas, string tiposAlarmes,
          string statusFCV, string statusAlarme, DateTime dataFinalizado, string motoristas, string operacoes, string estadosFCVFinalizada, int indice, int quantidade, string ordenar)
        {
            // Only the first page clears the connection's filter cache and saves the new filter.
            // Later pages reuse whatever filter was saved when index 0 was requested.
            bool limparCache = indice == 0;
            var usuario = System.Web.Security.Membership.GetUser() as UsuarioMembership;
            // Line codes licensed to the user, attached to the filter so the finished query can
            // restrict by line.
            var listaLinhas = usuario.LinhasUsuario.Select(e => e.CodigoLinha).ToList();
            if (limparCache)
            {
                _servicoCache.RemoverFiltroCache(connectionId);
                ManterFiltroUsuário(usuario.CodigoUsuario, usuario.Filtro != null ? usuario.Filtro.Codigo : 0, terminais, linhas, linhasOrigens,
                  veiculos, tabelas, tiposAlarmes, statusFCV, statusAlarme, motoristas, operacoes, dataFinalizado, string.Empty, string.Empty, estadosFCVFinalizada, ordenar);
            }

            usuario.Filtro.LinhasUsuario = listaLinhas != null && listaLinhas.Any() ? listaLinhas : new List<int>();
            // The query receives the user's current Filtro object, which ManterFiltroUsuário ran
            // before on the first page.
            var response = _servico.CarregarFcvsFinalizadasPorFiltro(usuario.Filtro, indice, quantidade, usuario.Empresa.Codigo);
            
            var result = response.Fcvs.MapearListaPara<FcvOP>();
            if (!string.IsNullOrEmpty(connectionId) && result != null)
            {
                var usuarioOperacao = (UsuarioOperacao)UsersOnline.Instance(TipoPersistenteConnection.TempoReal).Get(connectionId);
                // An unknown connection id ends the request with an empty string, so the client
                // gets no page even though the query already ran.
                if (usuarioOperacao == null)
                    return string.Empty;
                // On the first page the online user takes the new filter and the results are
                // passed with true. Later pages call FcvProcessadas without that argument.
                if (limparCache)
                {
                    usuarioOperacao.Filtro = usuario.Filtro;
                    usuarioOperacao.FcvProcessadas(result, true);
                }
                else
                {
                    usuarioOperacao.FcvProcessadas(result);
                }
            }
            var fcvsViewModel = ConverterViewModels(result).ToList();
            bool habilitarIndicadoresOperacao = false;
            // The flag is false unless the setting exists and parses as a boolean; for example
            // "True" gives true, and a missing key or "yes" gives false.
            bool.TryParse(ConfigurationManager.AppSettings["HabilitarIndicadoresOperacao"], out habilitarIndicadoresOperacao);

            var lindicadoresOV = new { Fcvs = fcvsViewModel, HabilitarIndicadoresOperacao = habilitarIndicadoresOperacao, Total = response.Total };
            return lindicadoresOV.ToJson();
        }
        /// <summary>
        /// Filters the connection's cached in-progress FCVs. It always saves the filter, stamped
        /// with the current time, and returns JSON with Fcvs and the indicators flag but no Total.
        /// </summary>
        private string EnviarFiltro(string connectionId,
          string terminais, string linhas, string linhasOrigens, string veiculos, List<ItemLista> tabelas, string tiposAlarmes,
          string statusFCV, string statusAlarme, string motoristas, string operacoes, string estadosFCVAtiva, string estadosFCVInativa, string ordenar)
        {
            var usuario = System.Web.Security.Membership.GetUser() as UsuarioMembership;
            var listaLinhas = usuario.LinhasUsuario.Select(e => e.CodigoLinha).ToList();
            ManterFiltroUsuário(usuario.CodigoUsuario, usuario.Filtro != null ? usuario.Filtro.Codigo : 0, terminais, linhas, linhasOrigens,
            veiculos, tabelas, tiposAlarmes, statusFCV, statusAlarme, motoristas,
            operacoes, DateTime.Now, estadosFCVAtiva, estadosFCVInativa, string.Empty, ordenar);
            // Stays 0 when the user's company is its own planning company, otherwise carries the
            // company code. For example, Codigo 7 with CodigoEmpresaPlanejamento 3 gives 7, and
            // Codigo 3 with 3 gives 0.
            var codigoEmpresaPlanejamento = 0;
            if (usuario.Empresa.Codigo != usuario.Empresa.CodigoEmpresaPlanejamento)
                codigoEmpresaPlanejamento = usuario.Empresa.Codigo;

            IEnumerable<FcvOP> respFcvs =
              _servicoCache.FiltrarFCVs(connectionId, usuario.Filtro, usuario.VeiculosOperacoes, codigoEmpresaPlanejamento);

            //filtra os fcvs licenciados por linha para o usuario. mantendo no cache os mesmos caso o usuario tenha alguma alteracao na sua linha//
            if (listaLinhas.Any())
                respFcvs = respFcvs.Where(fcv => fcv.LinhasOrigemFCV.Any()
                                                    ? fcv.LinhasOrigemFCV.Distinct().Any(e => listaLinhas.Contains((e)))
                                                        : fcv.EnlaceAtual.CodigoLinha.HasValue && listaLinhas.Contains(fcv.EnlaceAtual.CodigoLinha.Value));

            // Unlike the finished path, a missing online user does not stop the reply; the data is
            // still returned.
            if (!string.IsNullOrEmpty(connectionId) && respFcvs != null)
            {

                var usuarioOperacao = (UsuarioOperacao)UsersOnline.Instance(TipoPersistenteConnection.TempoReal).Get(connectionId);
                if (usuario != null && usuarioOperacao != null)
                {
                    usuarioOperacao.Filtro = usuario.Filtro;
                    // The cached path always passes true, like the first page of the finished
                    // path.
                    usuarioOperacao.FcvProcessadas(respFcvs, true);
                }
            }

            var fcvsViewModel = ConverterViewModels(respFcvs).ToList();

            // "atrasados" sorts by DiffPrevisao, then InconformidadeChegada, both descending. Any
            // other non-empty value, such as "inicioFcv", sorts by DataHoraInicioFcv ascending. An
            // empty value keeps the line/table/journey order from ConverterViewModels. Both sorts
            // are stable, so ties keep that order.
            if (!string.IsNullOrEmpty(ordenar))
                fcvsViewModel = ordenar.Equals("atrasados")
                                    ? fcvsViewModel
                                        .OrderByDescending(x => x.PosicaoAtual.DiffPrevisao)
                                            .ThenByDescending(z => z.PosicaoAtual.InconformidadeChegada)
                                                .ToList()
                                                    : fcvsViewModel
                                                        .OrderBy(x => x.DataHoraInicioFcv)
                                                            .ToList();

            bool habilitarIndicadoresOperacao = false;
            bool.TryParse(ConfigurationManager.AppSettings["HabilitarIndicadoresOperacao"], out habilitarIndicadoresOperacao);

            var filtro = new { Fcvs = fcvsViewModel, HabilitarIndicadoresOperacao = habilitarIndicadoresOperacao };
            return filtro.ToJson();



        }
        /// <summary>
        /// Counts used by CarregarIndicadores, each scoped to the user, company and the saved
        /// filter date.
        /// </summary>
        private int QuantidadeLinhasFinalizadasPorFiltroUsuario(UsuarioMembership usuario)
        {
            return _servico.QuantidadeLinhasFinalizadasPorFiltroUsuario(usuario.CodigoUsuario, usuario.Empresa.Codigo, usuario.Filtro.DataHora);
        }
        /// <summary>
        /// Counts the in-progress FCVs in the connection's cache. It returns null when the saved
        /// filter date is set, is not MinValue and falls on a day other than today; for example, a
        /// filter saved for yesterday gives null.
        /// </summary>
        private int? QuantidadeEmExecucao(string connectionId, UsuarioMembership usuario)
        {
            // caso a ultima data do filtro != da data atual, nao execute e retorne null, das demais quantidades//
            if (usuario.Filtro.DataHora != null && usuario.Filtro.DataHora != DateTime.MinValue &&
                usuario.Filtro.DataHora.Value.Date != DateTime.Now.Date) return null;
            //caso a ultima data do filtro != da data atual, nao execute e retorne null, das demais quantidades//

            var filtro = new Contexto.Comum.Entidades.FiltroUsuario
            {
                Codigo = usuario.Filtro.Codigo,
                CodigoUsuario = usuario.CodigoUsuario,
                EstadosFCVAtiva = "0,1,2,3,4,5",
                StatusFcv = "1",
                StatusAlarme = "5",
            };

            var fcvs = _servicoCache.FiltrarFCVs(connectionId, filtro, usuario.VeiculosOperacoes, usuario.Empresa.Codigo);

            return fcvs.Count();
        }
        private int QuantidadePlanejadaPorFiltroUsuario(UsuarioMembership usuario)
        {
            return _servico.QuantidadePlanejadaPorFiltroUsuario(usuario.CodigoUsuario, usuario.Empresa.Codigo, usuario.Filtro.DataHora);
        }
        private int QuantidadeTrocasPorFiltroUsuario(UsuarioMembership usuario)
        {
            return _servico.QuantidadeTrocasPorFiltroUsuario(usuario.CodigoUsuario, usuario.Empresa.Codigo, usuario.Filtro.DataHora);
        }
        [HttpGet]
        public string CarregarIndicadores(string connectionId)
        {
            var usuario = System.Web.Security.Membership.GetUser() as UsuarioMembership;
            bool habilitarIndicadoresOperacao = false;
            Boolean.TryParse(ConfigurationManager.AppSettings["HabilitarIndicadoresOperacao"], out habilitarIndicadoresOperacao);

            // With the setting off or missing, the reply is an empty string and no counts are
            // queried.
            if (habilitarIndicadoresOperacao)
            {
                var quantidadePlanejadas = QuantidadePlanejadaPorFiltroUsuario(usuario);
                var quantidadeFinalizadas = QuantidadeLinhasFinalizadasPorFiltroUsuario(usuario);
                // This count is nullable; when it is null, the sum below and the percentage become
                // null too.
                var quantidadeEmExecucao = QuantidadeEmExecucao(connectionId, usuario);
                var quantidadeTrocas = QuantidadeTrocasPorFiltroUsuario(usuario);

                // The sum is converted to float before dividing, so integer division does not
                // truncate. Example: 40 finished, 10 in progress and 200 planned give 50 / 200 *
                // 100 = 25. With 0 planned, float division gives Infinity, or NaN when the sum is
                // also 0.
                float? percentualExecucao = (quantidadeFinalizadas + quantidadeEmExecucao) / (float)quantidadePlanejadas * 100;

                var indicador = new
                {
                    Planejadas = quantidadePlanejadas,
                    Finalizadas = quantidadeFinalizadas,
                    EmExecucao = quantidadeEmExecucao,
                    Trocas = quantidadeTrocas,
                    PercentualExecucao = percentualExecucao
                };

                return indicador.ToJson();

            }
            else
                return String.Empty;
        }

        [HttpGet]
        public string FiltrarFinalizadas(string connectionId)
        {
            // Today's date is used unless the saved filter has a real date.
            var dataReferencia = DateTime.Today;
            var usuario = System.Web.Security.Membership.GetUser() as UsuarioMembership;

            if (usuario.Filtro.DataHora != null && usuario.Filtro.DataHora != DateTime.MinValue)
                dataReferencia = usuario.Filtro.DataHora.Value;

            // Enum GetHashCode returns the underlying integer, so the status arguments are numeric
            // strings, the same form Filtrar's Enum.TryParse reads. Index 0 makes this a fresh
            // first page of 30 items, which clears the cache and saves the filter.
            return EnviarFiltroFinalizados(connectionId, string.Empty, string.Empty, string.Empty, string.Empty, new List<ItemLista>(), string.Empty, StatusFCV.Finalizada.GetHashCode().ToString(), StatusAlarme.NaoSelecionado.GetHashCode().ToString(),
                dataReferencia, string.Empty, string.Empty, "0", 0, 30, string.Empty);
        }
        [HttpGet]
        public string FiltrarEmViagem(string connectionId)
        {
            // Quick filter: in-trip status with all active states "0,1,2,3,4,5" and no ordering.
            return EnviarFiltro(connectionId, string.Empty, string.Empty, string.Empty, string.Empty, new List<ItemLista>(), string.Empty, StatusFCV.EmViagem.GetHashCode().ToString(), StatusAlarme.NaoSelecionado.GetHashCode().ToString(), string.Empty,
              string.Empty, "0,1,2,3,4,5", string.Empty, string.Empty);
        }

        [HttpGet]
        public string FiltrarComAtraso(string connectionId)
        {
            // Same as the in-trip quick filter but restricted to active state "5".
            return EnviarFiltro(connectionId, string.Empty, string.Empty, string.Empty, string.Empty, new List<ItemLista>(), string.Empty, StatusFCV.EmViagem.GetHashCode().ToString(), StatusAlarme.NaoSelecionado.GetHashCode().ToString(), string.Empty,
              string.Empty, "5", string.Empty, string.Empty);
        }

        [HttpGet]
        public string FiltrarNaoExecutadas(string connectionId)
        {
            // Not-executed status with inactive state "1"; FiltrarNaoIniciadas differs only by
            // using inactive state "2".
            return EnviarFiltro(connectionId, string.Empty, string.Empty, string.Empty, string.Empty, new List<ItemLista>(), string.Empty, StatusFCV.NaoExecutada.GetHashCode().ToString(), StatusAlarme.NaoSelecionado.GetHashCode().ToString(), string.Empty,
              string.Empty, string.Empty, "1", string.Empty);
        }

        [HttpGet]
        public string FiltrarNaoIniciadas(string connectionId)
        {
            return EnviarFiltro(connectionId, string.Empty, string.Empty, string.Empty, string.Empty, new List<ItemLista>(), string.Empty, StatusFCV.NaoExecutada.GetHashCode().ToString(), StatusAlarme.NaoSelecionado.GetHashCode().ToString(), string.Empty,
              string.Empty, string.Empty, "2", string.Empty);
        }

        /// <summary>
        /// Saves the filter twice: first in the session control, then through the command service.
        /// If the first call throws, the second is skipped. Any exception is logged and swallowed,
        /// so the caller goes on with whatever filter the user object already holds. The two calls
        /// take the date at different argument positions. codigoUsuarioFiltro is the existing
        /// filter's Codigo, or 0 when the user had none.
        /// </summary>
        private void ManterFiltroUsuário(int codigoUsuario, int codigoUsuarioFiltro, string terminais, string linhas, string linhasOrigens,
            string veiculos, List<ItemLista> tabelas, string tiposAlarmes, string statusFCV, string statusAlarme, string motoristas,
            string operacoes, DateTime data, string estadosFCVAtiva, string estadosFCVInativa, string estadosFCVFinalizada, string ordenar)
        {
            try
            {
                _sessaoControle.AtualizaFiltroUsuario(terminais, linhas, linhasOrigens, veiculos, tabelas, tiposAlarmes, statusFCV, statusAlarme, data, motoristas, operacoes, estadosFCVAtiva, estadosFCVInativa, estadosFCVFinalizada, ordenar);
                _servicoComando.ManterFiltroUsuario(codigoUsuario, codigoUsuarioFiltro, terminais, linhas, linhasOrigens, veiculos, tabelas,
                  tiposAlarmes, statusFCV, statusAlarme, data, motoristas, operacoes, estadosFCVAtiva, estadosFCVInativa, estadosFCVFinalizada, ordenar);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        public string CarregarFCV(int codigoFCV)
        {
            try
            {
                // Reads from the shared cache by FCV code alone; no connection id or user filter
                // applies.
                var fcvOp = _servicoCache.CarregarFCVPorCodigo(codigoFCV);
                if (fcvOp != null)
                {
                    // This constructor receives no access level, unlike the one used in
                    // ConverterViewModels.
                    var fcvViewModel = new FcvViewModelTR(fcvOp);
                    return fcvViewModel.ToJson();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            return string.Empty;
        }

        public string CarregarPosicaoAtual(int codigoFCV)
        {
            try
            {
                // Returns an empty string both when the position is missing and when loading
                // throws.
                var posicaoAtual = _servicoCache.CarregarPosicaoAtual(codigoFCV);
                if (posicaoAtual != null)
                    return posicaoAtual.ToJson();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            return string.Empty;
        }

        /// <summary>
        /// A lazy iterator: the membership user is read and the sort runs only when the caller
        /// enumerates, here at each ToList. The order is line description, line identifier, table
        /// and journey. Each item is built with the user's access level.
        /// </summary>
        private IEnumerable<FcvViewModelTR> ConverterViewModels(IEnumerable<FcvOP> fcvs)
        {
            var usuario = System.Web.Security.Membership.GetUser() as UsuarioMembership;

            fcvs = fcvs.OrderBy(f => f.DescricaoLinha)
                                .ThenBy(f => f.IdentificadorLinha)
                                    .ThenBy(f => f.IdentificadorTabela)
                                            .ThenBy(f => f.IdentificadorJornada);

            foreach (FcvOP fcv in fcvs)
            {
                if (fcv == null) continue;
                yield return new FcvViewModelTR(fcv, usuario.TipoUsuario.NivelAcesso);
            }
        }

        private TempoRealViewModel CriarViewModel()
        {
            var temporealViewModel = new TempoRealViewModel
            {
                Operacoes = _servico.CarregarOperacoes().Select(o => new OperacaoModel()
                {
                    Codigo = o.Codigo,
                    PesquisaRfid = o.BusAberturaPortaRfid != null && o.BusAberturaPortaRfid.Equals("T")  ? true : false
                }).ToList()
            };

            var veiculos = new List<int>();

            #region #Filtros TR DEFAULT#

            var usuario = System.Web.Security.Membership.GetUser() as UsuarioMembership;

            if (usuario.VeiculosOperacoes != null)
                veiculos = usuario.VeiculosOperacoes.Keys.ToList();

            // Permission tags are compared with the integer values of PermissoesOperacao to switch
            // the terminal signaller and nonconformity panels on.
            var listaPerfis = usuario.PermissoesUsuario.Select(p => p.Tag).ToList();

            temporealViewModel.VisualizarSinalizadorTerminal =
              listaPerfis.Contains(PermissoesOperacao.SinalizadorTerminal.GetHashCode()) ? true : false;

            temporealViewModel.VisualizarInconformidadeTerminal =
              listaPerfis.Contains(PermissoesOperacao.InconformidadeTerminal.GetHashCode()) ? true : false;

            // Lists the server returns null or empty are replaced by defaults generated from the
            // enums below. Alarm types are sorted by their display text.
            var filtrosDisponiveisTR = _servico.CarregarFiltrosDisponiveis(veiculos, usuario.LinhasUsuario, usuario.Empresa.Codigo);

            if (filtrosDisponiveisTR.StatusFCV == null || !filtrosDisponiveisTR.StatusFCV.Any())
                filtrosDisponiveisTR.StatusFCV = GerarListaDeEnumeradores.ListaStatusFCVAtiva();
            if (filtrosDisponiveisTR.EstadosFCVAtiva == null || !filtrosDisponiveisTR.EstadosFCVAtiva.Any())
                filtrosDisponiveisTR.EstadosFCVAtiva = GerarListaDeEnumeradores.ListaEstadosFCVAtiva();
            if (filtrosDisponiveisTR.EstadosFCVInativa == null || !filtrosDisponiveisTR.EstadosFCVInativa.Any())
                filtrosDisponiveisTR.EstadosFCVInativa = GerarListaDeEnumeradores.ListaEstadosFCVInativa();
            if (filtrosDisponiveisTR.StatusAlarmes == null || !filtrosDisponiveisTR.StatusAlarmes.Any())
                filtrosDisponiveisTR.StatusAlarmes = GerarListaDeEnumeradores.ListaFiltroStatusAlarmes().ToList();
            if (filtrosDisponiveisTR.TiposAlarmes == null || !filtrosDisponiveisTR.TiposAlarmes.Any())
                filtrosDisponiveisTR.TiposAlarmes = GerarListaDeEnumeradores.ListaTiposAlarmes().OrderBy(x => x.Text).ToList();

            // Both properties point to the same object. FiltrosDisponiveis is swapped for the
            // finished-filter lists further down when the saved status is Finalizada.
            temporealViewModel.FiltrosDisponiveisTR = filtrosDisponiveisTR;
            temporealViewModel.FiltrosDisponiveis = filtrosDisponiveisTR;

            #endregion #Filtros TR DEFAULT#

            // Starts as an empty set, so the view always has a non-null finished-filter object
            // even when the saved status is not Finalizada.
            var filtrosDisponiveisFI = new FiltrosDisponiveisFI();
            temporealViewModel.FiltrosDisponiveisFI = filtrosDisponiveisFI;
            if (usuario.Empresa != null)
                temporealViewModel.PercentualCalculoPrevisao = usuario.Empresa.BusPercentualCalcPrevisao;

            if (usuario.PermissoesUsuario != null && usuario.PermissoesUsuario.Count > 0)
                temporealViewModel.Permissoes = usuario.PermissoesUsuario;


            //montando filtro para usuario sem cache //
            if (usuario.Filtro == null)
            {
                // Default for a user with no saved filter, assigned onto the membership user
                // itself: StatusFcv "0", all active states and inactive states "1,2".
                usuario.Filtro = new Contexto.Comum.Entidades.FiltroUsuario()
                {
                    EstadosFCVAtiva = "0,1,2,3,4,5",
                    EstadosFCVInativa = "1,2",
                    StatusAlarme = string.Format("{0}", StatusAlarme.NaoSelecionado.GetHashCode()),
                    StatusFcv = "0"
                };
            }
            //montando filtro para usuario sem cache //

            if (usuario.Filtro != null)
            {
                // Each non-blank saved field is split on commas into its selection list; for
                // example "12,40" becomes ["12","40"].
                if (!String.IsNullOrWhiteSpace(usuario.Filtro.Terminais))
                    temporealViewModel.Filtros.TerminaisSelecionados = usuario.Filtro.Terminais.Split(',').ToList();
                if (!String.IsNullOrWhiteSpace(usuario.Filtro.Motoristas))
                    temporealViewModel.Filtros.MotoristasSelecionados = usuario.Filtro.Motoristas.Split(',').ToList();
                if (!String.IsNullOrWhiteSpace(usuario.Filtro.Linhas))
                    temporealViewModel.Filtros.LinhasSelecionadas = usuario.Filtro.Linhas.Split(',').ToList();
                if (!String.IsNullOrWhiteSpace(usuario.Filtro.Veiculos))
                    temporealViewModel.Filtros.VeiculosSelecionados = usuario.Filtro.Veiculos.Split(',').ToList();
                if (!String.IsNullOrWhiteSpace(usuario.Filtro.StatusFcv))
                {
                    temporealViewModel.Filtros.StatusFCVSelecionado = usuario.Filtro.StatusFcv;
                    //Guardando o Filtro de StatusFCV para Mobile//
                    temporealViewModel.Filtros.StatusFCVSelecionadoMobile.Add(usuario.Filtro.StatusFcv);
                }
                if (!String.IsNullOrWhiteSpace(usuario.Filtro.StatusAlarme))
                {
                    temporealViewModel.Filtros.StatusAlarmeSelecionado = usuario.Filtro.StatusAlarme;
                    //Guardando o Filtro de Alarmes para Mobile//
                    temporealViewModel.Filtros.StatusAlarmeSelecionadoMobile.Add(usuario.Filtro.StatusAlarme);
                }
                if (!String.IsNullOrWhiteSpace(usuario.Filtro.TiposAlarmes))
                    temporealViewModel.Filtros.TiposAlarmesSelecionados = usuario.Filtro.TiposAlarmes.Split(',').ToList();
                if (!String.IsNullOrWhiteSpace(usuario.Filtro.LinhasOrigens))
                    temporealViewModel.Filtros.LinhasOrigensSelecionadas = usuario.Filtro.LinhasOrigens.Split(',').ToList();
                if (!String.IsNullOrWhiteSpace(usuario.Filtro.Operacoes))
                    temporealViewModel.Filtros.OperacoesSelecionadas = usuario.Filtro.Operacoes.Split(',').ToList();
                if (!String.IsNullOrWhiteSpace(usuario.Filtro.EstadosFCVAtiva))
                {
                    temporealViewModel.Filtros.EstadosFCVAtivaSelecionados = usuario.Filtro.EstadosFCVAtiva.Split(',').ToList();
                    //Guardando o Filtro de Estados FCV Ativa para Mobile//
                    temporealViewModel.Filtros.EstadosFCVAtivaSelecionadosMobile.Add(usuario.Filtro.EstadosFCVAtiva);
                }
                if (!String.IsNullOrWhiteSpace(usuario.Filtro.EstadosFCVInativa))
                {
                    temporealViewModel.Filtros.EstadosFCVInativaSelecionados = usuario.Filtro.EstadosFCVInativa.Split(',').ToList();
                    //Guardando o Filtro de Estados FCV Inativa para Mobile//
                    temporealViewModel.Filtros.EstadosFCVInativaSelecionadosMobile.Add(usuario.Filtro.EstadosFCVInativa);
                }
                if (!String.IsNullOrWhiteSpace(usuario.Filtro.EstadosFCVFinalizada))
                {
                    temporealViewModel.Filtros.EstadosFCVFinalizadaSelecionados = usuario.Filtro.EstadosFCVFinalizada.Split(',').ToList();
                    //Guardando o Filtro de Estados FCV Finalizada para Mobile//
                    temporealViewModel.Filtros.EstadosFCVFinalizadaSelecionadosMobile.Add(usuario.Filtro.EstadosFCVFinalizada);
                }
                if (!String.IsNullOrWhiteSpace(usuario.Filtro.Ordenar))
                    temporealViewModel.Filtros.Ordenar = usuario.Filtro.Ordenar;


                StatusFCV statusFCV;
                // Only a saved Finalizada status loads the finished filters for the saved date.
                // That step needs DataHora to have a value, because .Value throws otherwise.
                if (Enum.TryParse(usuario.Filtro.StatusFcv, out statusFCV) && statusFCV.Equals(StatusFCV.Finalizada))
                {
                    string vinculacaoUsuarioLinha = ConfigurationManager.AppSettings["VinculacaoUsuarioLinha"];

                    // The setting defaults to 0 when absent. int.Parse throws when it is present
                    // but not an integer.
                    int vinculo = 0;
                    if (vinculacaoUsuarioLinha != null)
                        vinculo = int.Parse(vinculacaoUsuarioLinha);

                    temporealViewModel.FiltrosDisponiveisFI = _servico.CarregarFiltroFinalizadoDisponivel(usuario.Filtro.DataHora.Value, usuario.CodigoUsuario, vinculo, usuario.Empresa.Codigo);

                    if (temporealViewModel.FiltrosDisponiveisFI != null)
                    {
                        if (temporealViewModel.FiltrosDisponiveisFI.StatusFCV == null || !temporealViewModel.FiltrosDisponiveisFI.StatusFCV.Any())
                            temporealViewModel.FiltrosDisponiveisFI.StatusFCV = GerarListaDeEnumeradores.ListaStatusFCVFinalizada();
                        if (temporealViewModel.FiltrosDisponiveisFI.EstadosFCVFinalizada == null || !temporealViewModel.FiltrosDisponiveisFI.EstadosFCVFinalizada.Any())
                            temporealViewModel.FiltrosDisponiveisFI.EstadosFCVFinalizada = GerarListaDeEnumeradores.ListaEstadosFCVFinalizada();
                        if (temporealViewModel.FiltrosDisponiveisFI.StatusAlarmes == null || !temporealViewModel.FiltrosDisponiveisFI.StatusAlarmes.Any())
                            temporealViewModel.FiltrosDisponiveisFI.StatusAlarmes = GerarListaDeEnumeradores.ListaFiltroStatusAlarmes().ToList();
                        if (temporealViewModel.FiltrosDisponiveisFI.TiposAlarmes == null || !temporealViewModel.FiltrosDisponiveisFI.TiposAlarmes.Any())
                            temporealViewModel.FiltrosDisponiveisFI.TiposAlarmes = GerarListaDeEnumeradores.ListaTiposAlarmes().OrderBy(x => x.Text).ToList();

                        // From here on the view shows the finished-filter lists instead of the
                        // real-time ones.
                        temporealViewModel.FiltrosDisponiveis = temporealViewModel.FiltrosDisponiveisFI;
                    }

                    temporealViewModel.Filtros.DataFinalizado = usuario.Filtro.DataHora.Value;
                }
            }
            else
            {
                temporealViewModel.Filtros.StatusFCVSelecionado = ((int)StatusFCV.EmViagem).ToString();
                //Guardando o Filtro de StatusFCV para Mobile//
                temporealViewModel.Filtros.StatusFCVSelecionadoMobile.Add(((int)StatusFCV.EmViagem).ToString());
            }

            //Enviando quais os tipo de operações usuário tem para tela.
            temporealViewModel.PermissoesUsuario = new PermissoesUsuario(usuario.PermissoesUsuario);

            return temporealViewModel;
        }

        public ActionResult GoMobile()
        {
            // The flag stored in the session is what selects the mobile or desktop page; the
            // redirect then renders that page.
            Session["UserMobileReq"] = true;
            return RedirectToAction("IndexMobile");
        }

        public ActionResult GoDesktop()
        {
            Session["UserMobileReq"] = false;
            return RedirectToAction("Index");
        }

        [HttpGet]
        public string CarregarFiltroFinalizadoPorData(DateTime dataReferencia)
        {
            var usuario = System.Web.Security.Membership.GetUser() as UsuarioMembership;
            // The date must be set, not later than now and not earlier than
            // HelperFinalizados.DataBase. Otherwise, or when the service returns null, the reply
            // is an empty string.
            if (dataReferencia != DateTime.MinValue && dataReferencia <= DateTime.Now && dataReferencia >= HelperFinalizados.DataBase)
            {
                string vinculacaoUsuarioLinha = ConfigurationManager.AppSettings["VinculacaoUsuarioLinha"];

                int vinculo = 0;
                if (vinculacaoUsuarioLinha != null)
                    vinculo = int.Parse(vinculacaoUsuarioLinha);

                var filtrosDisponiveisNovo = _servico.CarregarFiltroFinalizadoDisponivel(dataReferencia, usuario.CodigoUsuario, vinculo, usuario.Empresa.Codigo);

                if (filtrosDisponiveisNovo != null)
                {
                    // These defaults mirror the ones CriarViewModel applies to the finished
                    // filters, so the client gets the same lists whether they come with the page
                    // or from this call.
                    if (filtrosDisponiveisNovo.StatusFCV == null || !filtrosDisponiveisNovo.StatusFCV.Any())
                        filtrosDisponiveisNovo.StatusFCV = GerarListaDeEnumeradores.ListaStatusFCVFinalizada();
                    if (filtrosDisponiveisNovo.EstadosFCVFinalizada == null || !filtrosDisponiveisNovo.EstadosFCVFinalizada.Any())
                        filtrosDisponiveisNovo.EstadosFCVFinalizada = GerarListaDeEnumeradores.ListaEstadosFCVFinalizada();
                    if (filtrosDisponiveisNovo.StatusAlarmes == null || !filtrosDisponiveisNovo.StatusAlarmes.Any())
                        filtrosDisponiveisNovo.StatusAlarmes = GerarListaDeEnumeradores.ListaFiltroStatusAlarmes().ToList();
                    if (filtrosDisponiveisNovo.TiposAlarmes == null || !filtrosDisponiveisNovo.TiposAlarmes.Any())
                        filtrosDisponiveisNovo.TiposAlarmes = GerarListaDeEnumeradores.ListaTiposAlarmes().OrderBy(x => x.Text).ToList();

                    return filtrosDisponiveisNovo.ToJson();
                }
            }

            return String.Empty;
        }

        [HttpGet]
        public string FiltrarMaisAtrasados(string connectionId)
        {
            // Same arguments as FiltrarEmViagem except ordering "atrasados", which sorts by
            // forecast difference, then arrival nonconformity, both descending.
            return EnviarFiltro(connectionId, string.Empty,
                                              string.Empty,
                                              string.Empty,
                                              string.Empty,
                                              new List<ItemLista>(),
                                              string.Empty,
                                              StatusFCV.EmViagem.GetHashCode().ToString(),
                                              StatusAlarme.NaoSelecionado.GetHashCode().ToString(),
                                              string.Empty,
                                              string.Empty,
                                              "0,1,2,3,4,5",
                                              string.Empty,
                                              "atrasados");
        }

        [HttpGet]
        public string FiltrarInicioFcv(string connectionId)
        {
            // Uses "inicioFcv". Any non-empty value other than "atrasados" sorts by FCV start
            // time, ascending.
            return EnviarFiltro(connectionId, string.Empty,
                                              string.Empty,
                                              string.Empty,
                                              string.Empty,
                                              new List<ItemLista>(),
                                              string.Empty,
                                              StatusFCV.EmViagem.GetHashCode().ToString(),
                                              StatusAlarme.NaoSelecionado.GetHashCode().ToString(),
                                              string.Empty,
                                              string.Empty,
                                              "0,1,2,3,4,5",
                                              string.Empty,
                                              "inicioFcv");
        }
    }
}
