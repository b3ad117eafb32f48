/*
 * Handles the screens and JSON endpoints for creating, editing, cloning, saving, deleting,
 * activating and listing bus lines of the logged-in user's company. A save goes from Post to
 * SalvarLinha and then to GetObjetoValorLinha. That method validates each changed enlace in
 * parallel and fills company tolerance defaults. It then merges terminals and bus stops into line
 * entities before the command service stores the result. Coordinates arrive as integers and are
 * divided by 1,000,000 before going to DistanciaGPS.LeiCosenos. Each enlace gets scratch Posicao
 * objects that the distance helpers overwrite in turn. AutoMapper maps are registered on the
 * static Mapper, and a static lock serializes that work inside the parallel loop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using System.Web.Security;
using AutoMapper;
using Aplicacao.Geral;
using Contexto.EditorLinhas.Entidades;
using Dominio.EditorLinhas.Contratos.Aplicacao;
using Dominio.EditorLinhas.ObjetoValor;
using InfraEstrutura;
using InfraEstrutura.Acesso;
using InfraEstrutura.Util;
using Area.EditorLinhas.ViewModel.Configuracao;
using Area.EditorLinhas.ViewModel.Inicial;
using RecursosEditorLinhas = Dominio.EditorLinhas.App_GlobalResources.EditorLinhas;
using EnlaceDesvio = Dominio.EditorLinhas.ObjetoValor.EnlaceDesvioOV;
using EnlaceDesvioPonto = Contexto.EditorLinhas.Entidades.EnlaceDesvioPonto;
using LinhaViewModel = Area.EditorLinhas.ViewModel.Inicial.LinhaViewModel;
using Posicao = InfraEstrutura.Util.Posicao;

namespace Area.EditorLinhas.Controllers
{
    /// <summary>
    /// Every action needs an authenticated user, and most actions cast Membership.GetUser() to
    /// UsuarioMembership to read the company and user codes.
    /// </summary>
    [Authorize]
    [HandleError]
    public class EditorLinhasController : Controller
    {
        /// <summary>
        /// Has the same interface type as _comando, but only Clonar uses it; saving, updating,
        /// deleting and activating go through _comando.
        /// </summary>
        private readonly IEditorLinhasComandoServico _servicoEditorLinhas;
        /// <summary>
        /// Read side, used for the ownership check in ExcluirLinha and Ativar, the line list in
        /// Get, and the vehicle history.
        /// </summary>
        private readonly IEditorLinhasConsultaServico _consulta;
        private readonly IEditorLinhasComandoServico _comando;
        /// <summary>
        /// Source of the terminal list that FiltrarTerminaisCache searches; its contents are not
        /// loaded here.
        /// </summary>
        private readonly IEditorLinhasCache _cacheLinhas;
        /// <summary>
        /// Static, so a single lock object is shared by all controller instances and all parallel
        /// ValidaValoresEnlace calls that create and apply the bus stop map.
        /// </summary>
        private static readonly object _bloqueioMapeamento = new object();

        public EditorLinhasController(IEditorLinhasComandoServico servicoEditorLinhas, IEditorLinhasComandoServico comando, IEditorLinhasConsultaServico consulta
            , IEditorLinhasCache cacheLinhas)
        {
            _servicoEditorLinhas = servicoEditorLinhas;
            _comando = comando;
            _consulta = consulta;
            _cacheLinhas = cacheLinhas;

            // Registers maps on the static Mapper each time a controller is built; Get depends on
            // the LinhaOV to LinhaViewModel map when it calls Mapper.Map.
            Mapper.CreateMap<LinhaEntidadeViewModel, TerminalCoordenadaOV>();
            Mapper.CreateMap<LinhaOV, LinhaViewModel>();
            Mapper.CreateMap<LinhaEnlace, LinhaEnlaceOV>();
            Mapper.CreateMap<LinhaEntidadeViewModel, LinhaEntidadeOV>();

        }
        /// <summary>
        /// Renders the start view with no data; the view loads the line list through Get.
        /// </summary>
        public ActionResult Index()
        {
            return View();
        }

        /// <summary>
        /// Tela de edição da linha
        /// </summary>
        /// <param name="linha">recebe o id da linha para editar</param>
        /// <returns></returns>
        public ActionResult Editar(int? linha, int? acao)
        {
            // Assumes the logged-in user is a UsuarioMembership with an Empresa, because the
            // company's key is read without a null check.
            var usuario = Membership.GetUser() as UsuarioMembership;
            // The edit screen's maps script also requests the places library, which the create
            // screen's URL does not.
            ViewBag.UrlMaps = "https://maps.googleapis.com/maps/api/js?libraries=places&key=" + usuario.Empresa.ChaveGoogle;
            return View();
        }

        /// <summary>
        /// Tela de criação da linha
        /// </summary>
        /// <returns></returns>
        public ActionResult Criar()
        {
            // Same precondition as Editar: a UsuarioMembership with an Empresa must be logged in.
            var usuario = Membership.GetUser() as UsuarioMembership;
            ViewBag.UrlMaps = "https://maps.googleapis.com/maps/api/js?key=" + usuario.Empresa.ChaveGoogle;
            return View();
        }

        /// <summary>
        /// Clona a linha e redireciona para a tela de edição da linha criada
        /// </summary>
        /// <param name="codigoLinha">recebe o id da linha a ser clonada</param>
        /// <returns></returns>
        public ActionResult Clonar(int codigoLinha, bool emOrigem)
        {
            // With no UsuarioMembership user, nothing is cloned and the Clonar view is rendered
            // instead of a redirect.
            var usuario = Membership.GetUser() as UsuarioMembership;
            if (usuario != null)
            {
                // emOrigem is passed unchanged to the service; the code it returns is the new
                // line's code, and the redirect opens it in the edit screen with acao = 1.
                int codigoLinhaCriada = _servicoEditorLinhas.ClonarLinha(usuario.CodigoEmpresa, codigoLinha, emOrigem);
                return RedirectToAction("Editar/", new { linha = codigoLinhaCriada, acao = 1 });
            }
            return View();
        }

        /// <summary>
        /// Returns a JSON string rather than an ActionResult, so the client always receives an
        /// object with a sucesso flag and a message.
        /// </summary>
        [HttpPost]
        public string Post([System.Web.Http.FromBody]LinhaEditarViewModel value)
        {
            string result;
            try
            {
                // Registered on every call. Stored "T" flags become true and anything else false,
                // the validity dates become "dd/MM/yyyy HH:mm:ss" text or an empty string, and
                // TipoComboio text becomes an int.
                Mapper.CreateMap<Linha, LinhaEditarViewModel>()
                            .ForMember(dest => dest.CriarItinerarioAutomatico, orig => orig.MapFrom(src => src.CriarItinerarioAutomatico.Equals("T")))
                            .ForMember(dest => dest.CriarPontoOnibusAutomatico, orig => orig.MapFrom(src => src.CriarPontoOnibusAutomatico.Equals("T")))
                            .ForMember(dest => dest.HomologarPontoOnibusAutomatico, orig => orig.MapFrom(src => src.HomologarPontoOnibusAutomatico.Equals("T")))
                            .ForMember(dest => dest.AtivoANTT, orig => orig.MapFrom(src => src.AtivoANTT.Equals("T")))
                            .ForMember(dest => dest.VigenciaDe, orig => orig.MapFrom(src => !src.VigenciaDe.HasValue ? string.Empty : src.VigenciaDe.Value.ToString("dd/MM/yyyy HH:mm:ss")))
                            .ForMember(dest => dest.VigenciaAte, orig => orig.MapFrom(src => !src.VigenciaAte.HasValue ? string.Empty : src.VigenciaAte.Value.ToString("dd/MM/yyyy HH:mm:ss")))
                            .ForMember(dest => dest.TipoComboio, orig => orig.MapFrom(src => Convert.ToInt32(src.TipoComboio)));
                // Returns a failure response, without calling the service, when the posted body
                // could not be bound and value is null.
                var respostaComando = SalvarLinha(value);

                if (respostaComando != null && respostaComando.Sucesso)
                {
                    // The service result is serialized to JSON and read back as a Linha, so the
                    // company and code of a newly inserted line are available for the steps below.
                    string json = respostaComando.Objeto.ToJson();
                    var linha = json.FromJson<Linha>();
                    // A screenshot is stored only when the client sent one. It is keyed by the
                    // saved line's company and code, so it also works for a line that had code 0
                    // in the request.
                    if (!string.IsNullOrWhiteSpace(value.ScreenShot))
                    {
                        using (var sourceController = new SourceController(null, _comando, null))
                        {
                            sourceController.GerarScreenshotStaticMap(value.ScreenShot, linha.Codigoempresa, linha.Codigo);
                        }
                    }
                    var linhaVm = linha.MapearPara<LinhaEditarViewModel>();
                    // Code 0 in the request marks an insert: Codigo 0 gives the save-success
                    // message, and Codigo 15 gives the update-success message.
                    linhaVm.Mensagem = value.Codigo.Equals(0) ? RecursosEditorLinhas.RespostaSalvarLinhaSucesso : RecursosEditorLinhas.RespostaAtualizarLinhaSucesso;

                    // Only the id and the message go back to the client, not the whole mapped
                    // line.
                    result = new { linha = new { id = linhaVm.Codigo, mensagem = linhaVm.Mensagem }, sucesso = true }.ToJson();
                }
                else
                {
                    // Uses the service's own error message when there is one, and otherwise the
                    // generic save-error resource.
                    result = new { mensagem = respostaComando != null && respostaComando.MensagemErro != null ? respostaComando.MensagemErro : RecursosEditorLinhas.RespostaSalvarLinhaErro, sucesso = false }.ToJson();
                }

            }
            catch (Exception ex)
            {
                // Any exception in mapping, saving or the screenshot is logged and turned into the
                // generic failure JSON, so the endpoint does not surface an error page.
                Logger.Error(ex);

                result = new { mensagem = RecursosEditorLinhas.RespostaSalvarLinhaErro, sucesso = false }.ToJson();
            }

            return result;
        }

        /// <summary>
        /// Chooses insert or update by the request's Codigo: 0 calls SalvarLinha, and any other
        /// value calls AtualizarLinha with the current user's code. The company code always comes
        /// from the session user, never from the request.
        /// </summary>
        private RespostaComando SalvarLinha(LinhaEditarViewModel objLinhaEditarViewModel)
        {
            RespostaComando resposta = null;
            if (objLinhaEditarViewModel != null)
            {
                var usuario = Membership.GetUser() as UsuarioMembership;

                var linha = GetObjetoValorLinha(objLinhaEditarViewModel);
                linha.Codigoempresa = usuario.CodigoEmpresa;

                resposta = objLinhaEditarViewModel.Codigo.Equals(0) ?
                            _comando.SalvarLinha(linha) :
                            _comando.AtualizarLinha(linha, usuario.CodigoUsuario);
            }
            else
            {
                resposta = new RespostaComando()
                {
                    MensagemErro = RecursosEditorLinhas.RespostaSalvarLinhaErro,
                    Sucesso = false
                };
            }
            return resposta;
        }

        /// <summary>
        /// Builds the LinhaOV sent to the command service. It copies the basic fields and
        /// recalculates the distances of changed enlaces. It fills the missing tolerances, converts
        /// the flags to "T"/"F" text and attaches the terminal and bus stop entities.
        /// </summary>
        private LinhaOV GetObjetoValorLinha(LinhaEditarViewModel objLinhaEditarViewModel)
        {
            var objLinhaOV = new LinhaOV
            {
                Codigo = objLinhaEditarViewModel.Codigo,
                Descricao = objLinhaEditarViewModel.Descricao,
                Identificador = objLinhaEditarViewModel.Identificador,
            };

            // Enlace processing is skipped entirely when the list is null or empty, and Enlaces
            // then stays unset on the LinhaOV.
            if (!(objLinhaEditarViewModel.LinhasEnlaces == null || objLinhaEditarViewModel.LinhasEnlaces.Count() <= 0))
            {
                // The enlaces are processed concurrently. Each call creates its own Posicao
                // scratch objects, and only the shared AutoMapper work is locked.
                objLinhaEditarViewModel.LinhasEnlaces.AsParallel().ForAll(x => ValidaValoresEnlace(x));

                // ToList copies the references, so the tolerance defaults set on the next call
                // still show up in objLinhaOV.Enlaces.
                objLinhaOV.Enlaces = objLinhaEditarViewModel.LinhasEnlaces.ToList();

                // Seta todos os valores de tolerancia dos enlaces caso eles não tenham sido preenchidos
                // Pega o valor dos padroes de tolerancia da empresa caso para cada enlace
                setaValoresToleranciaEnlace(objLinhaEditarViewModel.LinhasEnlaces);
            }

            // The same variable receives both parses. A string that does not parse under the
            // current culture leaves the matching validity date unset rather than defaulting it to
            // now.
            var vigenciaDe = DateTime.Now;
            if (DateTime.TryParse(objLinhaEditarViewModel.VigenciaAte, out vigenciaDe)) objLinhaOV.VigenciaAte = vigenciaDe;
            if (DateTime.TryParse(objLinhaEditarViewModel.VigenciaDe, out vigenciaDe)) objLinhaOV.VigenciaDe = vigenciaDe;
            // Apagado and Atualizado are always saved as "F", and Ativo comes from IsAtiva; the
            // other flags are bools turned into their stored form by ToStringBD.
            objLinhaOV.Apagado = "F";
            objLinhaOV.TipoComboio = objLinhaEditarViewModel.TipoComboio.ToString();
            objLinhaOV.Atualizado = "F";
            objLinhaOV.Ativo = objLinhaEditarViewModel.IsAtiva ? "T" : "F";
            objLinhaOV.DataUltimaAlteracao = DateTime.Now;
            objLinhaOV.CriarItinerarioAutomatico = objLinhaEditarViewModel.CriarItinerarioAutomatico.ToStringBD();
            objLinhaOV.CriarPontoOnibusAutomatico = objLinhaEditarViewModel.CriarPontoOnibusAutomatico.ToStringBD();
            objLinhaOV.HomologarPontoOnibusAutomatico = objLinhaEditarViewModel.HomologarPontoOnibusAutomatico.ToStringBD();
            objLinhaOV.AtivoANTT = objLinhaEditarViewModel.AtivoANTT.ToStringBD();

            // Gathers the bus stops of enlaces whose Apagado is "F". SetLinhasEntidades uses this
            // list to decide whether a stop's deletion flag is kept.
            var pontosOnibus = new List<PontoOnibusOV>();
            if (objLinhaOV.Enlaces != null)
                objLinhaOV.Enlaces.Where(e => e.Apagado == "F" && e.PontosOnibus != null).ToList().ForEach(e => e.PontosOnibus.ToList().ForEach(p => pontosOnibus.Add(p)));

            // Must run after the enlace loop, because pontosOnibus is built from the enlaces' stop
            // lists.
            SetLinhasEntidades(objLinhaEditarViewModel, objLinhaOV, pontosOnibus);

            return objLinhaOV;
        }

        /// <summary>
        /// Builds LinhaEntidades with at most one entry per CodigoGrupoEntidade. Terminals (Tipo 1)
        /// are added first, so a bus stop sharing a terminal's group code is dropped. Within
        /// terminals, the first occurrence of a group code wins.
        /// </summary>
        private void SetLinhasEntidades(LinhaEditarViewModel objLinhaEditarViewModel, LinhaOV objLinhaOV, List<PontoOnibusOV> pontosOnibus)
        {
            var objLinhaEntidadeOV = new List<LinhaEntidadeOV>();
            if (objLinhaEditarViewModel.Terminais != null && objLinhaEditarViewModel.Terminais.Count() > 0)
            {
                // Only Tipo 1 entries count as terminals here; Tipo 2 entries are treated as bus
                // stops in the block below.
                foreach (var terminais in objLinhaEditarViewModel.Terminais.Where(a => a.Tipo == 1).ToList())
                {
                    if (!objLinhaEntidadeOV.Select(c => c.CodigoGrupoEntidade).Contains(terminais.CodigoGrupoEntidade))
                    {
                        // Turns the view model's bool flags into the "T"/"F" text expected by
                        // LinhaEntidadeOV before mapping, and PossuiRegraSentido is always "F".
                        terminais.Apagado = terminais.IsApagado ? "T" : "F";
                        terminais.PossuiPontoControle = terminais.HasPossuiPontoControle ? "T" : "F";
                        terminais.PossuiRegraSentido = "F";
                        var addLinhaEntidade = terminais.MapearPara<LinhaEntidadeOV>();
                        objLinhaEntidadeOV.Add(addLinhaEntidade);
                    }
                }
            }

            if (objLinhaEditarViewModel.PontosOnibus != null && objLinhaEditarViewModel.PontosOnibus.Count > 0)
            {
                // Runs only when the client sent bus stops; it appends Tipo 2 entries from
                // Terminais. Existing records (Codigo > 0) are always added. New ones (Codigo 0)
                // are added only when Apagado is "F", so a stop created and removed in the same
                // edit is never sent.
                objLinhaEditarViewModel.PontosOnibus.AddRange(objLinhaEditarViewModel.Terminais.Where(a => a.Tipo == 2 && (a.Codigo > 0 || (a.Codigo == 0 && a.Apagado == "F"))).ToList());

                // Groups the stops by group code. A group with one entry keeps it. A larger group
                // keeps its first entry with Apagado "F"; for example, entries marked "T" and "F"
                // for group 7 keep the "F" one. If every entry is deleted, pontoNovo is null and
                // the group is skipped.
                var pontosEnlace = objLinhaEditarViewModel.PontosOnibus.Distinct().GroupBy(c => c.CodigoGrupoEntidade).ToList();
                foreach (var pontoEnlace in pontosEnlace)
                {
                    var pontoNovo = new LinhaEntidadeViewModel();

                    if (pontoEnlace.Count() > 1)
                        pontoNovo = pontoEnlace.FirstOrDefault(e => e.Apagado == "F");
                    else
                        pontoNovo = pontoEnlace.FirstOrDefault();
                    if (pontoNovo != null)
                        if (!objLinhaEntidadeOV.Select(c => c.CodigoGrupoEntidade).Contains(pontoNovo.CodigoGrupoEntidade))
                        {
                            // The deletion flag is kept only for stops whose group code belongs to
                            // a non-deleted enlace. A stop marked IsApagado whose group is not in
                            // pontosOnibus is saved with "F".
                            pontoNovo.Apagado = pontosOnibus.Select(e => e.CodigoGrupoEntidade).Contains(pontoNovo.CodigoGrupoEntidade) ? pontoNovo.IsApagado ? "T" : "F" : "F";
                            pontoNovo.PossuiPontoControle = pontoNovo.HasPossuiPontoControle ? "T" : "F";
                            pontoNovo.PossuiRegraSentido = "F";
                            var addLinhaEntidade = pontoNovo.MapearPara<LinhaEntidadeOV>();
                            objLinhaEntidadeOV.Add(addLinhaEntidade);
                        }
                }
            }

            objLinhaOV.LinhasEntidades = objLinhaEntidadeOV.ToArray();
        }

        /// <summary>
        /// Recalculates an enlace only when it is marked as changed and has itinerary points. The
        /// points are sorted by Sequencia, and the total distance is computed first. Each point
        /// then gets its distance to the end and its percentage of the total. The bus stops and
        /// detours are positioned from these new values.
        /// </summary>
        private void ValidaValoresEnlace(LinhaEnlaceOV enlace)
        {
            if (enlace != null && enlace.EnlaceAlterado)
            {
                if (enlace.EnlacesItinerarios != null && enlace.EnlacesItinerarios.Any())
                {
                    // Created per call, so concurrent enlaces do not overwrite each other's
                    // coordinates. Both objects are reused as scratch by every helper called
                    // below.
                    var posicaoPonto1 = new Posicao();
                    var posicaoPonto2 = new Posicao();
                    var itinerarios = enlace.EnlacesItinerarios.OrderBy(r => r.Sequencia).ToList();
                    // Distances are rounded to int, so the total here can differ slightly from the
                    // sum of the per-point values.
                    enlace.DistanciaTotal = CalcularDistanciaTotalItinerario(itinerarios, posicaoPonto1, posicaoPonto2);

                    var listItinerarios = new List<LinhaEnlaceItinerario>();
                    foreach (var itinerario in itinerarios)
                    {
                        var itinerarioNovo = new LinhaEnlaceItinerario()
                        {
                            Latitude = itinerario.Latitude,
                            Longitude = itinerario.Longitude,
                            Sequencia = itinerario.Sequencia,
                            Codigo = itinerario.Codigo,
                            Distancia = CalcularDistanciaPontoItinerario(itinerario, itinerarios, posicaoPonto1, posicaoPonto2)
                        };
                        // DistanciaTotal was just assigned, so Value is always present here. A
                        // total of 0 leaves every DistanciaPercentual null.
                        CalcularDistanciaPercentualPontoItinerario(itinerarioNovo, enlace.DistanciaTotal.Value);

                        listItinerarios.Add(itinerarioNovo);
                    }
                    // The new array replaces the itinerary entirely and carries only coordinates,
                    // sequence, code and the recalculated distances.
                    enlace.LinhasEnlacesItinerarios = listItinerarios.ToArray();
                    if (enlace.PontosOnibus != null && enlace.PontosOnibus.Any())
                    {
                        // The map is created and applied inside the lock because this runs inside
                        // ForAll on the static Mapper. The stop distances must be set before
                        // mapping so they are copied into LinhasEnlacesPontosOnibus.
                        lock (_bloqueioMapeamento)
                        {
                            Mapper.CreateMap<PontoOnibusOV, LinhaEnlacePontoOnibus>()
                            .ForMember(x => x.LinhaEnlace, opt => opt.Ignore());

                            // posicaoPonto1 is passed as scratch, so its value after the itinerary
                            // calculations is overwritten with each stop's coordinates.
                            SetarDistanciaPontosOnibus(enlace, posicaoPonto1);
                            enlace.LinhasEnlacesPontosOnibus = enlace.PontosOnibus.MapearListaPara<LinhaEnlacePontoOnibus>().ToArray();
                        }
                    }

                    // Detours are positioned against the recalculated itinerary list, whose
                    // percentages the detour start and end indexes read.
                    if (enlace.Desvios != null && enlace.Desvios.Count > 0)
                        SetarValoresItinerariosDesvios(enlace.LinhasEnlacesItinerarios.ToList(), enlace.DistanciaTotal.Value, enlace.Desvios, posicaoPonto1, posicaoPonto2);
                }
            }
        }

        /// <summary>
        /// Fills every tolerance, compression, distance and terminal setting that the enlace left
        /// empty with the company's defaults. Values already present are kept as they are, so the
        /// client can override any of them for a single enlace.
        /// </summary>
        private void setaValoresToleranciaEnlace(IEnumerable<LinhaEnlaceOV> listaEnlaces)
        {
            // Assumes a logged-in UsuarioMembership with an Empresa, because both are dereferenced
            // without checks.
            var usuario = Membership.GetUser() as UsuarioMembership;
            var empresa = usuario.Empresa;

            foreach (var enlace in listaEnlaces)
            {
                enlace.ToleranciaChegadaAdiantada = enlace.ToleranciaChegadaAdiantada.HasValue ? Convert.ToDateTime(enlace.ToleranciaChegadaAdiantada) : empresa.BusToleranciaChegAdiantada;
                enlace.ToleranciaChegadaAtrasada = enlace.ToleranciaChegadaAtrasada.HasValue ? Convert.ToDateTime(enlace.ToleranciaChegadaAtrasada) : empresa.BusToleranciaChegAtrasada;
                enlace.ToleranciaSaidaAdiantada = enlace.ToleranciaSaidaAdiantada.HasValue ? Convert.ToDateTime(enlace.ToleranciaSaidaAdiantada) : empresa.BusToleranciaSaidaAdiantada;
                enlace.ToleranciaSaidaAtrasada = enlace.ToleranciaSaidaAtrasada.HasValue ? Convert.ToDateTime(enlace.ToleranciaSaidaAtrasada) : empresa.BusToleranciaSaidaAtrasada;

                if (!enlace.CompressaoEntradaAtiva.HasValue) enlace.CompressaoEntradaAtiva = empresa.BusCompressaoEntlinhaAtiva;
                if (!enlace.CompressaoEntradaInativa.HasValue) enlace.CompressaoEntradaInativa = empresa.BusCompressaoEntlinhaInativa;
                if (!enlace.CompressaoSaida.HasValue) enlace.CompressaoSaida = empresa.BusCompressaoSaida;
                if (!enlace.DistanciaAfastamento.HasValue) enlace.DistanciaAfastamento = empresa.BusDistanciaAfastamento;
                if (!enlace.TerminalSaida.HasValue) enlace.TerminalSaida = empresa.BusTerminalSaida;
            }
        }

        /// <summary>
        /// Returns the distance from the given point to the end of the sorted itinerary, and 0 for
        /// the point with the last Sequencia. The loop walks backwards from the last index, adding
        /// each segment until the segment starting at the point has been added. For example, with
        /// segments of 100, 200 and 300, the points get 600, 500, 300 and 0.
        /// </summary>
        private int CalcularDistanciaPontoItinerario(ItinerarioEnlaceOV objItinerario, List<ItinerarioEnlaceOV> itinerarios,
                                                        Posicao objPosicao1, Posicao objPosicao2)
        {
            double distancia = 0;
            if (objItinerario.Sequencia != itinerarios.Last().Sequencia)
            {
                for (int j = itinerarios.Count - 1; j > 0; j--)
                {
                    if (itinerarios[j].Sequencia == objItinerario.Sequencia)
                    {
                        objPosicao1.Latitude = objItinerario.Latitude / 1000000d;
                        objPosicao1.Longitude = objItinerario.Longitude / 1000000d;

                        objPosicao2.Latitude = itinerarios[j + 1].Latitude / 1000000d;
                        objPosicao2.Longitude = itinerarios[j + 1].Longitude / 1000000d;

                        distancia += DistanciaGPS.LeiCosenos(objPosicao1, objPosicao2);
                        break;
                    }
                    else
                    {
                        // Adds the segment ending at index j, then stops once the segment's start
                        // is the requested point or index 0 has been reached.
                        int codigoItinerarioAtual = j - 1;
                        objPosicao1.Latitude = itinerarios[codigoItinerarioAtual].Latitude / 1000000d;
                        objPosicao1.Longitude = itinerarios[codigoItinerarioAtual].Longitude / 1000000d;

                        objPosicao2.Latitude = itinerarios[j].Latitude / 1000000d;
                        objPosicao2.Longitude = itinerarios[j].Longitude / 1000000d;

                        distancia += DistanciaGPS.LeiCosenos(objPosicao1, objPosicao2);

                        if (itinerarios[codigoItinerarioAtual].Sequencia == objItinerario.Sequencia
                            || codigoItinerarioAtual == 0)
                        {
                            break;
                        }
                    }
                }
            }
            // Convert.ToInt32 rounds the accumulated double to the nearest integer, with halves
            // going to the even value.
            return Convert.ToInt32(distancia);
        }

        /// <summary>
        /// Método para calcular a distância total do itinerario
        /// </summary>
        /// <param name="itinerarios">Objeto contendo os pontos do itinerario</param>
        /// <param name="objPosicao1">Posição do ponto 1 da coordenada</param>
        /// <param name="objPosicao2">Posição do ponto 2 da coordenada</param>
        private int CalcularDistanciaTotalItinerario(List<ItinerarioEnlaceOV> itinerarios, Posicao objPosicao1,
                                                        Posicao objPosicao2)
        {
            // Requires the list sorted by Sequencia with the last Sequencia only at the final
            // index, because every other index also reads i + 1. Segments of 100, 200 and 300 give
            // 600.
            double distancia = 0;
            for (int i = 0; i < itinerarios.Count; i++)
            {
                if (itinerarios[i].Sequencia != itinerarios.Last().Sequencia)
                {
                    objPosicao1.Latitude = itinerarios[i].Latitude / 1000000d;
                    objPosicao1.Longitude = itinerarios[i].Longitude / 1000000d;
                    objPosicao2.Latitude = itinerarios[i + 1].Latitude / 1000000d;
                    objPosicao2.Longitude = itinerarios[i + 1].Longitude / 1000000d;
                    distancia += DistanciaGPS.LeiCosenos(objPosicao1, objPosicao2);
                }
            }
            return Convert.ToInt32(distancia);
        }

        /// <summary>
        /// Método para calcular a distância percentual do ponto do itinerario
        /// </summary>
        /// <param name="ponto">Ponto para calcular</param>
        /// <param name="distanciaTotal">Distancia total do itinerario</param>
        private void CalcularDistanciaPercentualPontoItinerario(LinhaEnlaceItinerario ponto, int distanciaTotal)
        {
            // The percentage is the remaining share of the route: 500 of 600 gives about 83.33,
            // the first point gives 100 and the last 0. A total of 0 leaves the value unset
            // instead of dividing by zero.
            if (ponto.Distancia.HasValue && distanciaTotal > 0)
                ponto.DistanciaPercentual = (float)((Convert.ToDouble(ponto.Distancia.Value) / Convert.ToDouble(distanciaTotal)) * 100);
        }

        /// <summary>
        /// Método para setar a distância total e percentual do ponto de onibus em relação ao enlace
        /// </summary>
        /// <param name="enlace">Enlace responsável pelos pontos de onibus</param>
        /// <param name="posicaoPontoOnibus">Posição do ponto de onibus</param>
        private void SetarDistanciaPontosOnibus(LinhaEnlaceOV enlace, IPosicao posicaoPontoOnibus)
        {
            // Each bus stop takes the distance and percentage of the itinerary point closest to
            // it, as found by DistanciaGPS.EncontraPontoMaisProximo.
            var listaPontos = new List<IPosicao>();
            var itinerarios = enlace.LinhasEnlacesItinerarios.OrderBy(r => r.Sequencia).ToList();
            // Itinerary coordinates are used in their raw integer form, and a missing latitude or
            // longitude becomes 0.
            itinerarios.ForEach(x => listaPontos.Add(new Area.Comum.Util.Posicao(x.Latitude.GetValueOrDefault(), x.Longitude.GetValueOrDefault())));

            foreach (var pontoOnibus in enlace.PontosOnibus)
            {
                posicaoPontoOnibus.Latitude = pontoOnibus.Coordenadas.Latitude;
                posicaoPontoOnibus.Longitude = pontoOnibus.Coordenadas.Longitude;

                // The stop's coordinates are cast to int to match the integer form of the
                // itinerary points, and the returned index selects from the same sorted list.
                int indice = DistanciaGPS.EncontraPontoMaisProximo(listaPontos, new Area.Comum.Util.Posicao((int)posicaoPontoOnibus.Latitude, (int)posicaoPontoOnibus.Longitude));
                // A stop copies null values when the nearest itinerary point has no distance or
                // percentage, for example when the total distance is 0.
                pontoOnibus.Distancia = itinerarios[indice].Distancia != null ? itinerarios[indice].Distancia.Value : (int?)null;

                if (itinerarios[indice].DistanciaPercentual.HasValue)
                    pontoOnibus.DistanciaPercentual = itinerarios[indice].DistanciaPercentual.Value;
                else
                    pontoOnibus.DistanciaPercentual = null;
            }

            listaPontos = null;
        }

        /// <summary>
        /// Recalculates only detours marked as changed. It computes the detour's own length and the
        /// percentage span between its start and end points on the enlace. It takes the smaller of
        /// the two percentages as the offset, then places each detour point on the enlace's scale.
        /// For example, start 80% and end 50% give a span of 30 and an offset of 50.
        /// </summary>
        private void SetarValoresItinerariosDesvios(List<LinhaEnlaceItinerario> itinerarioEnlace, int distanciaTotalEnlace,
            ICollection<EnlaceDesvio> enlaceDesvios, Posicao objPosicao1, Posicao objPosicao2)
        {
            foreach (var desvio in enlaceDesvios)
            {
                if (desvio.DesvioAlterado)
                {
                    // Detour points are sorted by Sequencia, and the helpers below assume they are
                    // numbered 0, 1, 2 and so on in this order.
                    var pontosItinerarioDesvio = desvio.Pontos.OrderBy(r => r.Sequencia).ToList();
                    var distanciaTotalItinerarioDesvio = CalcularDistanciaTotalItinerarioDesvio(pontosItinerarioDesvio, objPosicao1, objPosicao2);
                    var diferencaPontosEnlace = PercentualIndiceInicialFinalDesvio(itinerarioEnlace, desvio);
                    var percentualIncremento = PercentualIncremento(itinerarioEnlace, desvio);

                    CalcularDistanciaPontoItinerarioDesvio(pontosItinerarioDesvio, objPosicao1, objPosicao2, distanciaTotalItinerarioDesvio,
                        diferencaPontosEnlace, distanciaTotalEnlace, percentualIncremento);

                }
            }
        }

        /// <summary>
        /// Same summation as CalcularDistanciaTotalItinerario, but over detour points: segments of
        /// 50 and 150 give 200.
        /// </summary>
        private int CalcularDistanciaTotalItinerarioDesvio(List<EnlaceDesvioPonto> pontos, Posicao objPosicao1, Posicao objPosicao2)
        {
            double distancia = 0;
            for (int i = 0; i < pontos.Count; i++)
            {
                if (pontos[i].Sequencia != pontos.Last().Sequencia)
                {
                    objPosicao1.Latitude = (double)pontos[i].Latitude / 1000000;
                    objPosicao1.Longitude = (double)pontos[i].Longitude / 1000000;

                    objPosicao2.Latitude = (double)pontos[i+1].Latitude / 1000000;
                    objPosicao2.Longitude = (double)pontos[i + 1].Longitude / 1000000;

                    distancia += DistanciaGPS.LeiCosenos(objPosicao1, objPosicao2);
                }
            }
            return Convert.ToInt32(distancia);
        }

        /// <summary>
        /// Sets each detour point's distance and percentage in enlace terms. A point with Sequencia
        /// 0 or less is the detour start, with its full length and 100%. Other points accumulate
        /// segments from the start up to the point, giving a percentage that falls toward 0 at the
        /// detour's end. Each percentage is then scaled into the enlace's span and offset.
        /// </summary>
        private void CalcularDistanciaPontoItinerarioDesvio(List<EnlaceDesvioPonto> pontosItinerarioDesvio, Posicao objPosicao1,
            Posicao objPosicao2, int distanciaTotalItinerarioDesvio, float diferencaPontosEnlace, int distanciaTotalEnlace,
            float percentualIncremento)
        {
            double distancia = 0;
            foreach (var ponto in pontosItinerarioDesvio)
            {
                if (ponto.Sequencia > 0)
                {
                    distancia = 0;
                    for (int i = 0; i < pontosItinerarioDesvio.Count; i++)
                    {
                        if (pontosItinerarioDesvio[i].Sequencia == ponto.Sequencia) // Anterior
                        {
                            objPosicao1.Latitude = (double)pontosItinerarioDesvio[i - 1].Latitude / 1000000;
                            objPosicao1.Longitude = (double)pontosItinerarioDesvio[i - 1].Longitude / 1000000;

                            objPosicao2.Latitude = (double)ponto.Latitude / 1000000;
                            objPosicao2.Longitude = (double)ponto.Longitude / 1000000;

                            distancia += DistanciaGPS.LeiCosenos(objPosicao1, objPosicao2);

                            ponto.Distancia = Convert.ToInt32(distancia);

                            CalcularDistanciaPercentualPontoItinerarioDesvio(ponto, distanciaTotalItinerarioDesvio);
                            CalcularDistanciaPercentualDesvioRelacaoItinerarioEnlace(diferencaPontosEnlace, ponto, percentualIncremento);
                            CalcularDistanciaPontoDesvioRelacaoItinerarioEnlace(distanciaTotalEnlace, ponto);
                            break;
                        }
                        else // Proximo
                        {
                            // With sequences numbered 0, 1, 2 and so on in order, index and
                            // Sequencia coincide, so the second condition stops the walk once the
                            // last point is reached.
                            int indiceSeguinte = i + 1;
                            objPosicao1.Latitude = (double)pontosItinerarioDesvio[i].Latitude / 1000000;
                            objPosicao1.Longitude = (double)pontosItinerarioDesvio[i].Longitude / 1000000;

                            objPosicao2.Latitude = (double)pontosItinerarioDesvio[indiceSeguinte].Latitude / 1000000;
                            objPosicao2.Longitude = (double)pontosItinerarioDesvio[indiceSeguinte].Longitude / 1000000;

                            distancia += DistanciaGPS.LeiCosenos(objPosicao1, objPosicao2);

                            // For the point with Sequencia 1 and a first segment of 50, the walk
                            // stops after one segment: Distancia 50, which is 75% of a 200 detour.
                            if (pontosItinerarioDesvio[indiceSeguinte].Sequencia == ponto.Sequencia
                                    || indiceSeguinte == pontosItinerarioDesvio.Last().Sequencia)
                            {
                                ponto.Distancia = Convert.ToInt32(distancia);

                                CalcularDistanciaPercentualPontoItinerarioDesvio(ponto, distanciaTotalItinerarioDesvio);
                                CalcularDistanciaPercentualDesvioRelacaoItinerarioEnlace(diferencaPontosEnlace, ponto, percentualIncremento);
                                CalcularDistanciaPontoDesvioRelacaoItinerarioEnlace(distanciaTotalEnlace, ponto);

                                break;
                            }
                        }

                    }
                }
                else
                {
                    // The start point keeps the whole detour length, so after scaling it lands on
                    // the larger of the two enlace percentages (80 in the running example).
                    ponto.Distancia = distanciaTotalItinerarioDesvio;
                    ponto.DistanciaPercentual = 100;

                    CalcularDistanciaPercentualDesvioRelacaoItinerarioEnlace(diferencaPontosEnlace, ponto, percentualIncremento);
                    CalcularDistanciaPontoDesvioRelacaoItinerarioEnlace(distanciaTotalEnlace, ponto);
                }
            }
        }

        /// <summary>
        /// Método para retornar o percentual entre os indices inicial e final do desvio
        /// </summary>
        /// <param name="itinerarioEnlace">Itinerário principal do enlace</param>
        /// <param name="desvio">Desvio contenedo os indices para encontrar o percentual</param>
        private float PercentualIndiceInicialFinalDesvio(List<LinhaEnlaceItinerario> itinerarioEnlace, EnlaceDesvio desvio)
        {
            // Returns the absolute difference of the two percentages, such as 80 and 50 giving 30.
            // When both are equal, it returns the percentage itself, not 0.
            if (itinerarioEnlace[desvio.IndexPontoFinalDesvio.Value].DistanciaPercentual.Value > itinerarioEnlace[desvio.IndexPontoInicialDesvio.Value].DistanciaPercentual.Value)
                return itinerarioEnlace[desvio.IndexPontoFinalDesvio.Value].DistanciaPercentual.Value - itinerarioEnlace[desvio.IndexPontoInicialDesvio.Value].DistanciaPercentual.Value;
            else if (itinerarioEnlace[desvio.IndexPontoInicialDesvio.Value].DistanciaPercentual.Value > itinerarioEnlace[desvio.IndexPontoFinalDesvio.Value].DistanciaPercentual.Value)
                return itinerarioEnlace[desvio.IndexPontoInicialDesvio.Value].DistanciaPercentual.Value - itinerarioEnlace[desvio.IndexPontoFinalDesvio.Value].DistanciaPercentual.Value;
            else
                return itinerarioEnlace[desvio.IndexPontoInicialDesvio.Value].DistanciaPercentual.Value;
        }

        /// <summary>
        /// Método para retornar o incremento entre os indices percentuais do desvio
        /// </summary>
        /// <param name="itinerarioEnlace">Itinerário principal do enlace</param>
        /// <param name="desvio">Desvio contenedo os indices para encontrar o percentual</param>
        private float PercentualIncremento(List<LinhaEnlaceItinerario> itinerarioEnlace, EnlaceDesvio desvio)
        {
            // Returns the smaller of the two percentages, which is the enlace percentage at the
            // detour's end (50 in the running example).
            if (itinerarioEnlace[desvio.IndexPontoInicialDesvio.Value].DistanciaPercentual.Value < itinerarioEnlace[desvio.IndexPontoFinalDesvio.Value].DistanciaPercentual.Value)
                return itinerarioEnlace[desvio.IndexPontoInicialDesvio.Value].DistanciaPercentual.Value;
            else if (itinerarioEnlace[desvio.IndexPontoFinalDesvio.Value].DistanciaPercentual.Value < itinerarioEnlace[desvio.IndexPontoInicialDesvio.Value].DistanciaPercentual.Value)
                return itinerarioEnlace[desvio.IndexPontoFinalDesvio.Value].DistanciaPercentual.Value;
            else
                return itinerarioEnlace[desvio.IndexPontoFinalDesvio.Value].DistanciaPercentual.Value;
        }


        /// <summary>
        /// Método para calcular a distância percentual do ponto do desvio em relação ao itinerario do desvio
        /// </summary>
        /// <param name="ponto">Ponto para calcular</param>
        /// <param name="distanciaTotal">Distancia total do itinerario do desvio</param>
        private void CalcularDistanciaPercentualPontoItinerarioDesvio(EnlaceDesvioPonto ponto, int distanciaTotal)
        {
            // Detour percentages are stored as the remaining share, matching the main itinerary:
            // 50 of 200 gives 100 - 25 = 75. A total of 0 leaves the previous value in place.
            if (ponto.Distancia.HasValue && distanciaTotal > 0)
            {
                var percentualCalculado = ((Convert.ToDouble(ponto.Distancia.Value) / Convert.ToDouble(distanciaTotal)) * 100);
                ponto.DistanciaPercentual = (float)(100 - percentualCalculado);
            }
        }

        /// <summary>
        /// Método para calcular a distancia percentual do ponto do desvio em relação ao itinerario principal do enlace
        /// </summary>
        /// <param name="diferencaPontosEnlace">Valores da diferença entre os pontos do desvio</param>
        /// <param name="ponto">Ponto do desvio para cálculo</param>
        private void CalcularDistanciaPercentualDesvioRelacaoItinerarioEnlace(float diferencaPontosEnlace, EnlaceDesvioPonto ponto, float percentualIncremento)
        {
            // Requires DistanciaPercentual to be set. 75% of a span of 30 is 22.5, and adding the
            // offset of 50 gives 72.5% on the enlace.
            float distanciaPercentual = (float)((ponto.DistanciaPercentual.Value * diferencaPontosEnlace) / 100);
            ponto.DistanciaPercentual = distanciaPercentual + percentualIncremento;
        }

        /// <summary>
        /// Método para calcular a distancia do ponto em relação ao itinerario principal do enlace
        /// </summary>
        /// <param name="distanciaTotal">distancia total do itinerario principal do enlace</param>
        /// <param name="ponto">Ponto para calcular a distancia</param>
        private void CalcularDistanciaPontoDesvioRelacaoItinerarioEnlace(int distanciaTotal, EnlaceDesvioPonto ponto)
        {
            // Converts the enlace percentage back to a distance on the main itinerary, truncating:
            // 72.5% of 600 gives 435.
            ponto.Distancia = (int)((distanciaTotal * ponto.DistanciaPercentual.Value) / 100);
        }

        [HttpPost]
        public string ExcluirLinha(int codigoLinha)
        {
            // A line that is not among the company's lines is refused with the generic save-error
            // message, without calling the delete.
            if (!LinhaPertenceEmpresaUsuario(codigoLinha))
                return new RespostaComando() { MensagemErro = RecursosEditorLinhas.RespostaSalvarLinhaErro, Sucesso = false }.ToJson();
            var resposta = _comando.ExcluirLinha(codigoLinha);
            return resposta.ToJson();
        }

        [HttpPost]
        public string Ativar(int id)
        {
            // Same ownership check as ExcluirLinha, applied before activation.
            if (!LinhaPertenceEmpresaUsuario(id))
                return new RespostaComando() { MensagemErro = RecursosEditorLinhas.RespostaSalvarLinhaErro, Sucesso = false }.ToJson();
            var resposta = _comando.AtivarLinha(id);
            return resposta.ToJson();
        }

        /// <summary>
        /// Loads every line of the user's company and looks for the code, so a missing user or an
        /// empty result both count as not owned.
        /// </summary>
        private bool LinhaPertenceEmpresaUsuario(int codigoLinha)
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            if (usuario == null)
                return false;
            var linhas = _consulta.CarregarLinhas(usuario.CodigoEmpresa);
            return linhas != null && linhas.Any(l => l.Codigo == codigoLinha);
        }

        /// <summary>
        /// Returns the company's lines as JSON, ordered by Identificador and then Descricao. Only
        /// the 20 most recently changed lines are marked Selecionada; with 25 lines, 20 are
        /// selected and 5 are not. Returns null when the company has no lines.
        /// </summary>
        public string Get()
        {
            var result = GetLinhas();

            if (result != null && result.Count() > 0)
            {
                var lista = Mapper.Map<List<LinhaViewModel>>(result);
                var linhas = result.OrderByDescending(x => x.DataUltimaAlteracao)
                               .Take(20);
                // The take of 20 is lazy, so it is evaluated again for each view model checked.
                lista.ForEach(linha => linha.Selecionada = linhas.FirstOrDefault(x => x.Codigo == linha.Codigo) != null);

                return lista.ToJson();
            }
            else
                return null;
        }

        private IEnumerable<Dominio.EditorLinhas.ObjetoValor.LinhaOV> GetLinhas()
        {
            // A user without an Empresa keeps code 0, and code 0 skips the query and returns null.
            var usuario = Membership.GetUser() as UsuarioMembership;
            var codigoEmpresa = 0;
            if (usuario != null && usuario.Empresa != null)
                codigoEmpresa = usuario.CodigoEmpresa;

            var result = codigoEmpresa > 0 ? _consulta.CarregarLinhas(codigoEmpresa) : null;

            if (result != null && result.Count() > 0)
                result = result.OrderBy(x => x.Identificador).ThenBy(x => x.Descricao);

            return result;
        }

        /// <summary>
        /// Endpoint para filtrar os terminais do cache
        /// </summary>
        /// <param name="filtro">filtro usado para realizar o filtro</param>
        [HttpGet]
        public string FiltrarTerminaisCache(string filtro)
        {
            // A null cache returns null rather than an empty JSON list.
            var terminais = _cacheLinhas.RecuperarTerminaisCache();
            if (terminais != null)
            {
                var listaRetorno = new List<LinhaEntidadeViewModel>();

                // Matching is case-insensitive, done by upper-casing both sides, and only the
                // first 50 matches in cache order are returned.
                var listas = terminais.ToList().Where(t => t.Descricao.ToUpper().Contains(filtro.ToUpper())).Take(50).ToList();
                listas.ForEach(lf =>
                {
                    LinhaEntidadeViewModel linhaVm = AutoMapper.Mapper.Map<LinhaEntidadeViewModel>(lf);
                    // The original cache entry is attached to each view model alongside the mapped
                    // fields.
                    linhaVm.Terminal = lf;
                    listaRetorno.Add(linhaVm);
                });

                return listaRetorno.ToJson();
            }
            else
                return null;
        }


        /// <summary>
        /// Endpoint para pegar o histórico do contexto FCV de um veiculo
        /// </summary>
        /// <param name="codigoVeiculo">Codigo do veículo</param>
        /// <param name="dtDe">Data/Hora de</param>
        /// <param name="dtAte">Data/Hora ate</param>
        [HttpGet]
        public string HistoricoItinerario(int codigoVeiculo, DateTime dtDe, DateTime dtAte)
        {
            var lista = _consulta.CarregarHistoricoContextoFcv(codigoVeiculo, dtDe, dtAte);
            // Reference loops are skipped instead of failing. Properties holding default values
            // (null, 0, false) are left out of the JSON, so the client must treat a missing
            // property as its default.
            return Newtonsoft.Json.JsonConvert.SerializeObject(lista, new Newtonsoft.Json.JsonSerializerSettings() { ReferenceLoopHandling = Newtonsoft.Json.ReferenceLoopHandling.Ignore,
                                                                                                                      DefaultValueHandling = Newtonsoft.Json.DefaultValueHandling.Ignore});
        }
    }
}
