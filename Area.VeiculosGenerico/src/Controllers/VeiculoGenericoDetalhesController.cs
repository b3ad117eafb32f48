using Aplicacao.Geral.Componente.Filtro;
using Area.Comum.Controllers;
using Area.Comum.Models;
using Area.Comum.Util;
using Area.VeiculosGenerico.Helpers;
using Area.VeiculosGenerico.Models;
using Area.VeiculosGenerico.ViewModel;
using Contexto.Comum.Entidades;
using Contexto.VeiculosGenerico.Entidades;
using Dominio.VeiculosGenerico.Contratos.Aplicacao;
using Dominio.VeiculosGenerico.Enumeradores;
using Dominio.VeiculosGenerico.Eventos;
using Dominio.VeiculosGenerico.ObjetoValor;
using InfraEstrutura;
using InfraEstrutura.Acesso;
using InfraEstrutura.Geral;
using InfraEstrutura.SignalR;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.Linq;
using System.Web.Mvc;
using System.Web.Security;
using Setor = Contexto.VeiculosGenerico.Entidades.Setor;

namespace Area.VeiculosGenerico.Controllers
{
    /// <summary>
    /// Every action requires an authenticated request; several actions read the current user
    /// through Membership.GetUser() and use it without a null check.
    /// </summary>
    [Authorize]
    public class VeiculoGenericoDetalhesController : Controller
    {
        /// <summary>
        /// Serves two roles: the page size (take) of every alarm list query, with skip computed as
        /// pageIndex times it, and, in ProcessaListaHistoricoModel, the threshold in minutes above
        /// which a stop or movement interval also counts toward the "considerado" totals.
        /// </summary>
        private const int QTD_MAX_PER_REQUEST_ALARMES = 10;
        /// <summary>
        /// Read side used for vehicles, alarms, history, sectors, references and justifications.
        /// </summary>
        private readonly IVeiculosGenericoConsultaServico _veiculosConsulta;
        /// <summary>
        /// Write side: alarm locks keyed by SignalR connection id, alarm status changes and the
        /// real-time command.
        /// </summary>
        private readonly IVeiculosGenericoComandoServico _veiculosComando;
        /// <summary>
        /// Read only by Index, for the company's cached map configuration.
        /// </summary>
        private readonly ICache cache;

        public VeiculoGenericoDetalhesController(IVeiculosGenericoConsultaServico veiculosConsulta,
                                                 IVeiculosGenericoComandoServico veiculosComando,
                                                 ICache cache)
        {
            _veiculosConsulta = veiculosConsulta;
            _veiculosComando = veiculosComando;
            this.cache = cache;
        }

        // GET: /VeiculoGenericoDetalhes/
        public ActionResult Index(string Visao, string Acao, string Data)
        {
            #region Custom map key

            // Without a signed-in UsuarioMembership the cache lookup is skipped and config stays
            // null.
            var usuario = Membership.GetUser() as UsuarioMembership;
            ConfiguracoesGeraisCache config = null;
            if (usuario != null)
            {
                // The key is built from the company code, so all users of one company read the
                // same cached configuration entry.
                var key = ConfiguracoesGeraisCache.KeyConfiguracaoGerais(usuario.CodigoEmpresa);
                config = cache.Carregar<ConfiguracoesGeraisCache>(key);
            }

            // Falls back to the application-wide key from ConfiguracoesGerais when there is no
            // user, no cached entry, or the entry's Key is null.
            ViewBag.ChaveMapa = config?.Key ?? ConfiguracoesGerais.GetKeyMap(); // Adiciona a key para utilizar o Maps API da Google;

            #endregion Custom map key

            // The raw Data query value is handed to the view untouched.
            ViewBag.Dados = Data;

            bool usarGMTOperacao = false;

            // A missing or non-boolean UsarGMTHistorico setting leaves the flag false; the parse
            // result itself is discarded.
            _ = bool.TryParse(ConfigurationManager.AppSettings["UsarGMTHistorico"], out usarGMTOperacao);

            // Lowercased so the view receives "true" or "false" rather than "True" or "False".
            ViewBag.UsarGMTOperacao = usarGMTOperacao.ToString().ToLower();

            return View();
        }

        /// <summary>
        /// Builds the vehicle panel payload: the vehicle grid row, plus the first page of pending
        /// alarms, the alarm filter tool and the vehicle's sector only when the user holds the
        /// CarregarAlarmeVeiculo permission; ExibeAlarmes tells the client which case applied.
        /// </summary>
        [HttpGet]
        public string IndexVeiculos(int veiculoid, DateTime? data, string connectionId)
        {
            UsuarioMembership usuario = Membership.GetUser() as UsuarioMembership;
            FiltroUsuarioVeiculo objFiltro = null;
            var retorno = new VeiculoDetalhesViewModel();
            string serializado = string.Empty;
            var novo = new GridVeiculoDetalhesViewModel();

            // Loaded outside the try block, so a failure here propagates instead of being turned
            // into the error JSON below.
            var item = _veiculosConsulta.CarregarVeiculoPeriodicoGrid(veiculoid);

            try
            {
                // Any permission entry with the matching tag enables the alarm part. A null user
                // throws here and lands in the catch.
                var permissoesCarregadas = usuario.PermissoesUsuario.Where(p => p.Tag == (int)PermissoesVeiculos.CarregarAlarmeVeiculo);
                if (permissoesCarregadas.Any())
                {
                    // An incoming date is moved to 23:59:59 of the same day, so a date at 08:30
                    // becomes 23:59:59 that day; a null date stays null.
                    objFiltro = new FiltroUsuarioVeiculo
                    {
                        Veiculos = veiculoid.ToString(),
                        DataHora = data.HasValue ? new DateTime(data.Value.Year, data.Value.Month, data.Value.Day, 23, 59, 59) : data,
                        QtdDiasAnteriores = 0
                    };

                    // With a connection id, the online user for it receives this filter object;
                    // CarregarAlarmesPendentes below reads and updates the same object, setting
                    // its DataHora from filtrar.Data, which is null here.
                    if (!string.IsNullOrWhiteSpace(connectionId))
                    {
                        var us = UsuariosSingalROnline.Instance(TipoPersistenteConnection.VeiculosGenerico).Get(connectionId);
                        if (us != null)
                        {
                            ((UsuarioVeiculoSignal)us).Filtro = objFiltro;
                        }
                    }

                    // Data is left null, so the first alarm page has no date filter and no date
                    // ordering; CodigoOperacao becomes 0 when the grid row is missing.
                    var filtrar = new FiltroAlarmesViewModel()
                    {
                        CodigoVeiculo = veiculoid,
                        Data = null,
                        StatusAlarmeFiltro = objFiltro.StatusAlarme,
                        CodigoOperacao = item != null ? item.CodigoOperacao : 0,
                        ConnectionID = connectionId,
                        TiposAlarmesSelecionados = new List<string>()
                    };

                    // Fills TiposAlarmes and AlarmesFiltro on filtrar; errors inside are logged
                    // and swallowed, so loading continues without alarm types.
                    CarregaFiltroAlarmes(filtrar);

                    // Replaces retorno with a new view model holding up to 10 pending alarms,
                    // which is why Filtro, NovoFiltro and Setor are assigned only after this call.
                    retorno = CarregarAlarmesPendentes(filtrar);
                    retorno.Filtro = filtrar;
                    retorno.NovoFiltro = FerramentaFiltro();
                    retorno.Setor = _veiculosConsulta.CarregarSetorVeiculo(veiculoid);

                    novo.ExibeAlarmes = true;
                }
                else
                {
                    novo.ExibeAlarmes = false;
                }

                // Set after both branches so the vehicle row is returned even without the alarm
                // permission.
                retorno.Veiculos = item;
                novo.Data = retorno;

                serializado = JsonConvert.SerializeObject(novo);
            }
            catch (Exception e)
            {
                // Any failure in the block returns a JSON object with the localized message, the
                // exception, and whatever retorno and novo held at that point, instead of an HTTP
                // error.
                serializado = JsonConvert.SerializeObject(new { Menssagem = Resources.VeiculosGenerico.ErroCarregarVeiculo, Erro = e, Data = retorno, novo = novo });
            }

            return serializado;
        }

        /// <summary>
        /// Builds the client filter tool: a custom date item rendered by the named template and a
        /// searchable checkbox list of the alarm types available to the user's operations. Checkbox
        /// labels are the distinct alarm names while the full name/value list is passed alongside;
        /// with no alarm types both are empty.
        /// </summary>
        private FiltroDalnolia FerramentaFiltro()
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            var itensFiltroAlarme = new List<FiltroAlarmeModel>();
            var codigoOperacao = usuario.ListaOperacoes;
            var filtrosVeiculos = _veiculosConsulta.CarregarFiltrosDisponiveisVeiculos(codigoOperacao);
            if (filtrosVeiculos != null && filtrosVeiculos.TiposAlarmesTelemetria != null && filtrosVeiculos.TiposAlarmesTelemetria.Any())
            {
                itensFiltroAlarme = GetAlarmesFiltros(filtrosVeiculos.TiposAlarmesTelemetria);
            }

            var filtroAlarmes = new FiltroDalnolia();
            filtroAlarmes.AddItemFiltroPersonalizado("Data", "Data", "template-filtro-alarmes-data");
            filtroAlarmes.AddItemFiltroCheckboxComPesquisa("Alarmes", "Alarmes", itensFiltroAlarme.Select(x => x.Name).Distinct().ToList(), itensFiltroAlarme);

            return filtroAlarmes;
        }

        /// <summary>
        /// Returns one page of a vehicle's alarms as JSON. pageIndex is zero-based: page 2 skips 20
        /// alarms and takes 10.
        /// </summary>
        [HttpGet]
        public string PaginarListaAlarmes(FiltroAlarmesViewModel filtroVM, [System.Web.Http.FromUri] int pageIndex)
        {
            var statusAlarmes = new List<string>();
            List<string> alarmesSelecionados = new List<string>();
            DateTime? data = null;
            bool? ordenacaoData = null;
            var listaAlarmes = new List<AlarmeModel>();

            // Date ordering is sent only together with a date; without Data both stay null.
            if (filtroVM.Data.HasValue)
            {
                data = filtroVM.Data.Value;
                ordenacaoData = filtroVM.OrdenacaoData;
            }
            if (filtroVM.TiposAlarmesSelecionados != null)
            {
                // The literal string "null" may arrive as an entry and is removed first. Only the
                // first remaining entry is then split on commas, so ["1,4,7"] gives ["1","4","7"].
                filtroVM.TiposAlarmesSelecionados.Remove("null");
                if (filtroVM.TiposAlarmesSelecionados.Count > 0)
                    alarmesSelecionados = filtroVM.TiposAlarmesSelecionados.FirstOrDefault().Split(',').ToList();
            }
            // Status mapping: "P" queries pending, "F" queries both "F" and "A", and anything else
            // queries "I". StatusAlarmeFiltro must not be null.
            if (filtroVM.StatusAlarmeFiltro.Equals("P"))
            {
                statusAlarmes.Add("P");
            }
            else if (filtroVM.StatusAlarmeFiltro.Equals("F"))
            {
                statusAlarmes.Add("F");
                statusAlarmes.Add("A");
            }
            else statusAlarmes.Add("I");

            var usuario = Membership.GetUser() as UsuarioMembership;
            List<int> codigoOperacao = usuario.ListaOperacoes;

            var retorno = _veiculosConsulta.CarregarVeiculosAlarmesTelemetriaComFiltros(filtroVM.CodigoVeiculo, codigoOperacao, alarmesSelecionados, statusAlarmes, data, ordenacaoData, QTD_MAX_PER_REQUEST_ALARMES, pageIndex * QTD_MAX_PER_REQUEST_ALARMES).ToList();
            retorno.ForEach(i => listaAlarmes.Add(new AlarmeModel(i)));

            return listaAlarmes.ToJson();
        }

        /// <summary>
        /// Results go into Pendentes, Validos or Invalidos depending on StatusAlarmeFiltro, always
        /// from page 0, and the connection's SignalR filter is updated as a side effect.
        /// </summary>
        [HttpPost]
        public string FiltrarAlarmes(FiltroAlarmesViewModel filtro)
        {
            var detalhe = FiltrarVeiculoAlarmes(filtro);
            return JsonConvert.SerializeObject(detalhe);
        }

        /// <summary>
        /// The Ferramenta and Modulo GET actions serialize a newly constructed descriptor for one
        /// screen tool; they take no input and call no service, except FerramentaReferencias and
        /// FerramentaSetoresEMacroSetores, which fill Data.
        /// </summary>
        [HttpGet]
        public string FerramentaHistorico()
        {
            var ferramenta = new FerramentaBuscaHistorico();
            return ferramenta.ToJson();
        }

        [HttpGet]
        public string FerramentaVisualizacao()
        {
            var ferramenta = new FerramentaOpcoesVisualizacao();
            return ferramenta.ToJson();
        }

        [HttpGet]
        public string FerramentaPosicionamento()
        {
            var ferramenta = new FerramentaPosicionamento();
            return ferramenta.ToJson();
        }

        [HttpGet]
        public string FerramentaLocalizacao()
        {
            var ferramenta = new FerramentaLocalizacao();
            return ferramenta.ToJson();
        }

        [HttpGet]
        public string FerramentaUltimasPosicoes()
        {
            var ferramenta = new FerramentaUltimasPosicoes();
            return ferramenta.ToJson();
        }

        [HttpGet]
        public string ModuloEstatisticas()
        {
            var modulo = new ModuloEstatisticasViewModel();
            return modulo.ToJson();
        }

        [HttpGet]
        public string FerramentaTempoReal()
        {
            var ferramenta = new FerramentaTempoReal();
            return ferramenta.ToJson();
        }

        [HttpGet]
        public string FerramentaExportacao()
        {
            var ferramenta = new FerramentaExportacao();
            return ferramenta.ToJson();
        }

        [HttpGet]
        public string FerramentaTrena()
        {
            var ferramenta = new FerramentaTrena();
            return ferramenta.ToJson();
        }

        [HttpGet]
        public string FerramentaReferencias(int codigoVeiculo)
        {
            var model = new FerramentaReferencias();
            var item = _veiculosConsulta.CarregarVeiculoPeriodicoGrid(codigoVeiculo);
            // Only references of the first operation linked to the vehicle are loaded; a vehicle
            // with no linked operation returns the tool with Data unset.
            if (item.OperacoesVinculadasVeiculo.Any())
            {
                // Starts from empty lists and adds only non-empty service lists, so both arrays
                // are present in the JSON even when the service returns null.
                var dados = new Referencias()
                {
                    Cliente = new List<TiposReferencias>(),
                    Referencia = new List<TiposReferencias>()
                };

                var referencia = _veiculosConsulta.CarregarReferenciasPorCodigoOperacao(item.OperacoesVinculadasVeiculo.FirstOrDefault().CodigoOperacao);
                if (referencia != null)
                {
                    if (referencia.Cliente != null && referencia.Cliente.Any())
                        dados.Cliente.AddRange(referencia.Cliente);
                    if (referencia.Referencia != null && referencia.Referencia.Any())
                        dados.Referencia.AddRange(referencia.Referencia);
                }

                model.Data = dados;
            }
            return model.ToJson();
        }

        [HttpGet]
        public string FerramentaSetoresEMacroSetores()
        {
            var usuario = Membership.GetUser() as UsuarioMembership;

            var ferramenta = new FerramentaSetoresEMacroSetores();

            // Sectors are scoped by user code, macro-sectors by company code.
            var ContainerData = new SetoresEMacroSetores
            {
                Setores = _veiculosConsulta.CarregarSetoresUsuario(usuario.CodigoUsuario).ToList(),
                MacroSetores = _veiculosConsulta.CarregarMacroSetores(usuario.CodigoEmpresa).ToList()
            };

            ferramenta.Data = ContainerData;

            return ferramenta.ToJson();
        }

        [HttpGet]
        public string FerramentaSetoresNoPonto()
        {
            var ferramenta = new FerramentaSetoresNoPonto();
            return ferramenta.ToJson();
        }

        [HttpGet]
        public string CarregarAreasSetor(int codigoSetor)
        {
            // Plain pass-through queries, serialized as JSON lists.
            var area = _veiculosConsulta.CarregarAreasSetor(codigoSetor).ToList();
            return area.ToJson();
        }

        [HttpGet]
        public string CarregarCoordenadasMacroSetor(int codigoMacroSetor)
        {
            var macroSetor = _veiculosConsulta.CarregarCoordenadasMacroSetor(codigoMacroSetor).ToList();
            return macroSetor.ToJson();
        }

        /// <summary>
        /// Método responsável por carregar as informações necessárias para o tratamento de alarmes de um veículo
        /// com base no código do alarme e se ele está ou não sendo editado.
        /// CUIDADO ao alterar algo desse método, pois ele implementa uma funcionalidade que trava o alarme para o usuário logado
        /// </summary>
        /// <param name="regraOrigem">Origem do alarme</param>
        /// <param name="codigoAlarme">Codigo do alarme que esta sendo tratado</param>
        /// <param name="editarAlarme">Flag que indica se o alarme esta sendo editado ou tratado</param>
        /// <param name="connectionId">Id da conexão via SignaR do cliente que esta solicitando a trava do alarme</param>
        [HttpGet]
        public string TratarAlarme(string regraOrigem, int codigoAlarme, bool editarAlarme, string connectionId)
        {
            var tratarAlarmeVM = new TratarAlarmesVeiculosViewModel();

            // The view model is new here, so this guarantees a list that holds exactly the
            // requested code.
            if (tratarAlarmeVM.CodigosAlarmes == null)
            {
                tratarAlarmeVM.CodigosAlarmes = new List<int>();
            }
            else tratarAlarmeVM.CodigosAlarmes.Clear();
            tratarAlarmeVM.CodigosAlarmes.Add(codigoAlarme);
            tratarAlarmeVM.MensagemTravaAlarme = string.Empty;

            // Tries to lock the alarm for this connection id; a false result skips loading the
            // treatment data and returns only the in-treatment message.
            bool podeEditar = _veiculosComando.TravarAlarmeVeiculoUsuario(connectionId, tratarAlarmeVM.CodigosAlarmes);

            if (podeEditar)
            {
                LoadViewModelTratarAlarmeVeiculo(tratarAlarmeVM, editarAlarme, regraOrigem);
            }
            else tratarAlarmeVM.MensagemTravaAlarme = Resources.VeiculosGenerico.Alarmes_Em_Tratamento;

            // Set after loading, so the response always reports no convocation.
            tratarAlarmeVM.ExisteConvocacaoParaOAlarme = false;

            return tratarAlarmeVM.ToJson();
        }

        /// <summary>
        /// Locks a batch all-or-nothing: either every code is locked and the edit data is loaded,
        /// or the locks taken by this call are released and only a message is returned.
        /// </summary>
        [HttpPost]
        public string TratarAlarmeTodos(TratarTodosAlarmesViewModel objTratarTodosAlarmesVM)
        {
            var tratarAlarmeVM = new TratarAlarmesVeiculosViewModel();
            // The limit is a resource string parsed as int, so a non-numeric value throws. Over
            // the limit, for example 60 codes against a limit of 50, nothing is locked and the
            // message reports both numbers.
            if (objTratarTodosAlarmesVM.CodigosAlarmes.Count > int.Parse(Resources.VeiculosGenerico.Total_Alarmes_Qtde))
            {
                tratarAlarmeVM.MensagemTravaAlarme = String.Format(Resources.VeiculosGenerico.Total_Alarmes_Excedido, Resources.VeiculosGenerico.Total_Alarmes_Qtde, objTratarTodosAlarmesVM.CodigosAlarmes.Count);
                return tratarAlarmeVM.ToJson();
            }
            else
            {
                // Each code is locked in its own call; ToList forces every lock attempt to run
                // now, and travados keeps only the codes whose lock returned true.
                var travados = objTratarTodosAlarmesVM.CodigosAlarmes.Where(codigo => _veiculosComando.TravarAlarmeVeiculoUsuario(objTratarTodosAlarmesVM.ConnectionId, new List<int> { codigo })).ToList();
                // For example 5 codes with 4 locked gives false.
                bool podeEditar = travados.Count == objTratarTodosAlarmesVM.CodigosAlarmes.Count;
                tratarAlarmeVM.CodigosAlarmes = objTratarTodosAlarmesVM.CodigosAlarmes;
                tratarAlarmeVM.MensagemTravaAlarme = string.Empty;

                if (!podeEditar)
                {
                    _veiculosComando.RemoverTravaAlarmeVeiculoUsuario(objTratarTodosAlarmesVM.ConnectionId, travados);//Remove só as travas feitas por esta chamada; a trava de outros usuários é mantida
                    tratarAlarmeVM.MensagemTravaAlarme = Resources.VeiculosGenerico.Alarmes_Em_Tratamento;
                }
                else LoadViewModelTratarAlarmeVeiculo(tratarAlarmeVM, objTratarTodosAlarmesVM.EditarAlarme, objTratarTodosAlarmesVM.RegraOrigem);
                return tratarAlarmeVM.ToJson();
            }
        }

        /// <summary>
        /// Returns an alarm with the history points around it for map plotting: points up to and
        /// from the alarm time, the alarm coordinates in degrees and a description.
        /// </summary>
        [HttpGet]
        public string CarregarContextoAlarme(int codigoAlarme)
        {
            DateTime? dataHoraInicio = null;
            DateTime? dataHoraLimite = null;

            var retorno = _veiculosConsulta.CarregarAlarmePlotagem(codigoAlarme);
            // Points repeating the same time, latitude and longitude are dropped and the rest
            // ordered by DataHora; the minimum count comes from the admin configuration.
            var lista = _veiculosConsulta.CarregarHistoricoAdicional(retorno.CodigoVeiculo, retorno.DataHoraAlarme.Value, CondicaoBuscaHistorico.Distintos,
                Area.Comum.Models.ConfiguracoesAdmin.Configuracoes.QuantidadeMinima).DistinctBy(x => new { x.DataHora, x.Latitude, x.Longitude }).OrderBy(h => h.DataHora).ToList();

            var ticksLimite = retorno.DataHoraAlarme.Value.Ticks;

            // RegraOrigem is numeric and must have a value; its text is parsed back into
            // TiposAlarmes, and Enum.Parse on a numeric string yields that value even when no
            // member is named for it.
            var valorAlarmesEnum = (TiposAlarmes)Enum.Parse(typeof(TiposAlarmes), retorno.RegraOrigem.Value.ToString());

            // dataHoraInicio and dataHoraLimite are still null here, so no time bounds are passed.
            var listaModel = HelperDetalhes.ProcessaListaHistorico2Model(lista, int.MaxValue, false, valorAlarmesEnum, dataHoraInicio, dataHoraLimite).OrderBy(c => c.DataHora).ToList();

            // Empresa is cleared before the entity goes into the model, so it is not serialized.
            retorno.Empresa = null;
            // Coordinates are stored scaled by one million, so -23550520 becomes -23.55052; a
            // point stamped exactly at the alarm time satisfies both >= and <= and appears in
            // Maiores and Menores.
            var model = new AlarmeContextoViewModel
            {
                VeiculoAlarme = retorno,
                Longitude = retorno.Longitude.Value / 1e6,
                Latitude = retorno.Latitude.Value / 1e6,
                InformacoesAdicionais = retorno.InformacoesAdicionais,
                DataHora = retorno.DataHoraAlarme != null ? String.Format("{0:dd/MM HH:mm:ss}", retorno.DataHoraAlarme.Value) : string.Empty,
                Maiores = listaModel.Where(h => h.DataHora.Ticks >= ticksLimite).OrderBy(x => x.DataHora).ToList(),
                Menores = listaModel.Where(h => h.DataHora.Ticks <= ticksLimite).OrderBy(x => x.DataHora).ToList()
            };
            // The device event description wins, the user description is the fallback, and
            // otherwise Descricao keeps its default.
            if (retorno.AlarmesEventos != null && retorno.AlarmesEventos.DispositivosEventos != null && !String.IsNullOrWhiteSpace(retorno.AlarmesEventos.DispositivosEventos.Descricao))
            {
                model.Descricao = retorno.AlarmesEventos.DispositivosEventos.Descricao;
            }
            else if (retorno.AlarmesEventos != null && !String.IsNullOrWhiteSpace(retorno.AlarmesEventos.DescricaoUsuario))
            {
                model.Descricao = retorno.AlarmesEventos.DescricaoUsuario;
            }
            // Reference loops are skipped and default-valued members omitted, so nulls, zeros and
            // false flags are absent from the JSON.
            return JsonConvert.SerializeObject(model, Formatting.None, new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore, });
        }

        [HttpGet]
        public string BuscarUltimosHistoricosPorQuantidade(int codigoVeiculo, int quantidade)
        {
            // Last N points for the vehicle, converted to history rows with statistics and
            // returned ordered by GMT time.
            var resultadoBusca = _veiculosConsulta.CarregarUltimosHistoricosPorQuantidade(codigoVeiculo, quantidade)?.OrderBy(x => x.DataHoraGMT);

            var listaRetorno = ProcessaListaHistoricoModel(resultadoBusca.ToList());

            listaRetorno.Lista = listaRetorno.Lista.OrderBy(x => x.DataHoraGMT).ToList();

            return listaRetorno.ToJson();
        }

        /// <summary>
        /// Has no verb attribute, so it answers any HTTP method; same processing as above for a
        /// date range.
        /// </summary>
        public string BuscarHistorico(int codigoVeiculo, DateTime dataInicio, DateTime dataFim)
        {
            var resultadoBusca = _veiculosConsulta.CarregarHistoricoPorData(codigoVeiculo, dataInicio, dataFim)?.OrderBy(x => x.DataHoraGMT);

            var listaRetorno = ProcessaListaHistoricoModel(resultadoBusca.ToList());

            listaRetorno.Lista = listaRetorno.Lista.OrderBy(x => x.DataHoraGMT).ToList();

            return listaRetorno.ToJson();
        }

        /// <summary>
        /// Exports the same processed rows as XML without the statistics; the extra arguments are a
        /// zero TimeSpan and dataFim again.
        /// </summary>
        public ActionResult ExportarHistoricoParaXml([System.Web.Http.FromUri] int codigoVeiculo, [System.Web.Http.FromUri] DateTime dataInicio, [System.Web.Http.FromUri] DateTime dataFim)
        {
            var historicoPonto = _veiculosConsulta.CarregarHistoricoPorData(codigoVeiculo, dataInicio, dataFim, default(TimeSpan), dataFim);
            var historico = ProcessaListaHistoricoModel(historicoPonto.ToList());

            return new HelperXmlResult<List<HistoricoModel>>() { Data = historico.Lista };
        }

        /// <summary>
        /// Turns raw points into display rows and running totals in one pass. Each row gets
        /// distance and elapsed time from the previous point, a decoded odometer and hour meter,
        /// and, for stopped points, a stop interval up to the next point. DataHora, DataHoraGMT and
        /// Velocidade must have values on every point.
        /// </summary>
        private static HistoricoViewModel ProcessaListaHistoricoModel(List<HistoricoPonto> retorno)
        {
            var listaHistoricoModel = new List<HistoricoModel>();
            var estatisticas = new EstatisticasViewModel();
            HistoricoModel historicoModel = null;

            // Sorted by DataHoraGMT so previous and next neighbours are in time order; the
            // durations below subtract local DataHora values.
            retorno = retorno.OrderBy(a => a.DataHoraGMT).ToList();

            if (retorno.Count > 0)
            {
                for (int i = 0; i < retorno.Count; i++)
                {
                    historicoModel = new HistoricoModel();

                    if (i > 0)
                    {
                        var indiceAnterior = i - 1;
                        if (!(indiceAnterior < retorno.Count))
                        {
                            indiceAnterior = i;
                        }
                        // Distance from the previous point by the law of cosines; DistanciaTotal
                        // sums these and is divided by 1000 and rounded to two places after the
                        // loop.
                        Double distancia = DistanciaGPS.LeiCosenos(retorno[indiceAnterior].Posicao, retorno[i].Posicao);
                        historicoModel.Distancia = distancia;
                        TimeSpan duracao = retorno[i].DataHora.Value - retorno[indiceAnterior].DataHora.Value;
                        historicoModel.Duracao = duracao;
                        estatisticas.DistanciaTotal += distancia;
                        estatisticas.TempoTotal = estatisticas.TempoTotal.Add(duracao);
                    }

                    // Points without a position keep the row's default coordinates.
                    if (retorno[i].Posicao != null)
                    {
                        historicoModel.Latitude = retorno[i].Posicao.Latitude;
                        historicoModel.Longitude = retorno[i].Posicao.Longitude;
                    }

                    historicoModel.DataHora = retorno[i].DataHora.Value;
                    historicoModel.DataHoraGMT = retorno[i].DataHoraGMT.Value;
                    historicoModel.DataHoraCompleta = retorno[i].DataHora.Value;
                    historicoModel.Velocidade = retorno[i].Velocidade.Value;
                    historicoModel.Parado = retorno[i].Parado == "T";

                    // Odometer is rebuilt from whole part and remainder as text: Hodometro 123
                    // with HodometroSobra 45 gives "123.045" (remainder padded to three digits), a
                    // remainder of 4567 is cut to "456"; both null gives null, and one null part
                    // counts as 0.
                    historicoModel.Hodometro = retorno[i].Hodometro != null || retorno[i].HodometroSobra != null ?
                        Convert.ToDouble((retorno[i].Hodometro ?? 0).ToString(CultureInfo.InvariantCulture) + "." + (retorno[i].HodometroSobra ?? 0).ToString(CultureInfo.InvariantCulture).PadLeft(3, '0').Substring(0, 3), CultureInfo.InvariantCulture) : (double?)null;

                    // Hour meter minutes become HH:mm: 135 gives "02:15", 1500 gives "25:00",
                    // since hours are not wrapped at 24.
                    if (retorno[i].Horimetro != null)
                    {
                        var hora = ((int)retorno[i].Horimetro.Value / 60);

                        var minutos = (int)retorno[i].Horimetro.Value - (hora * 60);

                        historicoModel.Horimetro = hora.ToString().PadLeft(2, '0') + ":" + minutos.ToString().PadLeft(2, '0');
                    }
                    else
                    {
                        historicoModel.Horimetro = String.Empty;
                    }

                    // Parado "T" marks a stopped point; TempoParado spans to the next point, and
                    // the last point gets zero because it is paired with itself.
                    if (retorno[i].Parado.Equals("T"))
                    {
                        var index = i + 1;

                        if ((i + 1) < retorno.Count && index > -1)
                        {
                            historicoModel.TempoParado = ProcessaInfoPontoParado(retorno[i], retorno[index]);
                            historicoModel.DataHoraFim = retorno[index].DataHora.Value;
                        }
                        else
                        {
                            historicoModel.TempoParado = ProcessaInfoPontoParado(retorno[i], retorno[i]);
                            historicoModel.DataHoraFim = retorno[i].DataHora.Value;
                        }

                        historicoModel.DataHoraInicio = retorno[i].DataHora.Value;

                        // Every stopped interval adds to TempoParadoTotal; only intervals over 10
                        // minutes also add to TempoParadoConsiderado. Stopped at 08:00 with the
                        // next point at 08:15 adds 15 minutes to both.
                        if (index < retorno.Count)
                        {
                            var proxHora = retorno[index].DataHora.Value;
                            var tempoRegistroPonto = proxHora.Subtract(retorno[i].DataHora.Value);
                            estatisticas.TempoParadoTotal = estatisticas.TempoParadoTotal.Add(tempoRegistroPonto);

                            if (tempoRegistroPonto.TotalMinutes > QTD_MAX_PER_REQUEST_ALARMES)
                            {
                                estatisticas.TempoParadoConsiderado = estatisticas.TempoParadoConsiderado.Add(tempoRegistroPonto);
                            }
                        }

                        // Counts stopped points, so three consecutive "T" points count as three
                        // stops.
                        estatisticas.NumeroParadas++;
                        historicoModel.InfoWindow = new PainelHistorico(historicoModel);
                    }
                    else
                    {
                        //Para veículos que não estão parados, precisa processar o tempo que ficou andando.
                        var index = i + 1;
                        // Moving intervals follow the same rule: next point minus this one, zero
                        // for the last point, and over 10 minutes also goes to
                        // TempoMovimentoConsiderado; 08:15 to 08:18 adds 3 minutes to the total
                        // only.
                        TimeSpan tempoAndando;

                        if ((i + 1) < retorno.Count && index > -1)
                        {
                            var proxHora = retorno[index].DataHora.Value;
                            tempoAndando = proxHora.Subtract(retorno[i].DataHora.Value);
                        }
                        else
                        {
                            var proxHora = retorno[i].DataHora.Value;
                            tempoAndando = proxHora.Subtract(retorno[i].DataHora.Value);
                        }

                        estatisticas.TempoMovimentoTotal = estatisticas.TempoMovimentoTotal.Add(tempoAndando);

                        if (tempoAndando.TotalMinutes > QTD_MAX_PER_REQUEST_ALARMES)
                        {
                            estatisticas.TempoMovimentoConsiderado = estatisticas.TempoMovimentoConsiderado.Add(tempoAndando);
                        }
                        historicoModel.InfoWindow = new PainelHistorico(historicoModel);
                    }

                    estatisticas.VelocidadeMedia += retorno[i].Velocidade.Value;
                    listaHistoricoModel.Add(historicoModel);
                }

                // Plain mean of point speeds, not weighted by time; with no points this and the
                // distance rounding are skipped.
                estatisticas.VelocidadeMedia = estatisticas.VelocidadeMedia / retorno.Count;
                estatisticas.DistanciaTotal = Math.Round(estatisticas.DistanciaTotal / 1000, 2);
            }

            estatisticas.VelocidadeMaxima = retorno.Max(x => x.Velocidade);
            // The "considerado" average is the same plain mean.
            estatisticas.VelocidadeMediaConsiderada = estatisticas.VelocidadeMedia;

            return new HistoricoViewModel(listaHistoricoModel, estatisticas);
        }

        /// <summary>
        /// Elapsed local time from ponto to proximoPonto; passing the same point twice gives zero.
        /// </summary>
        public static TimeSpan ProcessaInfoPontoParado(HistoricoPonto ponto, HistoricoPonto proximoPonto)
        {
            var dataAtual = proximoPonto.DataHora.Value;
            return dataAtual - ponto.DataHora.Value;
        }

        /// <summary>
        /// Saves the chosen status for the alarm codes and then releases this connection's locks on
        /// them, whether the save returned true or false.
        /// </summary>
        [HttpPost]
        public string FinalizarAlarmes(TratarAlarmesVeiculosViewModel tratarAlarmeVeiculoVM)
        {
            if (tratarAlarmeVeiculoVM != null)
            {
                bool retorno;

                int? justificativaSelecionada = null;
                // "A" sends the validation justification, "I" the invalidation one, and any other
                // status sends null.
                if (tratarAlarmeVeiculoVM.StatusSelecionado.Equals("A"))
                {
                    justificativaSelecionada = tratarAlarmeVeiculoVM.JustificativaSelecionada;
                }
                else if (tratarAlarmeVeiculoVM.StatusSelecionado.Equals("I"))
                {
                    justificativaSelecionada = tratarAlarmeVeiculoVM.JustificativaInvalidacaoSelecionada;
                }

                UsuarioMembership user = Membership.GetUser() as UsuarioMembership;
                if (user != null)
                {
                    // Edicao, set to true by LoadViewModelTratarAlarmeVeiculo when an alarm is
                    // opened for editing and posted back by the client, selects the edit operation
                    // instead of first-time treatment.
                    if (tratarAlarmeVeiculoVM.Edicao)
                    {
                        retorno = _veiculosComando.EditarAlarmeVeiculo(tratarAlarmeVeiculoVM.CodigosAlarmes, tratarAlarmeVeiculoVM.StatusSelecionado, justificativaSelecionada, tratarAlarmeVeiculoVM.Observacao, user.CodigoUsuario);
                    }
                    else retorno = _veiculosComando.TratarAlarmeVeiculo(tratarAlarmeVeiculoVM.CodigosAlarmes, tratarAlarmeVeiculoVM.StatusSelecionado, justificativaSelecionada, tratarAlarmeVeiculoVM.Observacao, user.CodigoUsuario);

                    // Runs after either save call, so the locks stay in place while the status is
                    // written.
                    _veiculosComando.RemoverTravaAlarmeVeiculoUsuario(tratarAlarmeVeiculoVM.ConnectionID, tratarAlarmeVeiculoVM.CodigosAlarmes);

                    return retorno ? Resources.VeiculosGenerico.Tratamento_Alarme_Sucesso.ToJson() : Resources.VeiculosGenerico.Tratamento_Alarme_Erro.ToJson();
                }
                else return Resources.VeiculosGenerico.Impossivel_Recuperar_Usuario.ToJson();
            }
            else return Resources.VeiculosGenerico.Impossivel_Tratar_Alarme.ToJson();
        }

        [HttpPost]
        public string RemoverAlarmeCache(TratarAlarmesVeiculosViewModel tratarAlarmeVeiculoVM)
        {
            // Releases the locks this connection holds on the given codes without saving; the
            // response is the same resource message in every case.
            _veiculosComando.RemoverTravaAlarmeVeiculoUsuario(tratarAlarmeVeiculoVM.ConnectionID, tratarAlarmeVeiculoVM.CodigosAlarmes);
            return Resources.VeiculosGenerico.Remover_Alarme_Cache.ToJson();
        }

        [HttpPost]
        public string AtivarDesativarTempoReal(int codigoVeiculo, bool acao)
        {
            // Sends the real-time on/off command for the vehicle and returns the service's boolean
            // as JSON.
            bool retorno = _veiculosComando.SetarComandoTempoReal(codigoVeiculo, acao);
            return retorno.ToJson();
        }

        [HttpGet]
        public string CarregarSetoresPorPonto(double latitude, double longitude)
        {
            UsuarioMembership user = Membership.GetUser() as UsuarioMembership;
            List<Setor> retorno = _veiculosConsulta.CarregarSetoresPorPonto(latitude, longitude, user.CodigoUsuario);

            // Sectors containing the point are ordered by the total coordinate count over their
            // areas, largest first: areas with 4 and 6 points (10) come before a sector with 8.
            // Areas with null or empty coordinates count as 0.
            var listaOrdenada = retorno != null ? retorno.Select(x => new
            {
                count = x.Areas.Sum(y => y.Coordenadas != null && y.Coordenadas.Any() ? y.Coordenadas.Count : 0),
                setor = x
            }).OrderByDescending(x => x.count).ToList() : null;


            return listaOrdenada.Select(x => x.setor).ToJson();
        }

        [HttpGet]
        public string BuscarDadosTrena(int codigoVeiculo, DateTime dataInicio, DateTime dataFim)
        {

            // Returns the service's Trena data for the vehicle and period as JSON.
            var trenaInfo = _veiculosConsulta.CarregarDadosTrena(codigoVeiculo, dataInicio, dataFim);
            return trenaInfo.ToJson();
        }

        /// <summary>
        /// Fills the filter with the alarm types available to the user's operations, both as raw
        /// items and as name/value pairs. With none, or on failure, both properties keep their
        /// previous values; failures are only logged.
        /// </summary>
        private void CarregaFiltroAlarmes(FiltroAlarmesViewModel filtro)
        {
            try
            {
                FiltrosDisponiveisVE filtrosAlarmes;
                UsuarioMembership usuario = Membership.GetUser() as UsuarioMembership;
                List<int> codigosOperacao = usuario.ListaOperacoes;

                filtrosAlarmes = _veiculosConsulta.CarregarFiltrosDisponiveisVeiculos(codigosOperacao);
                if (filtrosAlarmes != null && filtrosAlarmes.TiposAlarmesTelemetria != null && filtrosAlarmes.TiposAlarmesTelemetria.Any())
                {
                    filtro.TiposAlarmes = filtrosAlarmes.TiposAlarmesTelemetria;
                    filtro.AlarmesFiltro = GetAlarmesFiltros(filtrosAlarmes.TiposAlarmesTelemetria);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Maps each item's Text to Name and Value to Value, keeping order and duplicates; null or
        /// empty input gives an empty list.
        /// </summary>
        private List<FiltroAlarmeModel> GetAlarmesFiltros(IEnumerable<ItemSelecionavel> itens)
        {
            var listaAlarmesFiltro = new List<FiltroAlarmeModel>();
            if (itens != null && itens.Any())
            {
                foreach (var alarme in itens)
                {
                    var alarmeFiltro = new FiltroAlarmeModel
                    {
                        Name = alarme.Text,
                        Value = alarme.Value
                    };
                    listaAlarmesFiltro.Add(alarmeFiltro);
                }
            }
            return listaAlarmesFiltro;
        }

        /// <summary>
        /// Loads the first page of pending ("P") alarms into Pendentes and, when the connection's
        /// online user already has a filter, copies the date, previous-day count and selected types
        /// into it; FiltrarVeiculoAlarmes repeats the same filter update.
        /// </summary>
        private VeiculoDetalhesViewModel CarregarAlarmesPendentes(FiltroAlarmesViewModel filtro)
        {
            VeiculoDetalhesViewModel objVeicDetalhesViewModel = new VeiculoDetalhesViewModel();
            List<string> alarmesSelecionados = new List<string>();
            DateTime? dataFiltro = null;
            bool? ordenacaoData = null;

            if (filtro.Data.HasValue)
            {
                dataFiltro = filtro.Data.Value;
                ordenacaoData = filtro.OrdenacaoData;
            }
            if (filtro.TiposAlarmesSelecionados != null && filtro.TiposAlarmesSelecionados.Count > 0)
                alarmesSelecionados = filtro.TiposAlarmesSelecionados.ToList();

            if (!string.IsNullOrWhiteSpace(filtro.ConnectionID))
            {
                var usVeiculo = (UsuarioVeiculoSignal)UsuariosSingalROnline.Instance(TipoPersistenteConnection.VeiculosGenerico).Get(filtro.ConnectionID);
                if (usVeiculo != null && usVeiculo.Filtro != null)
                {
                    // The filter object is changed in place; the later assignment through a second
                    // lookup stores that same object back.
                    var filtroVeiculos = usVeiculo.Filtro;
                    filtroVeiculos.DataHora = dataFiltro;
                    filtroVeiculos.QtdDiasAnteriores = filtro.QtdeDiasAnteriores;
                    if (filtro.TiposAlarmesSelecionados != null && filtro.TiposAlarmesSelecionados.Count > 0)
                    {
                        // Selected types are stored comma-joined, so ["1","4"] becomes "1,4"; no
                        // selection stores an empty string and clears any earlier type filter.
                        filtroVeiculos.TiposAlarmesTelemetria = String.Join(",", filtro.TiposAlarmesSelecionados);
                    }
                    else filtroVeiculos.TiposAlarmesTelemetria = string.Empty;

                    ((UsuarioVeiculoSignal)UsuariosSingalROnline.Instance(TipoPersistenteConnection.VeiculosGenerico).Get(filtro.ConnectionID)).Filtro = filtroVeiculos;
                }
            }

            var usuario = Membership.GetUser() as UsuarioMembership;
            List<int> codigosOperacao = usuario.ListaOperacoes;
            var status = new List<string>() { "P" };
            // Page 0, up to 10 alarms, status "P" only.
            var listaAlarmes = _veiculosConsulta.CarregarVeiculosAlarmesTelemetriaComFiltros(filtro.CodigoVeiculo, codigosOperacao, alarmesSelecionados, status, dataFiltro, ordenacaoData, QTD_MAX_PER_REQUEST_ALARMES, 0).ToList();
            status.Clear();
            listaAlarmes.ForEach(i => objVeicDetalhesViewModel.Pendentes.Add(new AlarmeModel(i)));

            return objVeicDetalhesViewModel;
        }

        private VeiculoDetalhesViewModel FiltrarVeiculoAlarmes(FiltroAlarmesViewModel filtro)
        {
            VeiculoDetalhesViewModel objVeicDetalhesViewModel = new VeiculoDetalhesViewModel();
            List<string> alarmesSelecionados = new List<string>();
            DateTime? dataFiltro = null;
            bool? ordenacaoData = null;

            if (filtro.Data.HasValue)
            {
                dataFiltro = filtro.Data.Value;
                ordenacaoData = filtro.OrdenacaoData;
            }
            if (filtro.TiposAlarmesSelecionados != null && filtro.TiposAlarmesSelecionados.Count > 0)
                alarmesSelecionados = filtro.TiposAlarmesSelecionados.ToList();

            if (!string.IsNullOrWhiteSpace(filtro.ConnectionID))
            {
                var usVeiculo = (UsuarioVeiculoSignal)UsuariosSingalROnline.Instance(TipoPersistenteConnection.VeiculosGenerico).Get(filtro.ConnectionID);
                if (usVeiculo != null && usVeiculo.Filtro != null)
                {
                    var filtroVeiculos = usVeiculo.Filtro;
                    filtroVeiculos.DataHora = dataFiltro;
                    filtroVeiculos.QtdDiasAnteriores = filtro.QtdeDiasAnteriores;
                    if (filtro.TiposAlarmesSelecionados != null && filtro.TiposAlarmesSelecionados.Count > 0)
                    {
                        filtroVeiculos.TiposAlarmesTelemetria = String.Join(",", filtro.TiposAlarmesSelecionados);
                    }
                    else filtroVeiculos.TiposAlarmesTelemetria = string.Empty;

                    ((UsuarioVeiculoSignal)UsuariosSingalROnline.Instance(TipoPersistenteConnection.VeiculosGenerico).Get(filtro.ConnectionID)).Filtro = filtroVeiculos;
                }
            }

            var usuario = Membership.GetUser() as UsuarioMembership;
            List<int> codigosOperacao = usuario.ListaOperacoes;
            var status = new List<string>();
            // Each status branch fills a different list, so the other two lists stay empty in the
            // response.
            if (filtro.StatusAlarmeFiltro.Equals("P"))
            {
                status.Add("P");
                var listaAlarmes = _veiculosConsulta.CarregarVeiculosAlarmesTelemetriaComFiltros(filtro.CodigoVeiculo, codigosOperacao, alarmesSelecionados, status, dataFiltro, ordenacaoData, QTD_MAX_PER_REQUEST_ALARMES, 0).ToList();
                status.Clear();
                listaAlarmes.ForEach(i => objVeicDetalhesViewModel.Pendentes.Add(new AlarmeModel(i)));
            }
            else if (filtro.StatusAlarmeFiltro.Equals("F"))
            {
                status.Add("F");
                status.Add("A");
                var listaAlarmes = _veiculosConsulta.CarregarVeiculosAlarmesTelemetriaComFiltros(filtro.CodigoVeiculo, codigosOperacao, alarmesSelecionados, status, dataFiltro, ordenacaoData, QTD_MAX_PER_REQUEST_ALARMES, 0).ToList();
                status.Clear();
                listaAlarmes.ForEach(i => objVeicDetalhesViewModel.Validos.Add(new AlarmeModel(i)));
            }
            else
            {
                status.Add("I");
                var listaAlarmes = _veiculosConsulta.CarregarVeiculosAlarmesTelemetriaComFiltros(filtro.CodigoVeiculo, codigosOperacao, alarmesSelecionados, status, dataFiltro, ordenacaoData, QTD_MAX_PER_REQUEST_ALARMES, 0).ToList();
                listaAlarmes.ForEach(i => objVeicDetalhesViewModel.Invalidos.Add(new AlarmeModel(i)));
            }

            return objVeicDetalhesViewModel;
        }

        /// <summary>
        /// Fills the treatment dialog: in edit mode it copies observation, status and stored
        /// justification from the first alarm code, then builds both justification dropdowns for
        /// the alarm rule and company, preselecting any stored justification.
        /// </summary>
        private void LoadViewModelTratarAlarmeVeiculo(TratarAlarmesVeiculosViewModel objTratarAlarmeVeiculoViewModel, bool edicaoAlarme, string regraOrigem)
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            bool existeConvocacao = false;
            objTratarAlarmeVeiculoViewModel.ExisteConvocacaoParaOAlarme = existeConvocacao;
            if (edicaoAlarme)
            {
                VeiculoAlarme alarme = _veiculosConsulta.CarregarAlarmePorCodigoDetalhes(objTratarAlarmeVeiculoViewModel.CodigosAlarmes.FirstOrDefault());
                objTratarAlarmeVeiculoViewModel.Observacao = alarme.Observacao;
                // The stored justification goes into the validation slot for status "A" and the
                // invalidation slot for "I"; other statuses leave both slots unset.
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

            // When no justifications are linked to the rule, Justificativas and
            // JustificativasInvalidacao stay unset.
            ListaJustificativas justificativasVinculadas = _veiculosConsulta.CarregarPorCodigoVinculacaoJustificativaRegraOrigem(regraOrigem, usuario.CodigoEmpresa);

            if (justificativasVinculadas != null)
            {
                objTratarAlarmeVeiculoViewModel.Justificativas = CriaListaJustificativas(justificativasVinculadas.Justificativas, objTratarAlarmeVeiculoViewModel.JustificativaSelecionada);
                objTratarAlarmeVeiculoViewModel.JustificativasInvalidacao = CriaListaJustificativas(justificativasVinculadas.JustificativasInvalidacao, objTratarAlarmeVeiculoViewModel.JustificativaInvalidacaoSelecionada);
            }
        }

        /// <summary>
        /// Builds a dropdown with a placeholder of value -1 first. The placeholder stays selected
        /// unless codJustificativa matches an item: code 7 selects justification 7 and unselects
        /// the placeholder.
        /// </summary>
        private List<SelectListItem> CriaListaJustificativas(List<Contexto.VeiculosGenerico.Entidades.Justificativas> justificativas, int? codJustificativa)
        {
            List<SelectListItem> ret = new List<SelectListItem>();
            SelectListItem itemSelecione = new SelectListItem { Text = Resources.VeiculosGenerico.Selecione, Value = "-1", Selected = true };
            SelectListItem item;
            foreach (var justificativa in justificativas)
            {
                item = new SelectListItem { Value = justificativa.CodigoJustificativa.ToString(), Text = justificativa.DescricaoJustificativa };
                if (codJustificativa.HasValue && codJustificativa.Value.Equals(justificativa.CodigoJustificativa))
                {
                    itemSelecione.Selected = false;
                    item.Selected = true;
                }
                ret.Add(item);
            }
            // Inserted after the loop, so its Selected flag already reflects whether a match was
            // found.
            ret.Insert(0, itemSelecione);
            return ret;
        }
    }
}
