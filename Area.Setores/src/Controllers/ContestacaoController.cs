/*
 * Serves the sector contestation screens. Read actions use the query service, and write actions
 * use the command service. Most actions return their result as a JSON string from ToJson instead
 * of an ActionResult. The grid actions compute a date, load the current user's sectors for that
 * date and build a grid and filter model. The detail and layer actions reshape route and tracking
 * history for the map, with FormataHistorico adding distances, durations and stop times. The save
 * and finalize actions call the command service first and then store the uploaded files under the
 * contestation codes that the command returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Collections.Concurrent;

using InfraEstrutura;
using Area.Comum.Helpers;

using Dominio.Setores.ObjetoValor;
using Contexto.Comum.Entidades;
using Dominio.Setores.Contratos.Aplicacao;
using InfraEstrutura.Acesso;
using System.Web.Security;
using Area.Setores.Models;
using Area.Setores.ViewModel;
using Contexto.Setores.Entidades;
using System.Configuration;
using Dominio.Comum.ObjetoValor;
using Aplicacao.Geral.Componente.Grid;
using Aplicacao.Geral.Componente.Estrutura;
using Aplicacao.Geral.Componente.Filtro;
using Area.Setores.Services;
using AutoMapper;
using Area.Comum.Util;
using Contexto.Setores.Tipos;
using Dominio.Comum;
using Newtonsoft.Json;
using Aplicacao.Geral;
using Area.Comum.Filters;
using InfraEstrutura.Aplicacao;
using Setor = Contexto.Setores.Entidades.Setor;
using Posicao = Area.Comum.Util.Posicao;

namespace Area.Setores.Controllers
{
    public class ContestacaoController : Controller
    {
        /// <summary>
        /// Query service used for every read: grid rows, company configuration, sectors,
        /// contestations, routes and planning.
        /// </summary>
        private readonly ISetoresConsultaServico _servico;
        /// <summary>
        /// Command service used for every write: save, edit, finalize, approve and attaching file
        /// names.
        /// </summary>
        private readonly ISetoresComandoServico _servicoComando;

        public ContestacaoController(ISetoresConsultaServico servico, ISetoresComandoServico servicoComando)
        {
            _servico = servico;
            _servicoComando = servicoComando;

            // Registers the static mapping pairs on every construction of the controller. These
            // are the same two type pairs converted in CriarColetaSetores: SetoresColeta to
            // ColetaSetores and RastreamentoHistorico to Historico.
            AutoMapper.Mapper.CreateMap<SetoresColeta, ColetaSetores>();
            AutoMapper.Mapper.CreateMap<RastreamentoHistorico, Historico>();
        }

        public ActionResult Index()
        {
            return View();
        }

        [HttpGet]
        [CompressFilter]
        public string CarregarGrid(bool? tempoReal)
        {
            DateTime dt1;
            DateTime dt2;

            // A null or false flag selects midnight of the previous day, and true selects midnight
            // of today. For example, a call at 10:00 with tempoReal false subtracts one day and
            // then takes Date, giving 00:00 of yesterday.
            if (!tempoReal.HasValue || !tempoReal.Value) {
                dt1 = DateTime.Now;
                dt1 = dt1.AddDays(-1);
                dt2 = dt1.Date;
            } else {
                dt1 = DateTime.Now;
                dt2 = dt1.Date;
            }
                
            return CarregarGrid(dt2).ToJson();
        }

        /// <summary>
        /// Same pipeline as CarregarGrid(bool?), but the caller supplies the date directly.
        /// </summary>
        [HttpGet]
        [CompressFilter]
        public string CarregarGridFiltro(DateTime dt)
            => CarregarGrid(dt).ToJson();

        private GridContestacaoViewModel CarregarGrid(DateTime dt)
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            IEnumerable<GridSetoresContestacao> resultado = _servico.CarregarGridSetoresUsuarioContestacao(usuario.CodigoUsuario, dt);
            // Rows are sorted by Setor before the grid is built, so the grid keeps that order.
            List<GridSetoresContestacao> setoresContestacao = resultado?.OrderBy(s => s.Setor).ToList();

            GridContestacaoViewModel viewModel;

            try {
                viewModel = FormataGridEFiltro(setoresContestacao, usuario.CodigoEmpresa);
            }
            catch (Exception ex) {
                Logger.Error(ex);
                viewModel = new GridContestacaoViewModel();
            }

            return viewModel;
        }

        /// <summary>
        /// Builds the grid from the rows and adds an approval checkbox column (width 5) and a
        /// Detalhes link column (width 10). It then removes optional columns according to the
        /// company configuration and an app setting. Finally it creates the filter from the trimmed
        /// grid, with vehicle and status options taken from the rows.
        /// </summary>
        private GridContestacaoViewModel FormataGridEFiltro(List<GridSetoresContestacao> setores, int codigoEmpresa)
        {
            List<string> veiculos = new List<string>();
            GridDalnolia<GridSetoresContestacao> grid = new GridDalnolia<GridSetoresContestacao>(setores,
              new[]
              {
                    new ColumnsNameGridDalnolia( "Aprovacao", "", "", 5, FormatterDalnolia.Criar(TipoFormatterDalnolia.Checkbox)),
                    new ColumnsNameGridDalnolia("Acao", "Detalhes", "Acao", 10, FormatterDalnolia.Criar(TipoFormatterDalnolia.Link, "Detalhes", "btn-acao"))
              });
            // Fields listed here can be filtered but are not shown as grid columns; the optional
            // columns below are appended when hidden.
            List<string> columnsNameNotShowGrid = new List<string>{ nameof(GridSetoresContestacao.DataDisplay), nameof(GridSetoresContestacao.VeiculoContestacao) , nameof(GridSetoresContestacao.Contestacao) } ;
            EmpresaConfiguracao configuracoesEmpresa = _servico.CarregarConfiguracaoEmpresa(codigoEmpresa);
            // True only when the company lets the user choose the contestation type; a missing
            // configuration counts as false.
            bool contestacaoPontos = configuracoesEmpresa != null && configuracoesEmpresa.TipoContestacaoSetor == TipoContestacaoSetor.PossibilitarSelecionarTipoContestacao;
            bool enviaParaQueimaPacman;
            // TryParse leaves the flag false when the setting is missing or not a valid boolean.
            bool.TryParse(ConfigurationManager.AppSettings["ContemServicoQueimaPacmanC#"], out enviaParaQueimaPacman);
            // Conforme is shown only when the setting parses to true and the company does not use
            // selectable contestation types. For example, setting "true" with selectable types
            // still hides it.
            if (!enviaParaQueimaPacman || contestacaoPontos)
            {
                columnsNameNotShowGrid.Add(nameof(GridSetoresContestacao.Conforme));
                // The column has to be removed from grid.columns as well as added to the hidden
                // list, or the grid would still render it.
                grid.columns = grid.columns.Where(x => x.field != nameof(GridSetoresContestacao.Conforme));
            }

            // PorcentagemRound is shown only when a configuration exists and ExibirPercentual is
            // set.
            if (configuracoesEmpresa == null || !configuracoesEmpresa.ExibirPercentual)
            {
                columnsNameNotShowGrid.Add(nameof(GridSetoresContestacao.PorcentagemRound));
                grid.columns = grid.columns.Where(x => x.field != nameof(GridSetoresContestacao.PorcentagemRound));
            }
           

            // Created after the column trimming so the filter sees the final set of grid columns.
            FiltroDalnolia<GridSetoresContestacao> filtroDalnolia = new FiltroDalnolia<GridSetoresContestacao>(grid, includeColumns: null, columnsNameNotShowGrid);
            
            // VeiculoContestacao holds comma-separated identifiers, which are split into single
            // vehicles. For example, "A,B" and "B" yield A and B after Distinct at 135. Text is
            // not trimmed, so "A, B" gives " B" as a separate entry.
            foreach (var x in setores.Select(x => x.VeiculoContestacao)) {
                veiculos.AddRange(x.Split(','));
            }
            // Each status is keyed by the string of its GetHashCode result. Distinct keeps one
            // entry per key, and the Contestacao formatter at 138 uses this key in its {value}
            // template.
            var contestacoes = setores.Select(x => x.Contestacao.GetHashCode().ToString()).Distinct().ToList();

            filtroDalnolia.AddItemFiltroCheckboxComPesquisa(nameof(GridSetoresContestacao.VeiculoContestacao), "Veículo", veiculos.Distinct().ToList());
            filtroDalnolia.AddItemFiltroCheckbosSemPesquisa(nameof(GridSetoresContestacao.Contestacao), "Status da Contestação", contestacoes);

            filtroDalnolia.AddFormatterItem("Contestacao", FormatterDalnolia.Criar(TipoFormatterDalnolia.Text, "{text-value}", "contestacao-filtro-{value}"));

            return new GridContestacaoViewModel
            {
                Data = grid,
                Filtro = filtroDalnolia
            };
        }

        /// <summary>
        /// A codigoSetor of 0 redirects to the error page. When the sector is not found, the title
        /// becomes just "Setor - ". DataColeta is written in the universal "u" pattern so the page
        /// can pass the date back unchanged.
        /// </summary>
        public ActionResult Detalhes(int codigoSetor, DateTime dt)
        {
            if (!ValidateForm(null, new[] { codigoSetor })) return GetPageNotFound();

            Setor setor = _servico.CarregarSetorPorCodigo(codigoSetor);
            string nomeSetor = setor?.Descricao;

            ViewBag.Setor = setor?.Descricao;
            ViewBag.CodigoSetor = codigoSetor;
            ViewBag.DataColeta = $"{dt.ToUniversalTime():u}";
            ViewBag.Title = "Setor - " + nomeSetor;
            return View();
        }

        [HttpGet]
        [CompressFilter]
        public string CarregarContestacao(int codigoSetor, DateTime dt)
        {
            // Rejects a zero sector code with a failed RespostaComando instead of a redirect,
            // because the caller expects JSON.
            if (!ValidateForm(null, new[] { codigoSetor })) return GetInvalidFormResponse().ToJson();

            UsuarioMembership usuario = Membership.GetUser() as UsuarioMembership;
            List<ContestacaoOV> contestacoes = _servico.CarregarContestacao(codigoSetor, dt);
            EmpresaConfiguracao configuracoesEmpresa = _servico.CarregarConfiguracaoEmpresa(usuario.CodigoEmpresa);
            bool contestacaoPontos = configuracoesEmpresa != null && configuracoesEmpresa.TipoContestacaoSetor == TipoContestacaoSetor.PossibilitarSelecionarTipoContestacao;
            // GetContestacao never returns null, so the assignments below always have an object to
            // write to.
            ContestacaoOV contestacao = GetContestacao(contestacoes, contestacaoPontos);

            contestacao.UsuarioLogado = usuario.NomeDoUsuario;
            contestacao.EmpresaLogada = usuario.DescricaoEmpresa;
            // Uses the description of the status enum so the client can display it without mapping
            // the values itself.
            contestacao.DescricaoStatus = contestacao.Contestacao.StatusContestacao.Descricao();

            return contestacao.ToJson();
        }

        /// <summary>
        /// The default is an approved contestation. Its Pacmans flag is Nao when the company uses
        /// selectable contestation types and Sim otherwise, the same rule used in
        /// CarregarPermissoesUsuario. This default is returned when there are no records, or when
        /// several records exist and none has the expected flag.
        /// </summary>
        private ContestacaoOV GetContestacao(List<ContestacaoOV> contestacoes, bool contestacaoPontos)
        {
            ContestacaoOV contestacao = new ContestacaoOV
            {
                Contestacao = new Contestacao 
                { 
                    StatusContestacao = StatusContestacao.Aprovado,
                    Pacmans = contestacaoPontos ? TiposLogicos.Nao : TiposLogicos.Sim  
                }
            };

            if (contestacoes == null || contestacoes.Count == 0) return contestacao;

            return GetContestacaoSetor(contestacoes, contestacaoPontos) ?? contestacao;
        }

        [CompressFilter]
        public string CarregarRotaCompleta(int codigoSetor, DateTime dt)
        {
            // This action does no input check, so a zero sector code goes straight to the service.
            IEnumerable<RotaCompletaSetor> rotas = _servico.CarregarRotaCompleta(codigoSetor, dt);

            rotas.ForEach(x =>
            {
                // Every complete route gets the colour at index 1. Each route's history is sorted
                // by Codigo before formatting, because FormataHistorico computes values from
                // neighbouring points.
                x.CorSetorRealizado.Cor = Cores.GetCorIndex(1);
                x.RastreamentoHistorico = FormataHistorico(x.RastreamentoHistorico.OrderBy(a => a.Codigo).ToList());
            });
            // Routes are ordered by Controle and then by vehicle identifier so the client receives
            // a stable order.
            rotas = rotas.OrderBy(y => y.Controle).ThenBy(x => x.Veiculo.Identificador);

            return rotas.ToJson();
        }

        private ContestacaoOV GetContestacaoSetor(List<ContestacaoOV> contestacoes, bool contestacaoPontos)
        {
            // A single record is returned whatever its Pacmans flag. Only when there are several
            // records is one chosen by flag.
            if (contestacoes.Count == 1) return contestacoes.FirstOrDefault();

            return GetContestacaoPacmanPontos(contestacoes, contestacaoPontos);
        }

        private ContestacaoOV GetContestacaoPacmanPontos(List<ContestacaoOV> contestacoes, bool contestacaoPontos)
        {
            // For example, with one record flagged Sim and one flagged Nao, selectable types
            // (true) pick the Nao record and false picks the Sim record. If there are duplicates,
            // the first match in list order wins.
            return contestacaoPontos ? contestacoes.FirstOrDefault(x => x.Contestacao.Pacmans == TiposLogicos.Nao) : 
                                       contestacoes.FirstOrDefault(x => x.Contestacao.Pacmans == TiposLogicos.Sim)   ;
        }

        [HttpPost]
        public string SalvarContestacao()
        {
            // Each Parse throws when its form field is missing or malformed, so the client must
            // send every field. statusContestacao is sent as the enum's integer value.
            int codigoSetor = int.Parse(Request.Form["codigoSetor"]);
            string observacao = Request.Form["observacao"];
            bool pacman = bool.Parse(Request.Form["pacman"]);
            DateTime dataColeta = DateTime.Parse(Request.Form["dataColeta"]);
            StatusContestacao statusContestacao = (StatusContestacao)int.Parse(Request.Form["statusContestacao"]);
            List<Pacman> pacmans = JsonConvert.DeserializeObject<List<Pacman>>(Request.Form["trechos"]);
            // File validation runs before anything is saved; a non-null response is an error that
            // is returned immediately.
            RespostaComando respostaaValidacaoArquivo = FilesContestacaoService.ValidarArquivosContestacao(HttpContext.Request.Files);
            if (respostaaValidacaoArquivo != null) return respostaaValidacaoArquivo.ToJson();

            UsuarioMembership usuario = Membership.GetUser() as UsuarioMembership;
            RespostaComando contestacaoComandoResposta = _servicoComando.SalvarContestacao(pacmans, codigoSetor, dataColeta, observacao, usuario.CodigoUsuario, usuario.CodigoEmpresa, pacman, statusContestacao);
            // Round-trips the untyped Objeto through JSON to obtain a typed
            // ContestacaoComandoResposta. SalvarArquivosBanco needs the contestation code and the
            // history code from it.
            ContestacaoComandoResposta contestacaoResposta = JsonConvert.DeserializeObject<ContestacaoComandoResposta>(contestacaoComandoResposta.Objeto.ToJson());

            // Files are stored only after the command returns, because their storage path and
            // database record depend on the codes it produced.
            SalvarArquivosBanco(contestacaoResposta);

            return contestacaoComandoResposta.ToJson();
        }

        [HttpPost]
        public string EditarContestacao()
        {
            int codigoContestacao = int.Parse(Request.Form["codigoContestacao"]);
            string observacao = Request.Form["observacao"];
            List<TrechoContestacao> trechos = JsonConvert.DeserializeObject<List<TrechoContestacao>>(Request.Form["trechos"]);

            RespostaComando respostaaValidacaoArquivo = FilesContestacaoService.ValidarArquivosContestacao(HttpContext.Request.Files);
            // The same upload timestamp is passed to both the file writer and the command, so the
            // stored files and the recorded upload date agree.
            DateTime dataUpload = DateTime.Now;
            if (respostaaValidacaoArquivo != null) return respostaaValidacaoArquivo.ToJson();

            // Unlike saving, editing writes the files to the file system before the command runs
            // and passes their names to it.
            List<string> nomeArquivo = FilesContestacaoService.GravarArquivosNoFileSystemContestacao(codigoContestacao, dataUpload, HttpContext.Request.Files);
            UsuarioMembership usuario = Membership.GetUser() as UsuarioMembership;
            RespostaComando resposta = _servicoComando.EditarContestacao(trechos, codigoContestacao, observacao, usuario.CodigoUsuario, usuario.CodigoEmpresa, true, nomeArquivo, dataUpload);

            return resposta.ToJson();
        }

        [HttpPost]
        public string FinalizarContestacao()
        {
            int codigoContestacao = int.Parse(Request.Form["codigoContestacao"]);
            string observacao = Request.Form["observacao"];
            StatusContestacao statusContestacao = (StatusContestacao)int.Parse(Request.Form["statusContestacao"]);

            UsuarioMembership usuario = Membership.GetUser() as UsuarioMembership;
            // Any files sent with the request are stored afterwards through SalvarArquivosBanco,
            // using the codes in the returned response.
            RespostaComando respostaComando = _servicoComando.FinalizarContestacao(codigoContestacao, usuario.CodigoEmpresa, statusContestacao, usuario.CodigoUsuario, observacao);
            ContestacaoComandoResposta contestacaoResposta = JsonConvert.DeserializeObject<ContestacaoComandoResposta>(respostaComando.Objeto.ToJson());

            SalvarArquivosBanco(contestacaoResposta);

            return respostaComando.ToJson();
        }

        [HttpPost]
        public string AprovarContestacoes(DateTime dataColeta, List<int> setores)
        {
            UsuarioMembership usuario = Membership.GetUser() as UsuarioMembership;
            RespostaComando respostaComando = _servicoComando.AprovarContestacaoSetores(dataColeta, setores, usuario.CodigoEmpresa, usuario.CodigoUsuario);

            // A null command result is passed on to the client as a null body instead of being
            // serialized.
            if (respostaComando == null) {
                return null;
            }

            return respostaComando.ToJson();
        }

        /// <summary>
        /// Builds the map layers for a sector and date. These are the recorded collections for each
        /// vehicle (black), the planned routes (red) and the complete routes (black). They are
        /// returned together as one HistoricoCamadas object.
        /// </summary>
        [HttpGet]
        public string FerramentaCamadasHistorico(int codigoSetor, DateTime dt)
        {
            if (!ValidateForm(null, new[] { codigoSetor })) return GetInvalidFormResponse().ToJson();

            DetalheSetor detalhe = _servico.CarregarPlanejamentoVeiculos(codigoSetor, dt);
            // Falls back to loading the sector by code when there is no planning detail or it has
            // no sector.
            Setor setor = detalhe?.Setor ?? _servico.CarregarSetorPorCodigo(codigoSetor);
            // Groups the recorded trips by vehicle code, which throws if any CodigoVeiculo is
            // null. The groups hold references to the same objects, so the lists filled in at 305
            // are visible when the items are built at 310.
            List<IGrouping<int, SetorRealizadoMotorista>> grupoVeiculoETrecho = detalhe?.SetoresRealizado?.GroupBy(a => a.CodigoVeiculo.Value).ToList();

            detalhe?.SetoresRealizado.ForEach(x =>
            {
                if (x.SetoresColeta != null)
                {
                    x.ListaSetoresColeta = new List<ColetaSetores>();
                    x.SetoresColeta.ForEach(sc => { x.ListaSetoresColeta.Add(CriarColetaSetores(sc)); });
                }
            });

            // One item per vehicle. Its identifier is taken from the first trip in the group, and
            // all its collection stops are merged into a single list.
            List<HistoricoCamadasItem> itens = grupoVeiculoETrecho?.Select((veiculo, i) => new HistoricoCamadasItem(
                veiculo.Key,
                veiculo.FirstOrDefault().Veiculo.Identificador,
                Cores.GetCorNome("Black"),
                veiculo.SelectMany(v => v.ListaSetoresColeta).ToList()
            )).ToList();

            IEnumerable<SetorRota> setoresRotas = _servico.CarregarRotasPlanejadas(codigoSetor, dt);
            setoresRotas.ForEach(x =>
            {
                x.CorSetorRota.Cor = Cores.GetCorNome("Red");
                // Removes each segment's reference back to its route before the routes are
                // serialized.
                x.SetorRotaTrecho.AsParallel().ForAll(r => { r.SetorRota = null; });
                // Route distance is the sum of its segments, for example 1.2 + 0.8 = 2.0.
                x.Distancia = x.SetorRotaTrecho.Sum(y => y.Distancia);
            });

            // Complete routes are formatted and ordered the same way as in CarregarRotaCompleta,
            // but coloured black.
            if (detalhe != null && detalhe.RotasCompletas != null && detalhe.RotasCompletas.Any())
            { 
                detalhe.RotasCompletas.ForEach(x =>
                {
                    x.CorSetorRealizado.Cor = Cores.GetCorNome("Black");
                    x.RastreamentoHistorico = FormataHistorico(x.RastreamentoHistorico.OrderBy(a => a.Codigo).ToList());
                });
                detalhe.RotasCompletas = detalhe.RotasCompletas.OrderBy(y => y.Controle).ThenBy(x => x.Veiculo.Identificador);
            }

            HistoricoCamadas camadas = new HistoricoCamadas
            {
                Setor = setor,
                Pacmans = detalhe?.Pacmans?.ToList(),
                Veiculos = itens,
                Planejado = setoresRotas,
                Completas = detalhe?.RotasCompletas
            };

            return camadas.ToJson();
        }

        /// <summary>
        /// Maps the collection to its view type and formats its history sorted by Codigo. Points
        /// whose Parado value is "T" are collected as stop points.
        /// </summary>
        private ColetaSetores CriarColetaSetores(SetoresColeta setorColeta)
        {
            ColetaSetores coleta = setorColeta.MapearPara<ColetaSetores>();
            coleta.ListaHistorico = FormataHistorico(setorColeta.RastreamentoHistorico.MapearListaPara<Historico>().OrderBy(a => a.Codigo).ToList());
            coleta.PontosParada = coleta.ListaHistorico.Where(a => a.Parado.Equals("T")).ToList();
            
            return coleta;
        }

        /// <summary>
        /// Enriches each point in place using its neighbours, which is why the list must already be
        /// sorted. From the second point on, Distancia is the law-of-cosines distance from the
        /// previous point and Duracao is the time since that point. Stopped points keep that
        /// Duracao and gain TempoParado, the time until the next point. Other points have Duracao
        /// overwritten with the time until the next point. The last point gets zero for the forward
        /// value. Every point must have a DataHora.
        /// </summary>
        private List<Historico> FormataHistorico(List<Historico> historico)
        {
            if (historico != null)
            {
                for (int i = 0; i < historico.Count; i++)
                {
                    if (i > 0)
                    {
                        int anteriorVertice = i - 1;
                        if (!(anteriorVertice < historico.Count)) anteriorVertice = i;
                        double distancia = DistanciaGPS.LeiCosenos(new Posicao(historico[anteriorVertice].Posicao.Latitude, historico[anteriorVertice].Posicao.Longitude), new Posicao(historico[i].Posicao.Latitude, historico[i].Posicao.Longitude));
                        historico[i].Distancia = distancia;
                        var duracao = historico[i].DataHora.Value - historico[anteriorVertice].DataHora.Value;
                        historico[i].Duracao = duracao;

                    }
                    historico[i].DataHora = historico[i].DataHora.Value;
                    historico[i].DataHoraCompleta = historico[i].DataHora.Value;
                    // Tratativas para exibir a info do ponto parado.
                    if (historico[i].Parado.Equals("T"))
                    {
                        int proximoVertice = i + 1;
                        if (i + 1 < historico.Count && proximoVertice > -1)
                        {
                            historico[i].TempoParado = ProcessaInfoPontoParado(historico[i], historico[proximoVertice]);
                            historico[i].DataHoraFim = historico[proximoVertice].DataHora.Value;
                        }
                        else
                        {
                            historico[i].TempoParado = ProcessaInfoPontoParado(historico[i], historico[i]);
                            historico[i].DataHoraFim  = historico[i].DataHora.Value;
                        }
                        historico[i].DataHoraInicio = historico[i].DataHora.Value;
                        historico[i].InfoWindow = new InfoWindowHistorico(historico[i]);
                    }
                    else
                    {
                        // For the same example, the 10:00 point gets Duracao 5 min and the 10:20
                        // point, being last, gets zero.
                        int proximoVertice = i + 1;
                        TimeSpan duracao;
                        if (i + 1 < historico.Count && proximoVertice > -1)
                            duracao = historico[proximoVertice].DataHora.Value.Subtract(historico[i].DataHora.Value);
                        else
                            duracao = historico[i].DataHora.Value.Subtract(historico[i].DataHora.Value);
                        historico[i].Duracao = duracao;
                        historico[i].InfoWindow = new InfoWindowHistorico(historico[i]);
                    }
                }
            }

            return historico;
        }

        private static TimeSpan ProcessaInfoPontoParado(RastreamentoHistorico ponto, RastreamentoHistorico proximoPonto)
        {
            // Passing the same point for both arguments yields TimeSpan.Zero, which is how the
            // last stopped point is handled.
            return proximoPonto.DataHora.Value.Subtract(ponto.DataHora.Value);
        }
        /// <summary>
        /// Returns the user's profiles together with the contestation flag: Nao for selectable
        /// types and Sim otherwise. Without a UsuarioMembership user it returns an empty string.
        /// </summary>
        public string CarregarPermissoesUsuario()
        {
            UsuarioMembership user = Membership.GetUser() as UsuarioMembership;

            if (user != null)
            {
                var userPermission = new PermissoesUsuario( user.PermissoesUsuario != null ? user.PermissoesUsuario.ToList() : new List<Perfil>());
                EmpresaConfiguracao configuracoesEmpresa = _servico.CarregarConfiguracaoEmpresa(user.CodigoEmpresa);
                TiposLogicos contestacaoPontos = configuracoesEmpresa != null && configuracoesEmpresa.TipoContestacaoSetor == TipoContestacaoSetor.PossibilitarSelecionarTipoContestacao ? TiposLogicos.Nao : TiposLogicos.Sim;
                return new { Usuario = userPermission, ContestacaoPontos = contestacaoPontos }.ToJson();
            }

            return string.Empty;
        }

        [HttpGet]
        public ActionResult DownloadAnexo(string arquivo, DateTime data, int codigoContestacao)
        {
            // Requires a non-empty file name and a non-zero contestation code. It then requires a
            // bare file name so the download cannot refer to another directory.
            if (!ValidateForm(new[] { arquivo }, new[] { codigoContestacao })) return GetFileNotFoundMessage();
            if (!NomeArquivoValido(arquivo))
            {
                Logger.Info("Validações de formulário falhou");
                return GetFileNotFoundMessage();
            }

            try
            {
                // A missing file and a thrown error both end in the same redirect; only the log
                // entry differs.
                FileModel file = FilesContestacaoService.DownloadContestacao(arquivo, data, codigoContestacao);
                if (file == null)
                {
                    ViewBag.ContemArquivo = false;
                    ViewBag.Mensagem = "Arquivo não encontrado";
                    Logger.Info("Não encontrou arquivo para download");
                    return GetFileNotFoundMessage();
                }

                // Sends the bytes with the model's Extension passed as the content-type argument
                // of File.
                return File(file.ArrayByte, file.Extension);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return GetFileNotFoundMessage();
            }
        }

        private void SalvarArquivosBanco(ContestacaoComandoResposta contestacaoComandoResposta)
        {
            // Does nothing when no files were uploaded. Otherwise it writes the files under the
            // contestation code and records their names against the history entry code.
            if (Request.Files.Count > 0)
            {
                List<string> nomesArquivos = FilesContestacaoService.GravarArquivosNoFileSystemContestacao(contestacaoComandoResposta.Contestacao.Codigo, DateTime.Now, Request.Files);
                _servicoComando.SalvarArquivoContestacao(contestacaoComandoResposta.CodigoContestacaoHistorico, nomesArquivos, DateTime.Now);
            }
        }

        /// <summary>
        /// Redirects to the shared error page with a fixed message and a page-specific title.
        /// </summary>
        private ActionResult GetPageNotFound()
            => RedirectToAction("Index", "Error", new { message = "As informações fornecidas parecem não ser válidas", title = "Página Não Encontrada" });

        private ActionResult GetFileNotFoundMessage()
            => RedirectToAction("Index", "Error", new { message = "As informações fornecidas parecem não ser válidas", title = "Arquivo Não Encontrado" });

        /// <summary>
        /// JSON failure payload for string-returning actions, which cannot redirect usefully.
        /// </summary>
        private RespostaComando GetInvalidFormResponse()
            => new RespostaComando { Sucesso = false, MensagemErro = "Os campos devem ser preenchidos corretamente." };

        /// <summary>
        /// Rejects empty names, names with characters invalid in file names, "." and "..", and any
        /// value whose file-name part differs from the whole. For example, "relatorio.pdf" passes
        /// and "..\x" fails.
        /// </summary>
        private static bool NomeArquivoValido(string arquivo)
        {
            if (string.IsNullOrEmpty(arquivo)) return false;
            if (arquivo.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) >= 0) return false;
            if (arquivo == "." || arquivo == "..") return false;
            return arquivo == System.IO.Path.GetFileName(arquivo);
        }

        /// <summary>
        /// A null array skips its check. Any null or empty string, or any zero integer, fails the
        /// validation, while negative integers pass. For example, {0} fails and {-5} passes.
        /// </summary>
        private bool ValidateForm(string[] stringValues, int[] intValues)
        {
            bool areValid =
                (stringValues == null || !stringValues.Any(x => string.IsNullOrEmpty(x))) &&
                !(intValues != null ? intValues.Any(x => x == 0) : false);

            if (!areValid)
                Logger.Info("Validações de formulário falhou");

            return areValid;
        }
    }
}
