/*
 * Serves an authenticated Web API that reads bus lines and builds the line editor's view model for
 * the logged-in member's company. Domain objects (LinhaOV, LinhaEnlaceOV, TerminalOV, Rotograma)
 * are turned into view models through the static AutoMapper Mapper. Some maps are registered in
 * the constructor and others inside the helpers just before they are used. Get(id) is the central
 * path: it loads terminals first and stops early without them, then loads the line, its active
 * links and its entities split into terminals and stops, and last attaches rotograms to links and
 * detours. GetTerminais also stores terminals in the cache that FiltrarTerminaisCache reads back.
 * The private loaders share the codigoEmpresa field, and each one overwrites it with the member's
 * company before querying.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using System.Web.Security;
using Area.EditorLinhas.ViewModel.Configuracao;
using Area.EditorLinhas.ViewModel.Entidades;
using Area.EditorLinhas.ViewModel.Inicial;
using AutoMapper;
using Dominio.Comum.Contratos.Aplicacao;
using Dominio.EditorLinhas.Contratos.Aplicacao;
using Dominio.EditorLinhas.ObjetoValor;
using Dominio.EditorLinhas.ObjetoValor.Interface;
using InfraEstrutura;
using InfraEstrutura.Acesso;
using Contexto.Comum.Entidades;
using Contexto.EditorLinhas.Entidades;
using Aplicacao.Geral;
using Dominio.EditorLinhas.Especificacao.Comparador;

namespace Area.EditorLinhas.Controllers.Api
{
    [Authorize]
    public class EditorLinhasConsultaController : ApiController
    {
        /// <summary>
        /// Resolved again through Membership.GetUser on every access and cast with "as", so it is
        /// null both when nobody is resolved and when the member is not a UsuarioMembership. Every
        /// public method that needs it checks for null first.
        /// </summary>
        private UsuarioMembership Usuario
        {
            get { return (Membership.GetUser() as UsuarioMembership); }
        }
        /// <summary>
        /// Each loader that sends a company code to the service assigns this field from
        /// Usuario.CodigoEmpresa first, so the initializer itself is never sent by the calls in
        /// this class.
        /// </summary>
        private int codigoEmpresa = 2;

        private readonly IEditorLinhasConsultaServico _consulta;
        private readonly IComumConsultaServico _consultaComum;
        private readonly IEditorLinhasCache _cacheLinhas;

        /// <summary>
        /// The services are injected, and the maps below are registered on the static Mapper each
        /// time a controller instance is built.
        /// </summary>
        public EditorLinhasConsultaController(IEditorLinhasConsultaServico consulta,
                                              IComumConsultaServico consultaComum,
                                              IEditorLinhasCache cacheLinhas)
        {
            _consulta = consulta;
            _consultaComum = consultaComum;
            _cacheLinhas = cacheLinhas;

            #region MAPPER ENTIDADES

            Mapper.CreateMap<TerminalViewModel, TerminalCoordenadaOV>();
            Mapper.CreateMap<FormaCoordenadaViewModel, FormaCoordenadaOV>();
            Mapper.CreateMap<TerminalCoordenadaOV, LinhaEntidadeViewModel>();
            Mapper.CreateMap<LinhaOV, LinhaViewModel>();
            Mapper.CreateMap<Contexto.Comum.Entidades.Veiculo, Contexto.EditorLinhas.Entidades.Veiculo>();
            Mapper.CreateMap<Contexto.Comum.Entidades.Empresa, EmpresaOV>();
            Mapper.CreateMap<LinhaEnlaceItinerario, LinhaItinerarioViewModel>();
            Mapper.CreateMap<EnlaceDesvioPonto, PontosDesvioViewModel>();
            // Source and target collection names differ, so ListaPontos must be mapped explicitly
            // from Pontos.
            Mapper.CreateMap<EnlaceDesvio, DesvioViewModel>().ForMember(x => x.ListaPontos, opt => opt.MapFrom(src => src.Pontos));
            // Itinerarios and Desvios are filled from differently named source collections; their
            // elements use the itinerary and detour maps registered just above.
            Mapper.CreateMap<LinhaEnlaceOV, EnlaceViewModel>().ForMember(x => x.Itinerarios, opt => opt.MapFrom(src => src.LinhasEnlacesItinerarios))
                                                              .ForMember(x => x.Desvios, opt => opt.MapFrom(src => src.EnlacesDesvios));
            #endregion MAPPER ENTIDADES
        }

        /// <summary>
        /// Returns every line of the member's company, already sorted by Identificador then
        /// Descricao in GetLinhas. The 20 most recently altered lines are flagged Selecionada.
        /// Returns null when there is no member, no company or no lines.
        /// </summary>
        public IEnumerable<LinhaViewModel> Get()
        {
            IEnumerable<LinhaOV> linhas = GetLinhas();
            if ((linhas != null) && linhas.Any())
            {
                List<LinhaViewModel> listaLinhas = Mapper.Map<List<LinhaOV>, List<LinhaViewModel>>(linhas.ToList());
                // With 30 lines this keeps the 20 with the latest DataUltimaAlteracao. The sort is
                // stable, so ties at the cut keep the Identificador order.
                List<LinhaOV> ultimasEditadas = linhas.OrderByDescending(x => x.DataUltimaAlteracao).Take(20).ToList();
                // The view models are separate objects from the domain lines, so the flag is
                // matched by Codigo.
                listaLinhas.Where(x => ultimasEditadas.Any(y => y.Codigo == x.Codigo)).ToList().ForEach(x => x.Selecionada = true);
                return listaLinhas;
            }
            return null;
        }

        /// <summary>
        /// Builds the editor model. A null id prepares a new line, and a value loads that line for
        /// editing. Any exception is logged and the caller receives null instead of a model.
        /// </summary>
        public EditorLinhaViewModel Get(int? id)
        {
            try
            {
                // Registers the map used when the line's entities are converted to
                // LinhaEntidadeViewModel below.
                Mapper.CreateMap<LinhaEntidade, LinhaEntidadeViewModel>();
                EditorLinhaViewModel objGestaoLinhaViewModel = new EditorLinhaViewModel
                {
                    NovoEnlace = new EnlaceViewModel(),
                    Linha = new LinhaEditarViewModel(),
                    NovaEntidade = new LinhaEntidadeViewModel(),
                    sucess = true
                };
                // Terminals are required for both new and existing lines. With none, the model
                // comes back with sucess false and the message, and no line data. This call also
                // refreshes the terminal cache.
                IEnumerable<TerminalViewModel> terminais = GetTerminais();
                if (terminais == null || !terminais.Any())
                {
                    objGestaoLinhaViewModel.sucess = false;
                    objGestaoLinhaViewModel.error = "Não existem Formas ativas, Favor verificar antes de incluir nova linha";
                    return objGestaoLinhaViewModel;
                }
                if (id.HasValue)
                {
                    LinhaOV linhaOV = GetLinha(id.Value);
                    if (linhaOV != null)
                    {
                        // The "T" string flags become booleans, and any other value gives false.
                        // The validity dates are first formatted as dd/MM/yyyy HH:mm:ss, or an
                        // empty string when absent.
                        objGestaoLinhaViewModel.Linha = new LinhaEditarViewModel
                        {
                            Codigo = linhaOV.Codigo,
                            Cor = linhaOV.Cor,
                            CriarItinerarioAutomatico = linhaOV.CriarItinerarioAutomatico.Equals("T"),
                            CriarPontoOnibusAutomatico = linhaOV.CriarPontoOnibusAutomatico.Equals("T"),
                            Descricao = linhaOV.Descricao,
                            HomologarPontoOnibusAutomatico = linhaOV.HomologarPontoOnibusAutomatico.Equals("T"),
                            AtivoANTT = linhaOV.AtivoANTT.Equals("T"),
                            Identificador = linhaOV.Identificador,
                            VigenciaAte = linhaOV.VigenciaAte.HasValue ? string.Format("{0:dd/MM/yyyy HH:mm:ss}", linhaOV.VigenciaAte.Value) : "",
                            VigenciaDe = linhaOV.VigenciaDe.HasValue ? string.Format("{0:dd/MM/yyyy HH:mm:ss}", linhaOV.VigenciaDe.Value) : "",
                            IsAtiva = linhaOV.IsAtiva,
                            IsEdicao = linhaOV.IsEdicao,
                            IsInativa = linhaOV.IsInativa,
                            TipoComboio = Convert.ToInt32(linhaOV.TipoComboio)
                        };
                        DateTime dtAuxVigenciaDe = DateTime.Now;
                        if (linhaOV.VigenciaDe != null)
                        {
                            dtAuxVigenciaDe = linhaOV.VigenciaDe.Value;
                            // Subtracting the seconds truncates the time to the minute, e.g.
                            // 14:35:47 becomes 14:35:00. ToString then uses the server culture,
                            // which replaces the fixed format set above. VigenciaAte below reuses
                            // the same variable with the same steps.
                            var dtAuxDiff = -dtAuxVigenciaDe.Second;
                            objGestaoLinhaViewModel.Linha.VigenciaDe = dtAuxVigenciaDe.AddSeconds(dtAuxDiff).ToString();
                        }
                        if (linhaOV.VigenciaAte != null)
                        {
                            dtAuxVigenciaDe = linhaOV.VigenciaAte.Value;
                            var dtAuxDiff = -dtAuxVigenciaDe.Second;
                            objGestaoLinhaViewModel.Linha.VigenciaAte = dtAuxVigenciaDe.AddSeconds(dtAuxDiff).ToString();
                        }
                        // GetEnlaces keeps only links whose Ativo is "T" and gives an empty list
                        // when the service returns none. The tolerances are converted to TimeSpan
                        // by getValoresTolerancias.
                        List<LinhaEnlaceOV> enlacesOV = GetEnlaces(id.Value);
                        if (enlacesOV != null)
                            objGestaoLinhaViewModel.Enlaces = getValoresTolerancias(enlacesOV);

                        // Keeps only entities not flagged as deleted ("F"). A null collection
                        // stays null through the ?. operator.
                        linhaOV.LinhasEntidades = linhaOV.LinhasEntidades?.Where(a => a.Apagado == "F").ToList();
                        if (linhaOV.LinhasEntidades != null && linhaOV.LinhasEntidades.Count > 0)
                        {
                            // Entities with Tipo 1 become Terminais. Every other non-null Tipo
                            // goes to PontosOnibus on the next statement, and entities with a null
                            // Tipo land in neither list.
                            IEnumerable<LinhaEntidade> entidade = linhaOV.LinhasEntidades.Where(le => le.Tipo != null && (le.Tipo.Value == 1) && "F".Equals(le.Apagado));
                            objGestaoLinhaViewModel.Terminais = entidade.MapearListaPara<LinhaEntidadeViewModel>();

                            IEnumerable<LinhaEntidade> pontos = linhaOV.LinhasEntidades.Where(le => le.Tipo != null && (le.Tipo.Value != 1) && "F".Equals(le.Apagado));
                            objGestaoLinhaViewModel.PontosOnibus = pontos.MapearListaPara<LinhaEntidadeViewModel>().ToList();

                            // The distinct group codes of the line's Tipo 1 entities select which
                            // loaded terminals belong to this line.
                            List<int> codigosEntidadesLinha = linhaOV.LinhasEntidades.Where(a => a.Tipo == 1).Select(l => l.CodigoGrupoEntidade).Distinct().ToList();
                            // Loads the stop shapes for this line, each with its ordered
                            // coordinates.
                            IEnumerable<TerminalViewModel> terminaisLista = GetPontos(id.Value);
                            List<int> codigosPontos = pontos.Select(a => a.CodigoGrupoEntidade).ToList();

                            objGestaoLinhaViewModel.TodosTerminais = terminais.Where(t => codigosEntidadesLinha.Contains(t.CodigoGrupoEntidade)).AsEnumerable();
                            objGestaoLinhaViewModel.TerminaisLinha = objGestaoLinhaViewModel.TodosTerminais?.Select(a => a.CodigoGrupoEntidade).ToList();

                            // PontosOnibusLinha is a JSON string of the stop shapes whose group
                            // appears among the line's stops, or "[]" when no shapes came back.
                            objGestaoLinhaViewModel.PontosOnibusLinha = terminaisLista != null ? terminaisLista.Where(t => codigosPontos.Contains(t.CodigoGrupoEntidade)).ToList().ToJson() : "[]";
                        }
                        // Rotograms are attached only when the line has rotograms left after
                        // GetLinha removed the deleted ones and there is at least one link.
                        if (linhaOV.Rotogramas != null && linhaOV.Rotogramas.Count > 0 && objGestaoLinhaViewModel.Enlaces != null &&
                            objGestaoLinhaViewModel.Enlaces.Count() > 0)
                        {
                            // The order matters: the links step creates a fresh Rotogramas list on
                            // every link, and the detours step then adds to that same list,
                            // skipping codes already present.
                            VincularRotogramasEnlaces(objGestaoLinhaViewModel, linhaOV);
                            VincularRotogramasDesvios(objGestaoLinhaViewModel, linhaOV);
                        }
                    }
                    // This is also set when no line exists for the id; the model then keeps the
                    // empty Linha created above.
                    objGestaoLinhaViewModel.isNovaLinha = false;
                }
                else
                {
                    // A new line starts with automatic itinerary creation switched on.
                    objGestaoLinhaViewModel.isNovaLinha = true;
                    objGestaoLinhaViewModel.Linha.CriarItinerarioAutomatico = true;
                }
                // Both new and existing lines receive the full terminal list here.
                objGestaoLinhaViewModel.TodosTerminais = terminais.ToList();
                
                // Company parameters are added only when a member is resolved.
                if (Usuario != null)
                {
                    var empresa = Usuario.Empresa.MapearPara<EmpresaOV>();
                    objGestaoLinhaViewModel.ParametrosEmpresa = getValoresParametros(empresa);
                }
                return objGestaoLinhaViewModel;
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }

        /// <summary>
        /// Maps the company to its parameter view model. The four bus tolerances are excluded from
        /// the mapper and written afterwards as "HH:mm" strings. A tolerance at 01:05:30 becomes
        /// "01:05", and an absent one keeps the view model's default.
        /// </summary>
        private ParametrosEmpresaViewModel getValoresParametros(EmpresaOV empresa)
        {
            #region ParametrosEmpresa
            //Tratando o Convert
            Mapper.CreateMap<EmpresaOV, ParametrosEmpresaViewModel>()
                    .ForMember(x => x.BusToleranciaChegAdiantada, opt => opt.Ignore())
                    .ForMember(x => x.BusToleranciaChegAtrasada, opt => opt.Ignore())
                    .ForMember(x => x.BusToleranciaSaidaAdiantada, opt => opt.Ignore())
                    .ForMember(x => x.BusToleranciaSaidaAtrasada, opt => opt.Ignore());

            ParametrosEmpresaViewModel parametrosEmpresaViewModel = empresa.MapearPara<ParametrosEmpresaViewModel>();

            if (parametrosEmpresaViewModel != null)
            {
                if (empresa.BusToleranciaChegAdiantada.HasValue)
                    parametrosEmpresaViewModel.BusToleranciaChegAdiantada = string.Format("{0:HH:mm}", empresa.BusToleranciaChegAdiantada);
                if (empresa.BusToleranciaChegAtrasada.HasValue)
                    parametrosEmpresaViewModel.BusToleranciaChegAtrasada = string.Format("{0:HH:mm}", empresa.BusToleranciaChegAtrasada);
                if (empresa.BusToleranciaSaidaAdiantada.HasValue)
                    parametrosEmpresaViewModel.BusToleranciaSaidaAdiantada = string.Format("{0:HH:mm}", empresa.BusToleranciaSaidaAdiantada);
                if (empresa.BusToleranciaSaidaAtrasada.HasValue)
                    parametrosEmpresaViewModel.BusToleranciaSaidaAtrasada = string.Format("{0:HH:mm}", empresa.BusToleranciaSaidaAtrasada);
            }

            #endregion ParametrosEmpresa

            return parametrosEmpresaViewModel;
        }

        /// <summary>
        /// Maps the links and then sets the four tolerances from each source link as hour and
        /// minute only. For example, 00:10:45 becomes a TimeSpan of 00:10:00, and absent values
        /// keep the default.
        /// </summary>
        private IEnumerable<EnlaceViewModel> getValoresTolerancias(List<LinhaEnlaceOV> enlacesOV)
        {
            #region Tolerâncias
            //Tratando o Convert
            Mapper.CreateMap<LinhaEnlaceOV, EnlaceViewModel>()
                .ForMember(x => x.ToleranciaChegadaAdiantada, opt => opt.Ignore())
                .ForMember(x => x.ToleranciaChegadaAtrasada, opt => opt.Ignore())
                .ForMember(x => x.ToleranciaSaidaAdiantada, opt => opt.Ignore())
                .ForMember(x => x.ToleranciaSaidaAtrasada, opt => opt.Ignore());

            IEnumerable<EnlaceViewModel> enlacesViewModel = enlacesOV.MapearListaPara<EnlaceViewModel>();

            if (enlacesViewModel != null)
            {
                foreach (EnlaceViewModel enlace in enlacesViewModel)
                {
                    // Each view model is paired back to its source by Codigo. With duplicate
                    // codes, the first source link supplies the tolerances for all of them.
                    LinhaEnlaceOV enlaceOV = enlacesOV.FirstOrDefault(e => e.Codigo == enlace.Codigo);
                    if (enlaceOV.ToleranciaChegadaAdiantada.HasValue)
                        enlace.ToleranciaChegadaAdiantada = new TimeSpan(enlaceOV.ToleranciaChegadaAdiantada.Value.Hour, enlaceOV.ToleranciaChegadaAdiantada.Value.Minute, 0);
                    if (enlaceOV.ToleranciaChegadaAtrasada.HasValue)
                        enlace.ToleranciaChegadaAtrasada = new TimeSpan(enlaceOV.ToleranciaChegadaAtrasada.Value.Hour, enlaceOV.ToleranciaChegadaAtrasada.Value.Minute, 0);
                    if (enlaceOV.ToleranciaSaidaAdiantada.HasValue)
                        enlace.ToleranciaSaidaAdiantada = new TimeSpan(enlaceOV.ToleranciaSaidaAdiantada.Value.Hour, enlaceOV.ToleranciaSaidaAdiantada.Value.Minute, 0);
                    if (enlaceOV.ToleranciaSaidaAtrasada.HasValue)
                        enlace.ToleranciaSaidaAtrasada = new TimeSpan(enlaceOV.ToleranciaSaidaAtrasada.Value.Hour, enlaceOV.ToleranciaSaidaAtrasada.Value.Minute, 0);
                }
            }
            return enlacesViewModel;
            #endregion Tolerâncias
        }

        /// <summary>
        /// The service returns terminal rows that share a Codigo and carry a Sequencia. These rows
        /// are collapsed into one view model per terminal, each with its coordinate list, sorted by
        /// Descricao. Returns null when there is no member or no rows.
        /// </summary>
        public IEnumerable<TerminalViewModel> GetTerminais()
        {
            IEnumerable<TerminalOV> listaTodosTerminais = GetTodosTerminais();
            if (listaTodosTerminais != null && listaTodosTerminais.Count() > 0)
            {
                // The comparer decides which rows count as the same terminal. The first row of
                // each group supplies the header fields copied in GetCoordenadasTerminais.
                List<TerminalOV> terminaisCoordenadas = listaTodosTerminais.Distinct(ComparadorTerminalCoordenada.Instance).ToList();
                List<TerminalViewModel> listaTodosTerminaisViewModel = GetCoordenadasTerminais(listaTodosTerminais.ToList(), terminaisCoordenadas);

                // Only terminals whose CodigoTipoTabela is not 1 are cached for
                // FiltrarTerminaisCache. The full list is still returned.
                _cacheLinhas.SalvarTerminaisCache(listaTodosTerminaisViewModel.Where(a => a.CodigoTipoTabela != 1).ToList().MapearListaPara<TerminalCoordenadaOV>().ToList());

                return listaTodosTerminaisViewModel;
            }
            return null;
        }

        /// <summary>
        /// Applies the same collapsing as GetTerminais to the stop rows of the given line, without
        /// touching the cache. Returns null when nothing is loaded.
        /// </summary>
        public IEnumerable<TerminalViewModel> GetPontos(int codigoLinha)
        {
            IEnumerable<PontoOnibusCoordenadasOV> listaTodosTerminais = GetTodosPontos(codigoLinha);
            if (listaTodosTerminais != null && listaTodosTerminais.Count() > 0)
            {
                List<PontoOnibusCoordenadasOV> terminaisCoordenadas = listaTodosTerminais.Distinct(ComparadorPontoCoordenado.Instance).ToList();
                return GetCoordenadasPontos(listaTodosTerminais.ToList(), terminaisCoordenadas);
            }
            return null;
        }

        /// <summary>
        /// Searches the cached terminals by a case-insensitive substring of Descricao, so "centro"
        /// matches "Terminal Centro". Only the first 50 matches in cache order are kept. Each
        /// result also carries the cached object in Terminal, and null comes back when the cache
        /// returns null.
        /// </summary>
        [HttpGet]
        public List<LinhaEntidadeViewModel> FiltrarTerminaisCache(string filtro)
        {
            IEnumerable<TerminalCoordenadaOV> retorno = _cacheLinhas.RecuperarTerminaisCache();
            if (retorno != null)
            {
                List<LinhaEntidadeViewModel> listaRetorno = new List<LinhaEntidadeViewModel>();
                List<TerminalCoordenadaOV> lista = retorno.ToList().Where(t => t.Descricao.ToUpper().Contains(filtro.ToUpper())).Take(50).ToList();
                lista.ForEach(lf =>
                {
                    LinhaEntidadeViewModel mapper = lf.MapearPara<LinhaEntidadeViewModel>();
                    mapper.Terminal = lf;
                    listaRetorno.Add(mapper);
                });
                return listaRetorno;
            }
            return null;
        }

        /// <summary>
        /// Loads the member's vehicles grouped by operation and flattens the groups with
        /// SelectMany. No deduplication happens, so a vehicle listed under two operations appears
        /// twice.
        /// </summary>
        public IEnumerable<Contexto.EditorLinhas.Entidades.Veiculo> GetVeiculos()
        {
            if (Usuario != null)
            {
                IEnumerable<Contexto.Comum.Entidades.Veiculo> veiculos = _consultaComum.CarregarVeiculosPorOperacao(Usuario.CodigoUsuario).SelectMany(o => o.Value);
                return Mapper.Map<List<Contexto.Comum.Entidades.Veiculo>, List<Contexto.EditorLinhas.Entidades.Veiculo>>(veiculos.ToList());
            }
            return null;
        }

        // POST api/<controller>
        public void Post([FromBody]string value) { }

        // PUT api/<controller>/5
        public void Put(int id, [FromBody]string value) { }

        // DELETE api/<controller>/5
        public void Delete(int id) { }

        /// <summary>
        /// Returns null without a member or company, otherwise the service result ordered by
        /// Identificador then Descricao.
        /// </summary>
        private IEnumerable<LinhaOV> GetLinhas()
        {
            if (Usuario == null || Usuario.Empresa == null)
                return null;
            codigoEmpresa = Usuario.CodigoEmpresa;

            IEnumerable<LinhaOV> retorno = _consulta.CarregarLinhas(codigoEmpresa);

            if (retorno != null && retorno.Count() > 0)
            {
                retorno = retorno.OrderBy(x => x.Identificador).ThenBy(x => x.Descricao);

                return retorno;
            }
            return retorno;
        }

        /// <summary>
        /// Loads one line of the member's company and removes rotograms not flagged "F". The later
        /// rotogram lookups rely on only undeleted ones remaining.
        /// </summary>
        private LinhaOV GetLinha(int codigoLinha)
        {
            if (Usuario == null || Usuario.Empresa == null)
                return null;
            codigoEmpresa = Usuario.CodigoEmpresa;

            LinhaOV retorno = _consulta.CarregarLinhaPorCodigo(codigoEmpresa, codigoLinha);

            if (retorno == null)
                Logger.Info("não retornou linha");
            
            if(retorno != null && retorno.Rotogramas != null)
                retorno.Rotogramas = retorno.Rotogramas.Where(a => a.Apagado.Equals("F")).ToList();

            return retorno;
        }

        /// <summary>
        /// Only links with Ativo "T" are kept. A null result from the service becomes an empty
        /// list, so callers never receive null.
        /// </summary>
        private List<LinhaEnlaceOV> GetEnlaces(int codigoLinha)
        {
            List<LinhaEnlaceOV> retorno = _consulta.CarregarLinhaEnlacePorCodigoLinha(codigoLinha);
            return retorno != null ? retorno.Where(e => "T".Equals(e.Ativo)).ToList() : new List<LinhaEnlaceOV>();
        }

        /// <summary>
        /// Assigns the shared company code from the member before querying all of that company's
        /// terminal rows.
        /// </summary>
        private IEnumerable<TerminalOV> GetTodosTerminais()
        {
            if (Usuario == null || Usuario.Empresa == null)
                return null;
            codigoEmpresa = Usuario.CodigoEmpresa;
            return _consulta.CarregarTerminais(codigoEmpresa);
        }

        /// <summary>
        /// GetPontos passes the line code as codigoPonto, and it is sent to the service together
        /// with the member's company code.
        /// </summary>
        private IEnumerable<PontoOnibusCoordenadasOV> GetTodosPontos(int codigoPonto)
        {
            if (Usuario == null || Usuario.Empresa == null)
                return null;
            codigoEmpresa = Usuario.CodigoEmpresa;

            return _consulta.CarregarPontos(codigoEmpresa, codigoPonto);
        }

        /// <summary>
        /// For each unique terminal, gathers every row with the same Codigo in Sequencia order and
        /// skips rows missing latitude or longitude. Stored integers are divided by 1,000,000, so
        /// -23550520 becomes -23.55052. Missing centre values and radius default to 0.
        /// </summary>
        private List<TerminalViewModel> GetCoordenadasTerminais(List<TerminalOV> terminais, List<TerminalOV> terminaisCoordenadas)
        {
            List<TerminalViewModel> listaRetorno = new List<TerminalViewModel>();
            foreach (var coordenada in terminaisCoordenadas)
            {
                TerminalViewModel terminalViewModel = new TerminalViewModel();
                terminalViewModel.Codigo = coordenada.Codigo;
                terminalViewModel.CodigoGrupoEntidade = coordenada.CodigoGrupoEntidade;
                terminalViewModel.Descricao = coordenada.Descricao;
                terminalViewModel.Tipo = coordenada.Tipo;
                terminalViewModel.Cor = coordenada.Cor;
                terminalViewModel.CentroLatitude = coordenada.CentroLatitude.HasValue ? coordenada.CentroLatitude.Value : 0;
                terminalViewModel.CentroLongitude = coordenada.CentroLongitude.HasValue ? coordenada.CentroLongitude.Value : 0;
                terminalViewModel.Raio = coordenada.Raio != null ? coordenada.Raio.Value : 0;

                // Scans the full row list once per unique terminal to build that terminal's
                // coordinate sequence.
                List<TerminalOV> terminaisOrdenados = terminais.Where(r => r.Codigo == coordenada.Codigo).OrderBy(x => x.Sequencia).ToList();
                if (terminaisOrdenados != null && terminaisOrdenados.Count > 0)
                {
                    terminalViewModel.Coordenadas = new List<FormaCoordenadaViewModel>();
                    foreach (TerminalOV terminal in terminaisOrdenados)
                    {
                        if (terminal.Latitude.HasValue && terminal.Longitude.HasValue)
                        {
                            FormaCoordenadaViewModel formaCoordenadaViewModel = new FormaCoordenadaViewModel
                            {
                                Latitude = ((double)terminal.Latitude.Value / 1000000),
                                Longitude = ((double)terminal.Longitude.Value / 1000000),
                            };
                            terminalViewModel.Coordenadas.Add(formaCoordenadaViewModel);
                        }
                    }
                }
                listaRetorno.Add(terminalViewModel);
            }

            return listaRetorno.OrderBy(r => r.Descricao).ToList();
        }

        private List<TerminalViewModel> GetCoordenadasPontos(List<PontoOnibusCoordenadasOV> terminais, List<PontoOnibusCoordenadasOV> terminaisCoordenadas)
        {
            List<TerminalViewModel> listaRetorno = new List<TerminalViewModel>();
            foreach (var coordenada in terminaisCoordenadas)
            {
                // Same construction as GetCoordenadasTerminais, except the centre coordinates are
                // cast to int here.
                TerminalViewModel terminalViewModel = new TerminalViewModel()
                {
                    Codigo = coordenada.Codigo,
                    CodigoGrupoEntidade = coordenada.CodigoGrupoEntidade,
                    Descricao = coordenada.Descricao,
                    CentroLatitude = coordenada.CentroLatitude != null ? (int)coordenada.CentroLatitude : 0,
                    CentroLongitude = coordenada.CentroLongitude != null ? (int)coordenada.CentroLongitude : 0,
                    Raio = coordenada.Raio != null ? coordenada.Raio.Value : 0,
                    Tipo = coordenada.Tipo,
                    Cor = coordenada.Cor
                };

                // Rows sharing the stop's Codigo give its coordinates in Sequencia order, scaled
                // by 1,000,000 as for terminals.
                List<PontoOnibusCoordenadasOV> terminaisOrdenados = terminais.Where(r => r.Codigo == coordenada.Codigo).OrderBy(x => x.Sequencia).ToList();
                if (terminaisOrdenados != null && terminaisOrdenados.Count > 0)
                {
                    terminalViewModel.Coordenadas = new List<FormaCoordenadaViewModel>();
                    foreach (PontoOnibusCoordenadasOV terminal in terminaisOrdenados)
                    {
                        if (terminal.Latitude.HasValue && terminal.Longitude.HasValue)
                        {
                            FormaCoordenadaViewModel formaCoordenadaViewModel = new FormaCoordenadaViewModel
                            {
                                Latitude = ((double)terminal.Latitude.Value / 1000000),
                                Longitude = ((double)terminal.Longitude.Value / 1000000),
                            };
                            terminalViewModel.Coordenadas.Add(formaCoordenadaViewModel);
                        }
                    }
                }
                listaRetorno.Add(terminalViewModel);
            }

            return listaRetorno.OrderBy(r => r.Descricao).ToList();
        }

        /// <summary>
        /// Gives each link a new rotogram list, filled from the rotogram codes on its itineraries.
        /// A code appears at most once per link, and codes not found among the line's rotograms are
        /// skipped. The restriction times are truncated to hour and minute as TimeSpan, the same
        /// way as the link tolerances.
        /// </summary>
        private void VincularRotogramasEnlaces(EditorLinhaViewModel objGestaoLinhaViewModel, LinhaOV objLinha)
        {
            Mapper.CreateMap<Rotograma, LinhaRotogramaViewModel>()
                .ForMember(x => x.RestricaoDe, opt => opt.Ignore())
                .ForMember(x => x.RestricaoAte, opt => opt.Ignore());

            foreach (EnlaceViewModel enlace in objGestaoLinhaViewModel.Enlaces)
            {
                enlace.Rotogramas = new List<LinhaRotogramaViewModel>();

                foreach (LinhaItinerarioViewModel itinerario in enlace.Itinerarios)
                {
                    if (itinerario.CodigoRotograma.HasValue)
                    {
                        Rotograma rotograma = objLinha.Rotogramas.FirstOrDefault(r => r.Codigo == itinerario.CodigoRotograma.Value);
                        if (rotograma != null)
                        {
                            // Several itineraries of one link can point to the same rotogram, so
                            // it is added only once.
                            if (!enlace.Rotogramas.Exists(r => r.Codigo == rotograma.Codigo))
                            {
                                LinhaRotogramaViewModel model = rotograma.MapearPara<LinhaRotogramaViewModel>();
                                if (rotograma.RestricaoDe.HasValue)
                                    model.RestricaoDe = new TimeSpan(rotograma.RestricaoDe.Value.Hour, rotograma.RestricaoDe.Value.Minute, 0);
                                if (rotograma.RestricaoAte.HasValue)
                                    model.RestricaoAte = new TimeSpan(rotograma.RestricaoAte.Value.Hour, rotograma.RestricaoAte.Value.Minute, 0);
                                enlace.Rotogramas.Add(model);
                            }
                        }
                    }
                }

            }

        }

        /// <summary>
        /// Adds rotograms referenced by detour points to each link's existing list, creating the
        /// list if it is missing. Codes already added from itineraries or from earlier points are
        /// skipped, and restrictions are truncated to hour and minute.
        /// </summary>
        private void VincularRotogramasDesvios(EditorLinhaViewModel objGestaoLinhaViewModel, LinhaOV objLinha)
        {
            foreach (EnlaceViewModel enlace in objGestaoLinhaViewModel.Enlaces)
            {
                if (enlace.Desvios != null && enlace.Desvios.Count() > 0)
                {
                    if (enlace.Rotogramas == null)
                        enlace.Rotogramas = new List<LinhaRotogramaViewModel>();
                    foreach (DesvioViewModel desvio in enlace.Desvios)
                    {
                        if (desvio.ListaPontos != null)
                        {
                            foreach (PontosDesvioViewModel ponto in desvio.ListaPontos)
                            {
                                if (ponto.CodigoRotograma.HasValue)
                                {
                                    Rotograma rotograma = objLinha.Rotogramas.FirstOrDefault(r => r.Codigo == ponto.CodigoRotograma.Value);

                                    if (rotograma != null)
                                    {
                                        if (!enlace.Rotogramas.Exists(r => r.Codigo == rotograma.Codigo))
                                        {
                                            var obj = rotograma.MapearPara<LinhaRotogramaViewModel>();
                                            if (rotograma.RestricaoDe.HasValue)
                                                obj.RestricaoDe = new TimeSpan(rotograma.RestricaoDe.Value.Hour, rotograma.RestricaoDe.Value.Minute, 0);
                                            if (rotograma.RestricaoAte.HasValue)
                                                obj.RestricaoAte = new TimeSpan(rotograma.RestricaoAte.Value.Hour, rotograma.RestricaoAte.Value.Minute, 0);
                                            enlace.Rotogramas.Add(obj);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

        }
    }
}
