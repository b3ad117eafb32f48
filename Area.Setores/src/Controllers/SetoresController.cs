/*
 * Serves the sector screens of a fleet-tracking web app. Most actions return JSON strings built
 * with ToJson: sector grids for a date, sector details with vehicle tracks, planned and completed
 * routes, alarm context, contestations with file attachments and company settings. Nearly every
 * action reads the logged-in user from Membership and uses its company, operations and vehicles to
 * scope what the services return or what they save. Reads go through the query service and writes
 * through the command service. Alarm handling runs in order:
 * CarregarJustificativasTratamentoAlarme locks the alarms for a connection, then
 * TratarEditarAlarmesSetor saves them and releases the lock, while RemoverAlarmeCache only
 * releases it.
 */
using Area.Comum.Filters;
using Area.Setores.Models;
using Area.Setores.Resources;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using System.Web.Security;
using System.Dynamic;
using Unity;
using System.Configuration;
using System;
using Dominio.Setores.Contratos.Aplicacao;
using Dominio.Comum.Alarmes.Contrato.Aplicacao;
using Contexto.Setores.Objetos;
using Dominio.Setores.ObjetoValor;
using InfraEstrutura.Geral.CQRS.Comando;
using Area.Comum.Util;
using Contexto.Setores.Entidades;
using Newtonsoft.Json;
using System.Linq.Expressions;
using System.IO;
using Area.Setores.Helpers;
using Area.Setores.Services;
using Aplicacao.Geral.Componente.Grid;
using Aplicacao.Geral.Componente.Filtro;
using Aplicacao.Geral.Componente.Estrutura;
using InfraEstrutura;
using InfraEstrutura.Geral;
using System.Web;
using Aplicacao.Geral;
using System.Threading.Tasks;
using InfraEstrutura.Aplicacao;
using Posicao = Area.Comum.Util.Posicao;

namespace Area.Setores.Controllers
{
    public partial class SetoresController : Controller
    {
        /// <summary>
        /// Query service behind every read in this controller, from grids and histories to
        /// justifications and configuration.
        /// </summary>
        private readonly ISetoresConsultaServico _servico;
        /// <summary>
        /// Command service for every write: alarm treatment and locks, contestations,
        /// justifications, reprocessing, pacman edits and company configuration.
        /// </summary>
        private readonly ISetoresComandoServico _servicoComando;
        /// <summary>
        /// Alarm query service, used only by AtualizarCacheSetores to reload the vehicle alarm
        /// summary.
        /// </summary>
        private readonly IAlarmesConsultaServico _servicoAlarme;

        /// <summary>
        /// The three services arrive by constructor injection, so the container must be able to
        /// resolve all three before any action can run.
        /// </summary>
        public SetoresController(ISetoresConsultaServico servico, ISetoresComandoServico servicoComando, IAlarmesConsultaServico servicoAlarme)
        {
            _servico = servico;
            _servicoComando = servicoComando;
            _servicoAlarme = servicoAlarme;

            // The maps are registered on AutoMapper's static Mapper each time a controller
            // instance is built, before any action runs.
            AutoMapper.Mapper.CreateMap<SetoresColeta, ColetaSetores>();
            AutoMapper.Mapper.CreateMap<RastreamentoHistorico, Historico>();
        }

        /// <summary>
        /// Users whose type code appears in the semicolon-separated CodigoUsuariosTipoPrefeitura
        /// setting are sent to the Contestacao screen, and everyone else gets the sector view. With
        /// "3;7" and user type 7 the user is redirected. If the setting is missing or empty, every
        /// user gets the view.
        /// </summary>
        public ActionResult Index()
        {
            var usuario = Membership.GetUser() as InfraEstrutura.Acesso.UsuarioMembership;
            var codigoTipoUsuario = ConfigurationManager.AppSettings["CodigoUsuariosTipoPrefeitura"];
            if (string.IsNullOrEmpty(codigoTipoUsuario) || !codigoTipoUsuario.Split(';').Contains(usuario.CodigoTipoUsuario.ToString()))
            {   
                return View();
            }
            return RedirectToAction("Index", "Contestacao");
        }

        [HttpGet]
        public string CarregarPacmansNaoCumpridos(int codigoSetorCumprimento, int codigoVeiculo)
        {
            // ValidateForm rejects a zero in either code, so a request with codigoVeiculo 0 gets
            // the generic invalid-form response and the service is never called.
            return ValidateForm(null, new int[] { codigoSetorCumprimento, codigoVeiculo }) ?
                _servico.CarregarPacmansNaoCumpridos(codigoSetorCumprimento, codigoVeiculo).ToJson() :
                GetInvalidFormResponse().ToJson();
        }

        [HttpPost]
        public string CarregarDetalhesSetor(int codigoSetor, DateTime data)
        {
            // A zero sector code stops the action before any history is loaded.
            if (!ValidateForm(null, new int[] { codigoSetor }))
            {
                return GetInvalidFormResponse().ToJson();
            }

            var detalhes = new Area.Setores.ViewModel.DetalhesSetorViewModel();
            var pacmans = CarregarPacmans(codigoSetor, data);
            // Only pacmans whose Cumprido flag is "F" are kept for the details view. A null or
            // empty result is passed through as it is.
            if (pacmans != null && pacmans.Count > 0)
                pacmans = pacmans.Where(x => x.Cumprido.Equals("F")).ToList();
            detalhes.Pacmans = pacmans;
            // The vehicle tracks for the same sector and day go with the pacmans, so the client
            // gets both in a single response.
            detalhes.HistoricoVeiculos = BuscarHistorico(codigoSetor, data);

            return detalhes.ToJson();
        }

        [HttpGet]
        public string CarregarHistoricoVeiculoPorData(int codigoVeiculo, DateTime dataHoraInicio, DateTime dataHoraFim)
        {
            // Unlike the other loaders, this one does no ValidateForm check on the vehicle code or
            // the date range.
            var retorno = _servico.CarregarHistoricoVeiculoPorData(codigoVeiculo, dataHoraInicio, dataHoraFim);

            return retorno.ToJson();
        }

        /// <summary>
        /// Builds one track per collection record of every vehicle that served the sector on the
        /// date. The tracks are flattened into a single list, and a null service result gives an
        /// empty list.
        /// </summary>
        private List<Area.Setores.ViewModel.HistoricoViewModel> BuscarHistorico(int codigoSetor, DateTime data)
        {
            // The counter runs across all vehicles and all of their collection records, so each
            // track gets the next palette index. With two vehicles holding two and one records,
            // the tracks get indexes 0, 1 and 2.
            var i = 0;
            var historicoViewModelList = new List<Area.Setores.ViewModel.HistoricoViewModel>();
            var listaRastreamentoHistoricoVeiculo = _servico.CarregarHistoricoPorData(codigoSetor, data);
            if (listaRastreamentoHistoricoVeiculo != null)
            {
                foreach (var historicoVeiculo in listaRastreamentoHistoricoVeiculo)
                {
                    foreach (var setorColetaHistorico in historicoVeiculo.SetorColeta)
                    {
                        // Points are sorted by GMT time so that ProcessaListaHistorico measures
                        // each leg between points that follow each other in time.
                        var retorno = setorColetaHistorico.Historico.OrderBy(x => x.DataHoraGMT).ToList();
                        var listaHistoricoModel = ProcessaListaHistorico(retorno);

                        var historicoViewModel = new Area.Setores.ViewModel.HistoricoViewModel(listaHistoricoModel, historicoVeiculo.CodigoVeiculo, historicoVeiculo.CodigoTipoVeiculo)
                        {
                            Cor = Comum.Helpers.Cores.GetCorIndex(i),
                            CodigoColeta = setorColetaHistorico.Codigo,
                            Controle = setorColetaHistorico.SetorRealizado.Controle
                        };
                        historicoViewModelList.Add(historicoViewModel);
                        i++;
                    }
                }
            }

            return historicoViewModelList;
        }

        /// <summary>
        /// Turns ordered history points into HistoricoModel rows. Every row after the first carries
        /// the distance and time elapsed from the point before it. An empty input gives an empty
        /// list. Latitude, Longitude, DataHora and Velocidade are read through .Value, so each
        /// point must have them set.
        /// </summary>
        private static List<Setores.Models.HistoricoModel> ProcessaListaHistorico(List<Historico> retorno)
        {
            var listaHistoricoModel = new List<HistoricoModel>();
            HistoricoModel viewModel = null;
            if (retorno.Count > 0)
            {
                for (int index = 0; index < retorno.Count; index++)
                {
                    viewModel = new HistoricoModel();
                    // The first point has no predecessor, so its Distancia and Duracao keep their
                    // defaults.
                    if (index > 0)
                    {
                        var indexAnterior = index - 1;
                        if (indexAnterior >= retorno.Count) indexAnterior = index;
                        var p1 = new Posicao(retorno[indexAnterior].Latitude.Value, retorno[indexAnterior].Longitude.Value);
                        var p2 = new Posicao(retorno[index].Latitude.Value, retorno[index].Longitude.Value);
                        // Distance between consecutive points uses the law-of-cosines helper. For
                        // points read at 10:00 and 10:03, the second row gets Duracao 00:03:00 and
                        // the distance between the two positions.
                        viewModel.Distancia = Area.Comum.Util.DistanciaGPS.LeiCosenos(p1, p2);
                        var duracao = retorno[index].DataHora.Value - retorno[indexAnterior].DataHora.Value;
                        viewModel.Duracao = duracao;
                    }

                    viewModel.Latitude = retorno[index].Latitude.Value;
                    viewModel.Longitude = retorno[index].Longitude.Value;
                    viewModel.DataHora = retorno[index].DataHora.Value;
                    viewModel.DataHoraCompleta = retorno[index].DataHora.Value;
                    viewModel.Velocidade = retorno[index].Velocidade.Value;
                    // The info panel is built last, after every field above is set, because it is
                    // created from the finished model.
                    viewModel.InfoWindow = new Area.Setores.ViewModel.PainelHistorico(viewModel);

                    listaHistoricoModel.Add(viewModel);
                }
            }

            return listaHistoricoModel;
        }

        /// <summary>
        /// Returns null when the service returns null, so callers have to check for null before
        /// counting or filtering, as CarregarDetalhesSetor does.
        /// </summary>
        public List<Pacman> CarregarPacmans(int codigoSetor, DateTime data)
        {
            var pacmans = _servico.CarregarPacmans(codigoSetor, data);

            return pacmans == null ? null : pacmans.ToList();
        }

        [HttpGet]
        [CompressFilter]
        public string CarregarSetores()
        {
            var usuario = Membership.GetUser() as InfraEstrutura.Acesso.UsuarioMembership;
            var setores = _servico.CarregarSetoresAreasECoordenadasPorUsuario(usuario.CodigoUsuario);

            // Sectors are ordered by their total coordinate count across all areas, largest first,
            // and areas with null or empty coordinate lists count as zero. A sector with 40 points
            // is listed before one with 12.
            var setoresVM = setores != null ? setores.Select(x => new { count = x.Setor.Areas.Sum(y => y.Coordenadas != null && y.Coordenadas.Any() ? y.Coordenadas.Count : 0), setor = x })
                .OrderByDescending(x => x.count).ToList() : null;

            // When the service returns null, the action returns null rather than an empty JSON
            // array.
            return setoresVM != null ? setoresVM.Select(x => x.setor).ToJson() : null;
        }

        [HttpGet]
        [CompressFilter]
        public string CarregarSetoresVinculacao()
        {
            var usuario = Membership.GetUser() as InfraEstrutura.Acesso.UsuarioMembership;
            var setores = _servico.CarregarSetoresPorCodigoUsuario(usuario.CodigoUsuario);

            // Unlike CarregarSetores, this result is serialized directly without any reordering.
            return setores.ToJson();
        }

        [HttpGet]
        [CompressFilter]
        public string CarregarGrid()
        {
            // Uses the server's current date. CarregarGrid may still move it back a day according
            // to the company's closing time.
            var retorno = CarregarGrid(DateTime.Now.Date);
            return retorno.ToJson();
        }

        [HttpGet]
        [CompressFilter]
        public string CarregarGridPorData(DateTime data)
        {
            var retorno = CarregarGrid(data);

            return retorno.ToJson();
        }

        [HttpGet]
        [CompressFilter]
        public string CarregarVeiculosViagemPorData(int codigoSetor, DateTime dataExecucao)
        {
            var usuario = Membership.GetUser() as InfraEstrutura.Acesso.UsuarioMembership;
            // The company and user come from the session, so the client supplies only the sector
            // and the date.
            return _servico.CarregarVeiculosViagem(codigoSetor, usuario.CodigoEmpresa, usuario.CodigoUsuario, dataExecucao).ToJson();
        }

        [HttpGet]
        [CompressFilter]
        public string CarregarPacmansCumprimento(int codigoSetorCumprimento)
        {
            return _servico.CarregarPacmansCumprimento(codigoSetorCumprimento).ToJson();
        }

        [HttpGet]
        [CompressFilter]
        public string CarregarCumprimentosSetor(int codigoSetor, DateTime data)
        {
            return _servico.CarregarCumprimentosSetor(codigoSetor, data).ToJson();
        }

        [HttpPost]
        public string CarregarSetoresAfetadosPeloReprocessamento(ValidacaoVeiculosColetaReprocessamento validacaoVeiculosColetas)
        {
            // The reprocessing validation object is bound from the POST body and passed to the
            // service unchanged.
            return _servico.CarregarSetoresAfetadosPeloReprocessamento(validacaoVeiculosColetas).ToJson();
        }   

        /// <summary>
        /// Builds the sector grid for a date. It loads the rows, limits them to the user's
        /// operations and vehicles, sets up columns and filters, and derives per-sector codes,
        /// vehicles and colours. Any exception inside the try block is logged, and an empty
        /// GridSetoresViewModel is returned instead of an error.
        /// </summary>
        private Area.Setores.ViewModel.GridSetoresViewModel CarregarGrid(DateTime data)
        {
            var usuario = Membership.GetUser() as InfraEstrutura.Acesso.UsuarioMembership;
            var listaOperacoes = usuario.ListaOperacoes;

            // Before the company's closing time the day is still treated as open, so today's
            // request shows yesterday. With HorarioEncerramento at 02:00 and the clock at 01:30,
            // data becomes yesterday. At 02:10 it stays today.
            if (data.Date == DateTime.Now.Date)
            {
                var configuracaoEmpresa = _servico.CarregarConfiguracaoEmpresa(usuario.CodigoEmpresa);
                if (configuracaoEmpresa != null && DateTime.Now < DateTime.Now.Date.AddMinutes(configuracaoEmpresa.HorarioEncerramento.TotalMinutes))
                    data = data.AddDays(-1);
            }
            // Any date other than today, including one shifted back above, uses the grid loader
            // and is then limited to the user's company. Today uses the per-user loader, which
            // already receives the company code.
            var setores = data != DateTime.Now.Date ? 
                _servico.CarregarGridSetores(usuario.CodigoUsuario, data, listaOperacoes)?.Where(x => x.CodigoEmpresa == usuario.CodigoEmpresa) :
                _servico.CarregarSetoresUsuario(usuario.CodigoUsuario, usuario.CodigoEmpresa, listaOperacoes);

            // Rows outside the user's operations are dropped. Rows with a vehicle must use a
            // vehicle in the user's list, while rows with a null or zero vehicle always pass.
            // Duplicates by id keep the first row, and the result is ordered by sector name.
            setores = setores?.Where(x => listaOperacoes.Contains(x.CodigoOperacao) && (x.CodigoVeiculo != null && x.CodigoVeiculo != 0 ? usuario.ListaVeiculos.Contains(x.CodigoVeiculo.Value): true))
                .DistinctBy(x => x.id)
                .OrderBy(s => s.Setor).ToList();

            Area.Setores.ViewModel.GridSetoresViewModel retorno;
            try
            {
                var gridSetores = new GridDalnolia<GridSetores>(setores);

                // The action icon column is added only when the user holds a permission whose Tag
                // is 4003.
                if (usuario.PermissoesUsuario.Exists(permissao => permissao.Tag == 4003))
                    gridSetores.AddColumn(new ColumnsNameGridDalnolia("Acao", "Detalhes", "Acao", null, FormatterDalnolia.Criar(TipoFormatterDalnolia.Icone, "Detalhes", "btn-acao")));

                var filtrosList = new List<string>() { "Situacao", "Setor", "MacroSetor", "Atividade", "Veiculo", "Operacao", "Agenda", "Trena" };

                bool trena;
                // A missing or unparsable setting leaves the flag false, which hides the feature.
                // The same holds for ExibePercentualForaSequencia below.
                bool.TryParse(ConfigurationManager.AppSettings["PossuiTrena"], out trena);

                bool percentualForaRound;
                bool.TryParse(ConfigurationManager.AppSettings["ExibePercentualForaSequencia"], out percentualForaRound);

                if (!trena)
                {
                    filtrosList.Remove("Trena");
                    // The column is removed by field name, so the names here must match the
                    // GridSetores field names exactly.
                    gridSetores.columns = gridSetores.columns.Where(x => x.field != "Trena");
                }

                if (!percentualForaRound)
                {
                    filtrosList.Remove("PorcentagemForaOrdemRound");
                    gridSetores.columns = gridSetores.columns.Where(x => x.field != "PorcentagemForaOrdemRound");
                }

                var filtros = new FiltroDalnolia<GridSetores>(gridSetores, filtrosList);
                // Checkbox options for the Contestacao filter are the distinct hash-code strings
                // of the rows' Contestacao values. The formatter below turns each value into a
                // "contestacao-filtro-{value}" class.
                var contestacoes = setores.Select(x => x.Contestacao.GetHashCode().ToString()).Distinct().ToList();
                filtros.AddItemFiltroCheckbosSemPesquisa("Contestacao", "Contestação", contestacoes);
                filtros.AddFormatterItem("Contestacao", FormatterDalnolia.Criar(TipoFormatterDalnolia.Escrita, "{text-value}", "contestacao-filtro-{value}"));

                // Each dictionary below is keyed by CodigoSetor, and a null code is grouped under
                // 0 by GetValueOrDefault. If setores is null the dictionaries are null, while
                // CodigoSetores becomes an empty list.
                retorno = new Area.Setores.ViewModel.GridSetoresViewModel()
                {
                    Data = gridSetores,
                    CodigoSetores = setores != null ? setores.Select(s => s.CodigoSetor.GetValueOrDefault()).Distinct().ToList() : new List<int>(),
                    SetoresVeiculos = setores != null ? setores.GroupBy(x => x.CodigoSetor.GetValueOrDefault()).ToDictionary(s => s.Key, s => s.Select(i => new { i.CodigoVeiculo, i.Atividade, i.Veiculo, i.Controle }).ToList()) : null,
                    CorSetores = setores != null ? setores.GroupBy(x => x.CodigoSetor.GetValueOrDefault())
                            .ToDictionary(s => s.Key,
                                s => s.FirstOrDefault(y => !string.IsNullOrEmpty(y.Atividade) &&
                                    y.NivelStatus == s.Where(w => !string.IsNullOrEmpty(w.Atividade)).Max(x => x.NivelStatus))?.AtividadeCor) : null,
                    Filtro = filtros
                };
            }
            catch (Exception ex)
            {
                InfraEstrutura.Logger.Error(ex);
                retorno = new Area.Setores.ViewModel.GridSetoresViewModel();
            }
            return retorno;
        }

        /// <summary>
        /// Saves the treatment or edit of a batch of alarms, optionally records per-trecho
        /// justifications, and always releases the alarm lock that
        /// CarregarJustificativasTratamentoAlarme took for this connection.
        /// </summary>
        [HttpPost]
        public string TratarEditarAlarmesSetor(Area.Setores.ViewModel.TratarAlarmesViewModel tratarAlarmesVM)
        {
            InfraEstrutura.RespostaComando respostaComando = null;
            var usuario = Membership.GetUser() as InfraEstrutura.Acesso.UsuarioMembership;
            // Status "A" reads the justification code from JustificativaSelecionada. Any other
            // status goes through GetCodigoJustificativaAlarme, which yields a code only for "I".
            // A non-numeric selection becomes null.
            var codigoJustificativa = tratarAlarmesVM.StatusSelecionado.Equals("A") ? this.ParseInt(tratarAlarmesVM.JustificativaSelecionada) : this.GetCodigoJustificativaAlarme(tratarAlarmesVM);
            
            // Edicao is set by LoadViewModelTratarAlarme when the screen was opened for editing,
            // which chooses between EditarAlarmes and TratarAlarmes with the same arguments.
            if (tratarAlarmesVM.Edicao)
                respostaComando = _servicoComando.EditarAlarmes(tratarAlarmesVM.CodigosAlarmes, tratarAlarmesVM.StatusSelecionado, codigoJustificativa, tratarAlarmesVM.Observacao, usuario.CodigoUsuario);
            else
                respostaComando = _servicoComando.TratarAlarmes(tratarAlarmesVM.CodigosAlarmes, tratarAlarmesVM.StatusSelecionado, codigoJustificativa, tratarAlarmesVM.Observacao, usuario.CodigoUsuario);

            if (tratarAlarmesVM.ListaTrechos != null && tratarAlarmesVM.ListaTrechos.Any())
            {
                //salvar ocorrencia com trecho do alarme que estão sendo salvos
                var alarmes = respostaComando.Objeto.ToJson().JsonToObject<List<Contexto.Setores.Entidades.VeiculoAlarme>>();

                _servicoComando.SalvarOcorrencia(alarmes.FirstOrDefault().Codigo,
                                                string.Empty, 
                                                string.Empty, 
                                                tratarAlarmesVM.DataCumprimento,
                                                tratarAlarmesVM.CodigoSetor,
                                                tratarAlarmesVM.CodigoSetorCumprimento.Value,
                                                tratarAlarmesVM.ListaTrechos.Where(x => (int.TryParse(x.JustificativaTrechoSelecionada, out int value) ? value : (int?)null) > 0));
            }

            // The lock is released after the save, whichever path was taken, so other users can
            // open these alarms again.
            _servicoComando.RemoverTravaAlarmesUsuario(tratarAlarmesVM.ConnectionID, tratarAlarmesVM.CodigosAlarmes);
            return respostaComando.ToJson();
        }  

        /// <summary>
        /// Returns a justification code only for status "I", taken from the invalidation selection.
        /// Every other status gives null.
        /// </summary>
        private int? GetCodigoJustificativaAlarme(Area.Setores.ViewModel.TratarAlarmesViewModel tratarAlarmesVM)
        {
            if (!tratarAlarmesVM.StatusSelecionado.Equals("I"))
                return null;
            return this.ParseInt(tratarAlarmesVM.JustificativaInvalidacaoSelecionada);            
        }

        /// <summary>
        /// Returns null instead of throwing when the text is null, empty or not an integer.
        /// </summary>
        private int? ParseInt(string value)
        {
            return int.TryParse(value, out int number) ? number : (int?)null;
        }

        [HttpPost]
        public string RemoverAlarmeCache(Area.Setores.ViewModel.TratarAlarmesViewModel tratarAlarmeVeiculoVM)
        {
            // Releases the alarm lock without saving, for the same connection and alarm codes that
            // were locked.
            var respostaComando = _servicoComando.RemoverTravaAlarmesUsuario(tratarAlarmeVeiculoVM.ConnectionID, tratarAlarmeVeiculoVM.CodigosAlarmes);
            return respostaComando.ToJson();
        }

        [HttpPost]
        public string CarregarJustificativasTratamentoAlarme(Area.Setores.ViewModel.ParametrosJustificativasViewModel parametrosJustificativasVM)
        {
            var objTratarAlarmeViewModel = new Area.Setores.ViewModel.TratarAlarmesViewModel();
            // Batches of more than 20 alarms are refused with only a message, and no lock is
            // taken. With 21 codes the message is filled with 21.
            if (parametrosJustificativasVM.CodigosAlarmes.Count > 20)
            {
                objTratarAlarmeViewModel.MensagemTravaAlarme = String.Format(Resources.SetoresDetalhes.MensagemNumeroTotalTratamentoAlarme, parametrosJustificativasVM.CodigosAlarmes.Count);
                return objTratarAlarmeViewModel.ToJson();
            }

            // The lock is keyed by connection id. If another connection holds any of these alarms,
            // the result is false.
            var codigoTravaAlarme = _servicoComando.TravarAlarmesUsuario(parametrosJustificativasVM.ConnectionId, parametrosJustificativasVM.CodigosAlarmes);
            objTratarAlarmeViewModel.CodigosAlarmes = parametrosJustificativasVM.CodigosAlarmes;
            objTratarAlarmeViewModel.CodigoSetorCumprimento = parametrosJustificativasVM.CodigoSetorCumprimento;
            objTratarAlarmeViewModel.CodigoSetor = parametrosJustificativasVM.CodigoSetor;
            objTratarAlarmeViewModel.DataCumprimento = parametrosJustificativasVM.DataCumprimento;
            objTratarAlarmeViewModel.MensagemTravaAlarme = string.Empty;

            // Justification lists and existing values are loaded only when the lock was obtained.
            // Otherwise the client gets the lock message and the codes, but no lists.
            if (codigoTravaAlarme)
            {
                LoadViewModelTratarAlarme(objTratarAlarmeViewModel, parametrosJustificativasVM.EditarAlarme, parametrosJustificativasVM.RegraOrigem.Trim(), parametrosJustificativasVM.AlarmePacman);
            }
            else
            {
                objTratarAlarmeViewModel.MensagemTravaAlarme = SetoresDetalhes.MensagemTravaAlarme;
            }

            // Navigator photo occurrences are loaded whenever a fulfilment code is given, whether
            // or not the lock was obtained.
            if (parametrosJustificativasVM.CodigoSetorCumprimento.HasValue)
            {
                objTratarAlarmeViewModel.OcorrenciasNavegador = this._servico.CarregarOcorrenciaNavegadorFoto(
                    parametrosJustificativasVM.CodigoSetorCumprimento.Value, parametrosJustificativasVM.CodigoVeiculo);
            }

            return objTratarAlarmeViewModel.ToJson();
        }

        [HttpGet]
        public string CarregarViaObstruida(string codigos)
        {
            var retorno = _servico.CarregarViaObstruida(codigos); 
            return retorno == null ? null : retorno.ToJson();
        }

        [HttpPost]
        public string ResponderContestacaoArquivos()
        {
            try
            {
                // The form fields are parsed with int.Parse and JsonConvert. A missing or
                // malformed value throws and ends in the catch below as a failed RespostaComando.
                var codigoContestacao = int.Parse(Request.Form["codigoContestacao"]);
                var observacao = Request.Form["observacao"];
                var justificativa = int.Parse(Request.Form["justificativa"]);
                var trechos = JsonConvert.DeserializeObject<List<TrechoContestacao>>(Request.Form["trechos"]);

                // A single timestamp is used both for the file paths and for the command, so the
                // stored attachments and the contestation record share the same time.
                var timestamp = DateTime.Now;
                // A non-null validation result means the files were rejected. It is returned
                // before anything is written to disk or saved.
                var retorno = FilesContestacaoService.ValidarArquivosContestacao(Request.Files);
                if (retorno != null)
                    return retorno.ToJson();

                var caminhoAnexos = FilesContestacaoService.GravarArquivosNoFileSystemContestacao(codigoContestacao, timestamp, Request.Files);
                var usuario = Membership.GetUser() as InfraEstrutura.Acesso.UsuarioMembership;
                var respostaComando = _servicoComando.EditarContestacao(trechos, codigoContestacao, observacao, usuario.CodigoUsuario, usuario.CodigoEmpresa, false, caminhoAnexos, timestamp, justificativa);


                return respostaComando.ToJson();
            }
            catch (Exception ex)
            {
                InfraEstrutura.Logger.Error(ex);
                return new InfraEstrutura.RespostaComando() { Sucesso = false, MensagemErro = ex.Message }.ToJson();
            }
        }

        /// <summary>
        /// Fills the alarm treatment view model. For an edit it first loads the existing treatment
        /// of the first alarm. It then loads two justification lists, normal and invalidation,
        /// chosen by alarm kind, and turns them into select lists with the current choices marked.
        /// </summary>
        private void LoadViewModelTratarAlarme(Area.Setores.ViewModel.TratarAlarmesViewModel objTratarAlarmeViewModel, bool edicaoAlarme, string regraOrigem, bool alarmePacMan)
        {
            var usuario = Membership.GetUser() as InfraEstrutura.Acesso.UsuarioMembership;

            //pegar tratamento existente caso seja edicao
            if (edicaoAlarme)
            {
                var alarme = _servico.CarregarAlarmePorCodigoDetalhes(objTratarAlarmeViewModel.CodigosAlarmes.FirstOrDefault());

                // A stored justification goes into the active or the invalidation selection
                // according to the alarm's status, "A" or "I". With any other status neither
                // selection is set.
                objTratarAlarmeViewModel.Observacao = alarme.Observacao;
                if (alarme.CodigoJustificativaTabVertical.HasValue && alarme.Status.Equals("A"))
                    objTratarAlarmeViewModel.JustificativaSelecionada = alarme.CodigoJustificativaTabVertical.ToString();
                else if (alarme.CodigoJustificativaTabVertical.HasValue && alarme.Status.Equals("I"))
                    objTratarAlarmeViewModel.JustificativaInvalidacaoSelecionada = alarme.CodigoJustificativaTabVertical.ToString();
                objTratarAlarmeViewModel.StatusSelecionado = alarme.Status;
                objTratarAlarmeViewModel.Status = alarme.Status;
                objTratarAlarmeViewModel.Edicao = true;

                // When editing, the trechos come from the occurrences already saved for this
                // alarm, not from the unfulfilled pacmans.
                objTratarAlarmeViewModel.ListaTrechos = this._servico.CarregaOcorrenciasPacmanPorAlarme(alarme.Codigo);
            }
            var justificativas = new List<Contexto.Setores.Entidades.Justificativas>();
            var justificativasInvalidacao = new List<Contexto.Setores.Entidades.Justificativas>();

            if (alarmePacMan)
            {
                // A pacman alarm without a fulfilment code leaves both justification lists empty
                // and sets no trecho data.
                if (objTratarAlarmeViewModel.CodigoSetorCumprimento.HasValue)
                {
                    justificativas = _servico.CarregarPorCodigoVinculacaoJustificativaRegraOrigem(regraOrigem, usuario.CodigoEmpresa, InfraEstrutura.Enumeradores.Vinculacoes.TrechoPacmanAlarme).ToList();
                    justificativasInvalidacao = _servico.CarregarPorCodigoVinculacaoJustificativaRegraOrigem(regraOrigem, usuario.CodigoEmpresa, InfraEstrutura.Enumeradores.Vinculacoes.TrechoPacmanInvalidacaoAlarme).ToList();

                    if (!edicaoAlarme)
                        objTratarAlarmeViewModel.ListaTrechos = this._servico.CarregarPacmansNaoCumpridos(objTratarAlarmeViewModel.CodigoSetorCumprimento.Value, 0).Pacmans;

                    var justPacman = _servico.CarregarPorCodigoVinculacaoJustificativaRegraOrigem(regraOrigem, usuario.CodigoEmpresa, InfraEstrutura.Enumeradores.Vinculacoes.TrechoPacmanJustificativasAlarme);
                    
                    // The trecho justification list is built after ListaTrechos is set on either
                    // path, because the trechos' selected justifications decide which options are
                    // marked.
                    objTratarAlarmeViewModel.JustificativasTrechos = CriaListaJustificativasTrechos(justPacman.ToList(), objTratarAlarmeViewModel.ListaTrechos); 

                }

            }
            else
            {
                justificativas = _servico.CarregarPorCodigoVinculacaoJustificativaRegraOrigem(regraOrigem, usuario.CodigoEmpresa, InfraEstrutura.Enumeradores.Vinculacoes.TratativaAlarmeTabVertical).ToList();
                justificativasInvalidacao = _servico.CarregarPorCodigoVinculacaoJustificativaRegraOrigem(regraOrigem, usuario.CodigoEmpresa, InfraEstrutura.Enumeradores.Vinculacoes.EditarAlarme).ToList();
            }

            // The selected codes are parsed from the strings the edit branch may have set. For a
            // new treatment they are unset, so only the placeholder is selected.
            objTratarAlarmeViewModel.Justificativas = CriaListaJustificativas(justificativas, this.ParseInt(objTratarAlarmeViewModel.JustificativaSelecionada));
            objTratarAlarmeViewModel.JustificativasInvalidacao = CriaListaJustificativas(justificativasInvalidacao, this.ParseInt(objTratarAlarmeViewModel.JustificativaInvalidacaoSelecionada));
        }

        /// <summary>
        /// Builds a select list with a "Selecione" placeholder at index 0 followed by one item per
        /// justification. If codJustificativa matches an item, that item is selected and the
        /// placeholder is not. With codes 5 and 8 and a selected 8, item 8 is selected. A code that
        /// matches nothing leaves the placeholder selected.
        /// </summary>
        private List<SelectListItem> CriaListaJustificativas(List<Contexto.Setores.Entidades.Justificativas> justificativas, int? codJustificativa)
        {
            var selectListItem = new List<SelectListItem>();
            var item = new SelectListItem() { Text = "Selecione", Value = "", Selected = true };
            foreach (var justificativa in justificativas)
            {
                var itemJustificativa = new SelectListItem()
                {
                    Value = justificativa.CodigoJustificativa.ToString(),
                    Text = justificativa.DescricaoJustificativa,                   
                };
                if (codJustificativa.HasValue && codJustificativa.Value.Equals(justificativa.CodigoJustificativa))
                {
                    item.Selected = false;
                    itemJustificativa.Selected = true;
                }

                selectListItem.Add(itemJustificativa);
            }
            

            // The placeholder is inserted only after the loop, because its Selected flag depends
            // on whether any item matched.
            selectListItem.Insert(0, item);

            return selectListItem;
        }

        /// <summary>
        /// Works like CriaListaJustificativas, but an option is selected when any trecho's selected
        /// justification parses to its code, so several options can be selected at once.
        /// </summary>
        private List<SelectListItem> CriaListaJustificativasTrechos(List<Contexto.Setores.Entidades.Justificativas> justificativas, IEnumerable<Dominio.Setores.ObjetoValor.Pacman> listaJustPacman)
        {
            var selectListItem = new List<SelectListItem>();
            var item = new SelectListItem() { Text = "Selecione", Value = "", Selected = true };
            foreach (var justificativa in justificativas)
            {
                var itemJustificativa = new SelectListItem()
                {
                    Value = justificativa.CodigoJustificativa.ToString(),
                    Text = justificativa.DescricaoJustificativa,
                };

                foreach( var pacman in listaJustPacman)
                {                    
                    // Non-numeric trecho selections parse to null and match no option.
                    if (this.ParseInt(pacman.JustificativaTrechoSelecionada) == justificativa.CodigoJustificativa)
                    {
                        item.Selected = false;
                        itemJustificativa.Selected = true;
                    }
                }

                selectListItem.Add(itemJustificativa);
            }


            selectListItem.Insert(0, item);

            return selectListItem;
        }

        /// <summary>
        /// This is the reverse of the Index gate: the user types listed in
        /// CodigoUsuariosTipoPrefeitura are redirected to the error page, and all others get the
        /// details page.
        /// </summary>
        public ActionResult Detalhes(int? codigoSetor, DateTime dt)
        {
            var usuario = Membership.GetUser() as InfraEstrutura.Acesso.UsuarioMembership;
            var codigoTipoUsuario = ConfigurationManager.AppSettings["CodigoUsuariosTipoPrefeitura"];
            if (string.IsNullOrEmpty(codigoTipoUsuario) || !codigoTipoUsuario.Split(';').Contains(usuario.CodigoTipoUsuario.ToString()))
            {
                // The map script URL takes the key from the user's company, and the page calls
                // carregarMapas once the script loads.
                ViewBag.UrlMaps = "https://maps.google.com/maps/api/js?key=" + usuario.Empresa.ChaveGoogle + "&callback=carregarMapas";

                if (codigoSetor.HasValue)
                {
                    // An unknown sector code gives a null description, so the title ends after the
                    // dash.
                    var setor = _servico.CarregarSetorPorCodigo(codigoSetor.Value)?.Descricao;
                    ViewBag.Title = "Setor - " + setor;
                }
                else
                {
                    ViewBag.Title = "Setor inexistente";
                }
                return View();
            }

            return GetPageNotFound();
        }

        public string CarregarAtividadesSetor(int codigo)
        {
            // A zero code is refused. Otherwise the result is serialized with ToJsonComProximo
            // instead of ToJson.
            return ValidateForm(null, new int[] { codigo }) ? _servico.CarregarApontamentosSetor(codigo).ToJsonComProximo() :
                GetInvalidFormResponse().ToJson();
        }

        public string CarregarUltimaAtividadeSetor(int codigoVeiculo, int codigoSetor, string sessao)
        {
            // Both an empty session string and a zero vehicle or sector code fail validation.
            return ValidateForm(new string[] { sessao }, new int[] { codigoVeiculo, codigoSetor }) ? _servico.CarregarUltimaAtividadeSetor(codigoVeiculo, codigoSetor, sessao).ToJson() :
                GetInvalidFormResponse().ToJson();
        }

        [CompressFilter]
        public string CarregarDetalhesPlanejamentoSetor(int? codigoSetor, DateTime dt)
        {
            // The planning details are limited to the user's operations and vehicles. Each
            // realized record's collection data is then expanded into formatted tracks. A null
            // result from the service gives the invalid-form response.
            var usuario = Membership.GetUser() as InfraEstrutura.Acesso.UsuarioMembership;
            var detalhesSetor = _servico.CarregarDetalhesPlanejamentoSetor(codigoSetor, dt, usuario.CodigoEmpresa);
            if (detalhesSetor != null)
            {
                // Filtrando os Setores baseado nas operção do usuário
                detalhesSetor.SetoresRealizado = detalhesSetor.SetoresRealizado.Where(x => 
                        (!x.CodigoOperacao.HasValue || usuario.ListaOperacoes.Contains(x.CodigoOperacao.Value)) && 
                        (x.CodigoVeiculo.HasValue ? usuario.ListaVeiculos.Contains(x.CodigoVeiculo.Value) : true));

                detalhesSetor.SetoresRealizado.ForEach(x =>
                {
                    if (x.CoresViagem.Any())
                    {
                        // Every trip colour of every realized record is set to palette index 1, so
                        // all trips share one colour.
                        for (int index = 0; index < x.CoresViagem.Count; index++)
                            x.CoresViagem[index].Cor = Comum.Helpers.Cores.GetCorIndex(1);
                    }
                    if(x.SetoresColeta != null)
                    {
                        x.ListaSetoresColeta = new List<ColetaSetores>();
                        // Each collection record is converted with CriarColetaSetores, which sorts
                        // and formats its history and extracts stop points.
                        x.SetoresColeta.ForEach(sc => x.ListaSetoresColeta.Add(CriarColetaSetores(sc)));
                    }
                });
                // The requested date is copied into the result, whatever date the service used.
                detalhesSetor.DataExecucao = dt;

                return detalhesSetor.ToJson();
            }
            return GetInvalidFormResponse().ToJson();
        }

        /// <summary>
        /// Maps a collection record to ColetaSetores, converts its raw tracking history to
        /// Historico, orders it by GMT time, formats it, and keeps the points flagged Parado "T" as
        /// stop points.
        /// </summary>
        private ColetaSetores CriarColetaSetores(SetoresColeta setorColeta)
        {
            var coletaSetores = setorColeta.MapearPara<ColetaSetores>();
            coletaSetores.ListaHistorico = FormataHistorico(setorColeta.RastreamentoHistorico.MapearListaPara<Dominio.Setores.ObjetoValor.Historico>()
                .OrderBy(a => a.DataHoraGMT).ToList());
            coletaSetores.PontosParada = coletaSetores.ListaHistorico.Where(a => a.Parado.Equals("T")).ToList();
            return coletaSetores;
        }

        /// <summary>
        /// Fills in distance, durations, stop times and info windows on each history point in
        /// place, and returns the same list, or null when given null. Callers sort the list by GMT
        /// time first, because each point is compared with its neighbours.
        /// </summary>
        private List<Historico> FormataHistorico(List<Historico> historico)
        {
            if (historico != null)
            {
                for (int i = 0; i < historico.Count; i++)
                {
                    // From the second point on, Distancia and Duracao are measured from the point
                    // before it.
                    if (i > 0)
                    {
                        var posAnterior = i - 1;
                        if (posAnterior >= historico.Count)
                            posAnterior = i;
                        double distancia = DistanciaGPS.LeiCosenos(new Posicao(historico[posAnterior].Posicao.Latitude, historico[posAnterior].Posicao.Longitude),
                                  new Posicao(historico[i].Posicao.Latitude, historico[i].Posicao.Longitude));
                        historico[i].Distancia = distancia;
                        var duracao = historico[i].DataHora.Value - historico[posAnterior].DataHora.Value;
                        historico[i].Duracao = duracao;
                    }                   
                    historico[i].DataHora = (DateTime)historico[i].DataHora;
                    historico[i].DataHoraCompleta = (DateTime)historico[i].DataHora;

                    // For a stop point, TempoParado runs until the next point's time, and
                    // DataHoraFim is that time. At 10:05 with the next point at 10:12, TempoParado
                    // is 7 minutes and DataHoraFim is 10:12. The last point compares with itself,
                    // giving zero and its own time.
                    if (historico[i].Parado.Equals("T"))
                    {
                        var proximoIndex = i + 1;
                        if (i + 1 < historico.Count && proximoIndex > -1)
                        {
                            historico[i].TempoParado = ProcessaInfoPontoParado(historico[i], historico[proximoIndex]);
                            historico[i].DataHoraFim = (DateTime)historico[proximoIndex].DataHora;
                        } else
                        {
                            historico[i].TempoParado = ProcessaInfoPontoParado(historico[i], historico[i]);
                            historico[i].DataHoraFim = (DateTime)historico[i].DataHora;
                        }
                        
                        historico[i].DataHoraInicio = (DateTime)historico[i].DataHora;
                        // The info window is created after all time fields of the point are set,
                        // since it is built from the point.
                        historico[i].InfoWindow = new InfoWindowHistorico(historico[i]);
                    }
                    else
                    {
                        // For a moving point, Duracao is replaced by the time until the next
                        // point, overwriting the value from the previous point set above. A point
                        // at 10:05 followed by 10:12 ends with Duracao 00:07:00, and the last
                        // point ends with zero.
                        var proximoIndex = i + 1;
                        TimeSpan duracao = new TimeSpan();
                        if (i + 1 < historico.Count && proximoIndex > -1)
                        {
                            duracao = (DateTime)historico[proximoIndex].DataHora - (DateTime)historico[i].DataHora;
                        } else
                        {
                            duracao = (DateTime)historico[i].DataHora - (DateTime)historico[i].DataHora;
                        }
                        historico[i].Duracao = duracao;
                        historico[i].InfoWindow = new InfoWindowHistorico(historico[i]);
                    }
                }
            }
            return historico;
        }

        /// <summary>
        /// Time from one point to the next. When both arguments are the same point the result is
        /// zero. Both DataHora values must be set, or the cast throws.
        /// </summary>
        private static TimeSpan ProcessaInfoPontoParado(Historico ponto, Historico proximoPonto)
        {
            return (DateTime)proximoPonto.DataHora - (DateTime)ponto.DataHora;
        }

        [CompressFilter]
        public string CarregarAlarmes(int codigoSetor, DateTime dataExecucao, string codigosVeiculo, string status, int take, int skip)
        {
            // Empty vehicle-code or status strings are refused. The sector code is not checked
            // here.
            if (!ValidateForm(new string[] { codigosVeiculo, status }, null))
                return GetInvalidFormResponse().ToJson();
            // The page size is forced into range: 0 or anything above 10 becomes 10, so 25 gives
            // 10. Skip is passed as received.
            if (take == 0 || take > 10)
                take = 10;
            var alarmes = _servico.CarregarAlarmes(codigoSetor, dataExecucao, codigosVeiculo, status, take, skip);
            // Telemetry is looked up with one service call per returned alarm, and the
            // InformacoesAdicionais text is empty when none exists.
            alarmes.ForEach(x => {
                var telemetria = _servico.CarregarVeiculosAlarmesTelemetriaPorCodigoAlarme(x.Codigo);
                x.InformacoesAdicionais = telemetria != null && !string.IsNullOrWhiteSpace(telemetria.InformacoesAdicionais) ? telemetria.InformacoesAdicionais : string.Empty;
            });
            return alarmes.ToJson();
        }

        [CompressFilter]
        public string CarregarSetoresDescumpridosAlarmes(int codigoSetor, DateTime data)
        {
            var setores = _servico.CarregarSetoresDescumpridosAlarmes(codigoSetor, data);
            return setores.ToJson();
        }

        /// <summary>
        /// Builds the context of one alarm: the tracking history split around the alarm time, the
        /// alarm position, a description and telemetry text. An unknown alarm code returns an empty
        /// string instead of JSON.
        /// </summary>
        public string CarregarContextoAlarme(int codigoAlarme)
        {
            if (!ValidateForm(null, new int[] { codigoAlarme }))
                return GetInvalidFormResponse().ToJson();
            var alarme = _servico.CarregarAlarmePorCodigoDetalhes(codigoAlarme);
            if (alarme != null)
            {
                var query = _servico.CarregarContextosAlarmesGenericos(alarme.CodigoVeiculo, alarme.DataHoraAlarme.Value);
                // The split uses the local DataHora ticks. Points at or before the alarm time go
                // to the first list, newest first by GMT, and later points go to the second list,
                // oldest first.
                var ticksLimite = alarme.DataHoraAlarme.Value.Ticks;
                var listaHistoricoMaiores = query.AsParallel().Where(h => h.DataHora.Value.Ticks <= ticksLimite).OrderByDescending(h => h.DataHoraGMT).ToList();
                var listaHistoricoMenores = query.AsParallel().Where(h => h.DataHora.Value.Ticks > ticksLimite).OrderBy(h => h.DataHoraGMT).ToList();
                // The points before the alarm are processed with the flag true and stored as
                // Menores. The later points use false and are stored as Maiores. Both results are
                // reordered ascending by GMT time.
                var contextoMenores = Helpers.HelperHistorico.ProcessaHistoricoAlarme(listaHistoricoMaiores, int.MaxValue, true).OrderBy(c => c.DataHoraGMT).ToList();
                var contextoMaiores = Helpers.HelperHistorico.ProcessaHistoricoAlarme(listaHistoricoMenores, int.MaxValue, false).OrderBy(c => c.DataHoraGMT).ToList();
                var alarmeContexto = new AlarmeContextoModel
                {
                    VeiculoAlarme = alarme,
                    Longitude = alarme.Longitude.Value / 1000000.0,
                    Latitude = alarme.Latitude.Value / 1000000.0
                };
                // The user description is preferred. If it is blank, the device event description
                // is used, and when neither exists Descricao stays unset.
                if (alarme.AlarmesEventos != null && !string.IsNullOrWhiteSpace(alarme.AlarmesEventos.DescricaoUsuario))
                {
                    alarmeContexto.Descricao = alarme.AlarmesEventos.DescricaoUsuario;
                }
                else if (alarme.AlarmesEventos != null && alarme.AlarmesEventos.DispositivosEventos != null && !string.IsNullOrWhiteSpace(alarme.AlarmesEventos.DispositivosEventos.Descricao))
                {
                    alarmeContexto.Descricao = alarme.AlarmesEventos.DispositivosEventos.Descricao;
                }
                var telemetria = _servico.CarregarVeiculosAlarmesTelemetriaPorCodigoAlarme(alarme.Codigo);
                alarmeContexto.InformacoesAdicionais = telemetria != null && !string.IsNullOrWhiteSpace(telemetria.InformacoesAdicionais) ? telemetria.InformacoesAdicionais : string.Empty;
                // The alarm time is sent as text in day/month/year order, for example "05/03/2024
                // 14:07:09".
                alarmeContexto.DataHora = string.Format("{0:dd/MM/yyyy HH:mm:ss}", alarme.DataHoraAlarme.Value);
                alarmeContexto.Maiores = contextoMaiores;
                alarmeContexto.Menores = contextoMenores;

                return alarmeContexto.ToJson();
            }
            else
                return String.Empty;
        }

        [CompressFilter]
        public string CarregarRotasPlanejadas(int codigoSetor, DateTime data)
        {
            var histVeiculo = _servico.CarregarSetorPlanejado(codigoSetor, data);
            // Each planned route gets a colour and a total distance, and its trechos lose their
            // back-reference to the route before the whole list is serialized.
            histVeiculo.ForEach(x =>
            {
                // A missing or zero colour uses palette index 0. A positive value becomes hex
                // text, so 16711680 gives "#FF0000". A negative value leaves the colour as loaded.
                if (!x.Cor.HasValue || x.Cor.Value == 0)
                    x.CorSetorRota.Cor = Comum.Helpers.Cores.GetCorIndex(0);
                else if (x.Cor.Value > 0)
                    x.CorSetorRota.Cor = new Comum.Helpers.Cor("", "", "#" + x.Cor.Value.ToString("X"));
                x.SetorRotaTrecho.AsParallel().ForAll(r => {
                    // With SetorRota cleared, each trecho in the JSON no longer repeats its parent
                    // route.
                    r.SetorRota = null;
                });
                // The route distance is the sum of its trecho distances, so it matches the trechos
                // sent with it.
                x.Distancia = x.SetorRotaTrecho.Sum(y => y.Distancia);
            });
            return histVeiculo.ToJson();
        }
                
        [CompressFilter]
        public string CarregarRotaCompleta(int codigoSetor, DateTime dt)
        {
            var rotas = _servico.CarregarRotaCompleta(codigoSetor, dt);
            // Each completed route gets palette colour 1 and a history sorted by GMT time and
            // formatted by FormataHistorico, and its stop points are taken from that formatted
            // history.
            rotas.ForEach(x =>
            {
                x.CorSetorRealizado.Cor = Comum.Helpers.Cores.GetCorIndex(1);
                x.RastreamentoHistorico = FormataHistorico(x.RastreamentoHistorico.OrderBy(a => a.DataHoraGMT).ToList());
                x.PontosParada = x.RastreamentoHistorico.Where(a => a.Parado.Equals("T")).ToList(); 
            });
            // Routes are ordered by Controle, then by vehicle identifier, so one vehicle's trips
            // stay together under each control value.
            rotas = rotas.OrderBy(y => y.Controle).ThenBy(x => x.Veiculo.Identificador);
            return rotas.ToJson();
        }
        
        public string CarregarFerramentasHabilitadas()
        {
            bool possuiTrena;
            // A missing or non-boolean PossuiTrena setting reports the tape-measure tool as
            // disabled.
            bool.TryParse(ConfigurationManager.AppSettings["PossuiTrena"], out possuiTrena);

            return new { Trena = possuiTrena }.ToJson();
        }

        public string CarregarPermissoesUsuario()
        {
            var usuario = Membership.GetUser() as InfraEstrutura.Acesso.UsuarioMembership;
            // A missing user, or one without permissions, gets an empty permission list instead of
            // an error.
            var permissoesUsuario = new Dominio.Comum.ObjetoValor.PermissoesUsuario(usuario != null && usuario.PermissoesUsuario != null ? usuario.PermissoesUsuario.ToList() : new List<Contexto.Comum.Entidades.Perfil>());
            return permissoesUsuario.ToJson();
        }

        [HttpPost]
        public string SalvarJustificativaContestacao()
        {
            // The justification arrives as JSON in a form field, next to any uploaded files.
            var justificativa = JsonConvert.DeserializeObject<Contexto.Setores.Entidades.ContestacaoJustificativa>(Request.Form["justificativa"]);
         
            // Files are validated before the justification is saved, so a rejected upload saves
            // nothing.
            var retorno = FilesContestacaoService.ValidarArquivosContestacao(Request.Files);
            if (retorno != null)
                return retorno.ToJson();

            var usuario = Membership.GetUser() as InfraEstrutura.Acesso.UsuarioMembership;
            var respostaComando = _servicoComando.SalvarJustificativa(justificativa, usuario.CodigoUsuario);
            // The saved entity is round-tripped through JSON into a typed
            // ContestacaoJustificativa, because its code is needed to store the files.
            var justificativaEditada = JsonConvert.DeserializeObject<ContestacaoJustificativa>(respostaComando.Objeto.ToJson());

            this.SalvarArquivosJustificativa(justificativaEditada);

            // The response carries the typed justification, including any attachments added by
            // SalvarArquivosJustificativa.
            respostaComando.Objeto = justificativaEditada;

            return respostaComando.ToJson();
        }

        /// <summary>
        /// Writes the request's files under the justification's code, registers their paths with
        /// the command service, and replaces the justification's Anexos with the list the service
        /// returns. Nothing happens when no files were sent.
        /// </summary>
        private void SalvarArquivosJustificativa(ContestacaoJustificativa justificativa)
        {
            if (this.Request.Files.Count > 0)
            {
                var caminhoAnexos = FilesContestacaoService.GravarArquivosNoFileSystemJustificativa(justificativa.Codigo, DateTime.Now, Request.Files);
                var respostaComando = this._servicoComando.SalvarArquivoJustificativa(justificativa.Codigo, caminhoAnexos, DateTime.Now);
                justificativa.Anexos = JsonConvert.DeserializeObject<List<ContestacaoJustificativaAnexo>>(respostaComando.Objeto.ToJson());
            }
        }

        [HttpGet]
        public ActionResult DownloadAnexoJustificativa(string arquivo, DateTime data, int codigoJustificativa)
        {
            // An empty file name or a zero justification code is answered the same way as a
            // missing file.
            if (!ValidateForm(new string[] { arquivo }, new int[] { codigoJustificativa }))
                return GetFileNotFoundMessage();
            try
            {
                var file = FilesContestacaoService.DownloadJustificativa(arquivo, data, codigoJustificativa);
                if (file == null)
                {
                    ViewBag.ContemArquivo = false;
                    ViewBag.Mensagem = "Arquivo não encontrado";
                    InfraEstrutura.Logger.Info("Não encontrou arquivo para download");
                    return GetFileNotFoundMessage();
                }
                // The file bytes are returned with file.Extension as the content-type argument of
                // File.
                return File(file.ArrayByte, file.Extension);
            }
            catch(Exception ex)
            {
                // Any exception from the lookup is logged and answered as file not found.
                InfraEstrutura.Logger.Error(ex);
                return GetFileNotFoundMessage();
            }
        }

        [HttpPost]
        public string ReprocessarSetores(Dominio.Setores.Especificacao.Comandos.ReprocessarSetorComando reprocessamentoComando)
        {
            var usuario = Membership.GetUser() as InfraEstrutura.Acesso.UsuarioMembership;
            // The company, user and user name are taken from the session and overwrite whatever
            // the client sent in the command.
            reprocessamentoComando.CodigoEmpresa = usuario.CodigoEmpresa;
            reprocessamentoComando.CodigoUsuario = usuario.CodigoUsuario;
            reprocessamentoComando.NomeUsuario = usuario.NomeDoUsuario;
            var retorno = _servicoComando.ReprocessarSetores(reprocessamentoComando);
            return retorno.ToJson();
        }

        [HttpGet]
        public string CarregarJustificativa()
        {
            var usuario = Membership.GetUser() as InfraEstrutura.Acesso.UsuarioMembership;
            var respostaComando = _servico.CarregarJustificativa(usuario.CodigoEmpresa);
            return respostaComando.ToJson();
        }

        [HttpGet]
        public string CarregarJustificativasSetor(int codigoSetor, DateTime dataColeta)
        {
            var usuario = Membership.GetUser() as InfraEstrutura.Acesso.UsuarioMembership;
            var respostaComando = _servico.CarregarJustificativasSetor(codigoSetor, dataColeta, usuario.CodigoEmpresa);
            return respostaComando.ToJson();
        }

        [HttpPost]
        public string ExcluirJustificativaContestacao(int codigoJustificativa)
        {
            if (!ValidateForm(null, new int[] { codigoJustificativa }))
                return GetInvalidFormResponse().ToJson();
            var usuario = Membership.GetUser() as InfraEstrutura.Acesso.UsuarioMembership;
            var respostaComando = _servicoComando.ExcluirJustificativa(codigoJustificativa, usuario.CodigoUsuario);
            return respostaComando.ToJson();
        }

        [HttpGet]
        public string CarregarContestacoesPendentes()
        {
            var usuario = Membership.GetUser() as InfraEstrutura.Acesso.UsuarioMembership;
            // The user's operation codes are joined with ";" for the service, so operations 3 and
            // 8 are sent as "3;8".
            var contestacoesPendentes = _servico.CarregarContestacoesPendentes(usuario.CodigoUsuario, string.Join(";", usuario.ListaOperacoes));
            return contestacoesPendentes.ToJson();
        }

        [HttpGet]
        public string CarregarConfiguracaoEmpresa()
        {
            var usuario = Membership.GetUser() as InfraEstrutura.Acesso.UsuarioMembership;
            return _servico.CarregarConfiguracaoEmpresa(usuario.CodigoEmpresa).ToJson();
        }

        [HttpPost]
        public string SalvarEmpresaConfiguracao(Contexto.Setores.Entidades.EmpresaConfiguracao contestacaoSetorTipo)
        {
            var usuario = Membership.GetUser() as InfraEstrutura.Acesso.UsuarioMembership;
            // The company code is always taken from the session, so a client cannot save the
            // configuration of another company.
            contestacaoSetorTipo.CodigoEmpresa = usuario.CodigoEmpresa;
            return _servicoComando.SalvarEmpresaConfiguracao(contestacaoSetorTipo).ToJson();
        }

        [HttpGet]
        public string ConsultaVersao()
        {
            var versao = Area.Comum.Helpers.HelperAdmin.getVersaoAtual();

            return versao.ToJson();
        }

        [HttpGet]
        public string CarregarSetoresPorPonto(double latitude, double longitude)
        {
            var usuario = Membership.GetUser() as InfraEstrutura.Acesso.UsuarioMembership;
            var setores = _servico.CarregarSetoresPorPonto(latitude, longitude, usuario.CodigoUsuario);

            // Ordered like CarregarSetores by total area coordinates, largest first, and null when
            // the service returns null. Here the areas sit directly on each sector, not under
            // Setor.
            var setoresVM = setores != null ? setores.Select(x => new { count = x.Areas.Sum(y => y.Coordenadas != null && y.Coordenadas.Any() ? y.Coordenadas.Count : 0), setor = x })
                .OrderByDescending(x => x.count).ToList() : null;

            return setoresVM != null ? setoresVM.Select(x => x.setor).ToJson() : null;
        }

        [HttpGet]
        public string CarregarReferencias(bool prefeitura = false)
        {
            var usuario = Membership.GetUser() as InfraEstrutura.Acesso.UsuarioMembership;
            var cliente = _servico.CarregarClientesEReferencias(usuario.ListaOperacoes, prefeitura, usuario.CodigoEmpresa);
            return cliente.ToJson();
        }

        [HttpGet]
        public string CarregarTiposReferencias()
        {
            var usuario = Membership.GetUser() as InfraEstrutura.Acesso.UsuarioMembership;
            var tiposReferencias = _servico.CarregarTiposReferencias(usuario.ListaOperacoes, usuario.CodigoEmpresa);
            return tiposReferencias.ToJson();
        }

        [HttpGet]
        public string CarregarDadosGraficoTrena(int codigoSetorRealizado, int codigoVeiculo, DateTime dataInicio, DateTime? dataFim)
        {
            var historico = _servico.CarregarDadosGraficoTrena(codigoSetorRealizado, codigoVeiculo, dataInicio, dataFim);
            return historico == null ? null : historico.ToJson();
        } 

        [HttpGet]
        public string CarregarDadosTrena(int codigoVeiculo, DateTime dataInicio, DateTime dataFim)
        {
            var historico = _servico.CarregarDadosTrena(codigoVeiculo, dataInicio, dataFim);
            return historico == null ? null : historico.ToJson();
        }

        [HttpPost]
        public string ReabrirContestacao(int codigoContestacao)
        {
            // The variable named contestacao holds the logged-in user, whose company and user
            // codes are passed with the contestation code.
            var contestacao = Membership.GetUser() as InfraEstrutura.Acesso.UsuarioMembership;
            var retorno = _servicoComando.ReabrirContestacao(codigoContestacao, contestacao.CodigoEmpresa, contestacao.CodigoUsuario);
            return retorno.ToJson();
        }

        [HttpPost]
        public string HomologarRD(int codigoSetorRealizado)
        {
            var retorno = _servicoComando.HomologarRD(codigoSetorRealizado);
            // A null command result is returned as null instead of serialized JSON. The same holds
            // in SalvarEdicaoPacmans.
            return retorno != null ? retorno.ToJson() : null;
        }

        [HttpPost]
        public string SalvarEdicaoPacmans(ReprocessamentoPacmans reprocessamentoPacmans)
        {
            var retorno = _servicoComando.SalvarEdicaoPacmans(reprocessamentoPacmans);
            return retorno != null ? retorno.ToJson() : null;
        }

        /// <summary>
        /// This endpoint allows anonymous access and returns nothing to the client; it only
        /// triggers the service loads.
        /// </summary>
        [HttpGet]
        [AllowAnonymous]
        [ActionName("AtualizarCacheSetores")]
        public void AtualizarCacheSetores()
        {
            // The four loads run in parallel, and Parallel.Invoke returns only after all of them
            // finish. An exception from any load is rethrown as an AggregateException.
            Parallel.Invoke(
                            () => _servico.CarregarSetoresPlanejado(),
                            () => _servico.CarregarSetoresAreasECoordenadas(true),
                            () => _servico.CarregarVeiculosAtualizadosUltimaPosicaoStatus(true),
                            () => _servicoAlarme.CarregarVeiculosAlarmesResumo(true));
        }

        #region "Private methods"

        private ActionResult GetPageNotFound()
        {
            // Redirects to the Error controller's Index with a fixed description and message
            // instead of returning a 404 status.
            return RedirectToAction("Index", "Error", new { statusDescription = "As informações fornecidas parecem não ser válidas", message = "Página Não Encontrada" });
        }

        private InfraEstrutura.RespostaComando GetInvalidFormResponse()
        {
            // A shared failure response with a fixed message, returned by every action whose input
            // fails ValidateForm.
            return new InfraEstrutura.RespostaComando() { Sucesso = false, MensagemErro = "Os campos devem ser preenchidos corretamente." };
        }

        /// <summary>
        /// Checks that no string is null or empty and no int is zero, and a null array skips its
        /// check. For example, ints { 12, 0 } fail and strings { "a" } pass. Every failure is
        /// logged at info level.
        /// </summary>
        private bool ValidateForm(string[] stringValues, int[] intValues)
        {
            var retorno = (stringValues == null || !stringValues.Any(x => string.IsNullOrEmpty(x))) &&
                (intValues == null || !intValues.Any(x => x == 0));
            if (!retorno)
                InfraEstrutura.Logger.Info("Validações de formulário falhou");
            return retorno;
        }
        #endregion
    }
}
