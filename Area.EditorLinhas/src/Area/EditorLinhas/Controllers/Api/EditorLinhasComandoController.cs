/*
 * Saves a line posted from the editor. Post hands the view model to SalvarLinha, which builds a
 * LinhaOV through GetObjetoValorLinha and sends it to the injected IEditorLinhasComandoServico, as
 * a new record when Codigo is 0 and as an update otherwise. While the LinhaOV is built, each
 * enlace's itinerary points get their distance to the last point and a percentage of the total,
 * and its PontosOnibus copy those values from the nearest itinerary point. On success the returned
 * entity is mapped back to LinhaEditarViewModel with a message, and an optional screenshot is
 * generated. AutoMapper maps are registered on the static Mapper, one in the constructor and one
 * lazily under a static lock.
 */
using AutoMapper;
using Contexto.EditorLinhas.Entidades;
using Dominio.EditorLinhas;
using InfraEstrutura;
using InfraEstrutura.Acesso;
using InfraEstrutura.Util;
using Posicao = InfraEstrutura.Util.Posicao;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Http;
using System.Web.Security;
using Dominio.EditorLinhas.Contratos.Aplicacao;
using Dominio.EditorLinhas.ObjetoValor;
using Area.EditorLinhas.ViewModel.Configuracao;
using Aplicacao.Geral;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Area.EditorLinhas.Controllers.Api
{
    /// <summary>
    /// Controller responsavel pelas ações da criação e edição de Linhas
    /// </summary>
    public class EditorLinhasComandoController : ApiController
    {
        #region Atributos

        /// <summary>
        /// Comando para inclusão/alteração do modelo
        /// </summary>
        private readonly IEditorLinhasComandoServico _comando;

        /// <summary>
        /// Guarda a criação única do mapa de pontos de ônibus
        /// </summary>
        private static readonly object _mapaPontoOnibusLock = new object();

        /// <summary>
        /// Static, so it is shared by every controller instance and every request. It is read and
        /// set only inside the lock on _mapaPontoOnibusLock, because enlaces reach that code in
        /// parallel.
        /// </summary>
        private static bool _mapaPontoOnibusCriado;

        #endregion

        #region Construtores

        /// <summary>
        /// Construtor obrigatorio para IoC
        /// </summary>
        /// <param name="comando">Serviço de Comando / ação de Inclusão / Alteração</param>
        public EditorLinhasComandoController(IEditorLinhasComandoServico comando)
        {
            _comando = comando;

            // Registers the Linha to LinhaEditarViewModel map on the static Mapper each time a
            // controller is constructed. A flag maps to true only for the exact string "T", so
            // "F", null or any other value gives false. A missing Vigencia date becomes an empty
            // string, and a present one becomes day/month/year with 24-hour time.
            // GetObjetoValorLinha later parses that text back.
            Mapper.CreateMap<Linha, LinhaEditarViewModel>()
                        .ForMember(dest => dest.CriarItinerarioAutomatico, orig => orig.MapFrom(src => "T".Equals(src.CriarItinerarioAutomatico)))
                        .ForMember(dest => dest.CriarPontoOnibusAutomatico, orig => orig.MapFrom(src => "T".Equals(src.CriarPontoOnibusAutomatico)))
                        .ForMember(dest => dest.HomologarPontoOnibusAutomatico, orig => orig.MapFrom(src => "T".Equals(src.HomologarPontoOnibusAutomatico)))
                        .ForMember(dest => dest.AtivoANTT, orig => orig.MapFrom(src => "T".Equals(src.AtivoANTT)))
                        .ForMember(dest => dest.VigenciaDe, orig => orig.MapFrom(src => !src.VigenciaDe.HasValue ? string.Empty : src.VigenciaDe.Value.ToString("dd/MM/yyyy HH:mm:ss")))
                        .ForMember(dest => dest.VigenciaAte, orig => orig.MapFrom(src => !src.VigenciaAte.HasValue ? string.Empty : src.VigenciaAte.Value.ToString("dd/MM/yyyy HH:mm:ss")))
                        .ForMember(dest => dest.TipoComboio, orig => orig.MapFrom(src => Convert.ToInt32(src.TipoComboio)));
        }

        #endregion

        #region Controller

        public IEnumerable<string> Get()
        {
            return new string[] { "value1", "value2" };
        }

        public string Get(int id)
        {
            return "value";
        }

        /// <summary>
        /// Ação padrão Post do verbo http
        /// Salvar / Inclusão do Registro e alteração
        /// </summary>
        /// <param name="value">Objeto de interface</param>
        public object Post([FromBody]LinhaEditarViewModel value)
        {
            // SalvarLinha returns null when the body did not bind to a view model, and that falls
            // through to the error branch below.
            var respostaSalvarLinha = SalvarLinha(value);

            if (respostaSalvarLinha != null && respostaSalvarLinha.Sucesso)
            {
                // The command's Objeto is converted to the Linha entity through ToJson and then
                // FromJson. Codigo and Codigoempresa are therefore read from what the service
                // returned, not from the request, which for a new line still carries Codigo 0.
                var linha = respostaSalvarLinha.Objeto.ToJson().FromJson<Contexto.EditorLinhas.Entidades.Linha>();

                if (!string.IsNullOrWhiteSpace(value.ScreenShot))
                {
                    // SourceController is built with only the command service, and its other two
                    // constructor arguments are null. The using block disposes it right after the
                    // screenshot.
                    using (var sourceController = new SourceController(null, _comando, null))
                    {
                        sourceController.GerarScreenshotStaticMap(value.ScreenShot, linha.Codigoempresa, linha.Codigo);
                    }
                }

                var linhaSalva = linha.MapearPara<LinhaEditarViewModel>();

                // The message is chosen from the request's Codigo, not the saved one. A value of 0
                // means the record was just created, and any other value means it was updated.
                linhaSalva.Mensagem = value.Codigo.Equals(0) ? Dominio.EditorLinhas.App_GlobalResources.EditorLinhas.RespostaSalvarLinhaSucesso : Dominio.EditorLinhas.App_GlobalResources.EditorLinhas.RespostaAtualizarLinhaSucesso;

                return new { linha = linhaSalva, isSalvo = true };
            }
            else
            {
                // A null response and a failed command with no MensagemErro both fall back to the
                // generic save-error resource.
                return new { mensagem = (respostaSalvarLinha != null ? respostaSalvarLinha.MensagemErro : null) ?? Dominio.EditorLinhas.App_GlobalResources.EditorLinhas.RespostaSalvarLinhaErro, isSalvo = false };
            }
        }

        public void Put(int id, [FromBody]string value)
        {
        }

        public void Delete(int id)
        {
        }
        #endregion

        #region Métodos Auxiliares

        /// <summary>
        /// Método responsável por salvar a linha
        /// Recebe o objeto com os dados a serem gravados, seta os valores no objetoOV.
        /// Chama a interface IEditorLinhasComandoServico e adiciona o objeto.
        /// </summary>
        /// <param name="objLinhaEditarViewModel"></param>
        private RespostaComando SalvarLinha(LinhaEditarViewModel objLinhaEditarViewModel)
        {
            if (objLinhaEditarViewModel != null)
            {
                // The as cast yields null when the current membership user is not a
                // UsuarioMembership.
                var usuario = Membership.GetUser() as UsuarioMembership;
                var linha = this.GetObjetoValorLinha(objLinhaEditarViewModel);

                linha.Codigoempresa = usuario.CodigoEmpresa;

                // Codigo 0 marks a new line. Any other value is taken as the key of an existing
                // line to update, and the user code is passed with the update, or 0 when there is
                // no user.
                if (objLinhaEditarViewModel.Codigo.Equals(0))
                {
                    return _comando.SalvarLinha(linha);
                }
                else
                {
                    return _comando.AtualizarLinha(linha, (usuario != null ? usuario.CodigoUsuario : 0));
                }
            }

            return null;
        }

        /// <summary>
        /// Método que instancia um objeto do tipo LinhaOV e chama os métodos que setam os valores na OV.
        /// </summary>
        /// <param name="objLinhaEditarViewModel"></param>
        /// <returns></returns>
        private LinhaOV GetObjetoValorLinha(LinhaEditarViewModel objLinhaEditarViewModel)
        {
            LinhaOV objLinhaOV = new LinhaOV();
            objLinhaOV.Codigo = objLinhaEditarViewModel.Codigo;
            objLinhaOV.Descricao = objLinhaEditarViewModel.Descricao;
            objLinhaOV.Identificador = objLinhaEditarViewModel.Identificador;

            // ValidaValoresEnlace runs on the enlaces in parallel through PLINQ ForAll, which
            // returns only when all have finished. Their order is not defined, so each call must
            // touch only its own enlace plus the lock-guarded static map.
            if (objLinhaEditarViewModel.LinhasEnlaces != null && objLinhaEditarViewModel.LinhasEnlaces.Count > 0)
            {
                objLinhaEditarViewModel.LinhasEnlaces.AsParallel().ForAll(x => ValidaValoresEnlace(x));
                objLinhaOV.Enlaces = objLinhaEditarViewModel.LinhasEnlaces.ToList();
                // Correção dos valores de tolerancia incorretos
                setaValoresToleranciaEnlace(objLinhaEditarViewModel.LinhasEnlaces);
            }

            DateTime date = DateTime.Now;

            // TryParse uses the server's current culture. An empty or unparseable VigenciaAte or
            // VigenciaDe leaves the property unset instead of throwing. The DateTime.Now start
            // value of date is never used, since TryParse always overwrites it.
            if (DateTime.TryParse(objLinhaEditarViewModel.VigenciaAte, out date))
                objLinhaOV.VigenciaAte = date;

            if (DateTime.TryParse(objLinhaEditarViewModel.VigenciaDe, out date))
                objLinhaOV.VigenciaDe = date;

            // New and updated lines are both written as not deleted and not updated. Booleans from
            // the view model become "T" or "F", the reverse of the constructor's map.
            objLinhaOV.Apagado = "F";
            objLinhaOV.TipoComboio = objLinhaEditarViewModel.TipoComboio.ToString();
            objLinhaOV.Atualizado = "F";

            objLinhaOV.AtivoANTT = objLinhaEditarViewModel.AtivoANTT ? "T" : "F";
            objLinhaOV.Ativo = objLinhaEditarViewModel.IsAtiva ? "T" : "F";
            objLinhaOV.DataUltimaAlteracao = DateTime.Now;

            // Runs last because it replaces LinhasEntidades on the same LinhaOV.
            SetLinhasEntidades(objLinhaEditarViewModel, objLinhaOV);
            return objLinhaOV;
        }

        /// <summary>
        /// Rebuilds an enlace's itinerary from EnlacesItinerarios. DistanciaTotal is the sum of the
        /// legs between points ordered by Sequencia, and each new LinhaEnlaceItinerario gets its
        /// distance to the last point and its share of the total. With no itinerary points nothing
        /// is changed, and the enlace's PontosOnibus also get no distances.
        /// </summary>
        private void ValidaValoresEnlace(LinhaEnlaceOV enlace)
        {
            if (enlace.EnlacesItinerarios != null && enlace.EnlacesItinerarios.Count > 0)
            {
                // Scratch positions that every distance call for this enlace overwrites;
                // objPosicao1 is later reused for bus stop coordinates. Being local to this call,
                // they are never shared between parallel enlaces.
                Posicao objPosicao1 = new Posicao();
                Posicao objPosicao2 = new Posicao();

                enlace.DistanciaTotal = this.CalcularDistanciaTotalItinerario(enlace.EnlacesItinerarios
                                                                                    .OrderBy(r => r.Sequencia).ToList(),
                                                                            objPosicao1, objPosicao2);

                var listaPontos = new List<LinhaEnlaceItinerario>();

                // Points are visited in the order received, not by Sequencia, so
                // LinhasEnlacesItinerarios keeps the incoming order. Each point is located in the
                // sorted list by its Sequencia.
                foreach (var ponto in enlace.EnlacesItinerarios)
                {
                    var pontoItinerario = new LinhaEnlaceItinerario();
                    pontoItinerario.Latitude = ponto.Latitude;
                    pontoItinerario.Longitude = ponto.Longitude;
                    pontoItinerario.Sequencia = ponto.Sequencia;
                    pontoItinerario.Codigo = ponto.Codigo;
                    pontoItinerario.Distancia = this.CalcularDistanciaPontoItinerario(ponto,
                                                                                    enlace.EnlacesItinerarios.OrderBy(r => r.Sequencia).ToList(),
                                                                                    objPosicao1, objPosicao2);
                    this.CalcularDistanciaPercentualPontoItinerario(pontoItinerario, enlace.DistanciaTotal.Value);

                    listaPontos.Add(pontoItinerario);
                }

                // SetarDistanciaPontosOnibus reads LinhasEnlacesItinerarios, so this assignment
                // must come first.
                enlace.LinhasEnlacesItinerarios = listaPontos.ToArray();

                //SETAR DISTANCIA PONTOS DE ONIBUS NOS ITINERARIOS
                if (enlace.PontosOnibus != null && enlace.PontosOnibus.Count > 0)
                {
                    // This leaves the LinhaEnlace back-reference of each mapped stop unset. The
                    // map is defined only once, under a lock shared by all enlaces.
                    lock (_mapaPontoOnibusLock)
                    {
                        if (!_mapaPontoOnibusCriado)
                        {
                            Mapper.CreateMap<PontoOnibusOV, LinhaEnlacePontoOnibus>().ForMember(x => x.LinhaEnlace, opt => opt.Ignore());
                            _mapaPontoOnibusCriado = true;
                        }
                    }
                    // Runs before the mapping below so that the Distancia values set on each
                    // PontoOnibusOV are carried into LinhaEnlacePontoOnibus.
                    SetarDistanciaPontosOnibus(enlace, objPosicao1);

                    enlace.LinhasEnlacesPontosOnibus = enlace.PontosOnibus.MapearListaPara<LinhaEnlacePontoOnibus>().ToArray();
                }
            }
        }

        /// <summary>
        /// Método que seta os valores da lista de entidades na Linha OV
        /// </summary>
        /// <param name="objLinhaEditarViewModel"></param>
        /// <param name="objLinhaOV"></param>
        private void SetLinhasEntidades(LinhaEditarViewModel objLinhaEditarViewModel, LinhaOV objLinhaOV)
        {
            // Terminals and bus stops both end up in one LinhasEntidades array. When neither list
            // has items, the array is empty rather than null.
            var listaEntidades = new List<LinhaEntidadeOV>();

            if (objLinhaEditarViewModel.Terminais != null && objLinhaEditarViewModel.Terminais.Count > 0)
            {
                foreach (LinhaEntidadeViewModel objTerminalOV in objLinhaEditarViewModel.Terminais)
                {
                    // The terminal view model itself is changed: its boolean fields are written
                    // into the "T"/"F" string fields before MapearPara copies it.
                    objTerminalOV.Apagado = objTerminalOV.IsApagado ? "T" : "F";
                    objTerminalOV.PossuiPontoControle = objTerminalOV.HasPossuiPontoControle ? "T" : "F";
                    objTerminalOV.PossuiRegraSentido = "F";//Deprecado, primeiro fase não utilizado.

                    var linhaEntidade = objTerminalOV.MapearPara<LinhaEntidadeOV>();
                    listaEntidades.Add(linhaEntidade);
                }
            }

            if (objLinhaEditarViewModel.PontosOnibus != null && objLinhaEditarViewModel.PontosOnibus.Count > 0)
            {
                // Distinct relies on the equality of LinhaEntidadeViewModel, so only entries equal
                // under that comparison are dropped. Each remaining stop keeps just Codigo and
                // CodigoGrupoEntidade, with every flag set to "F".
                foreach (LinhaEntidadeViewModel pontoOnibus in objLinhaEditarViewModel.PontosOnibus.Distinct())
                {
                    listaEntidades.Add(new LinhaEntidadeOV()
                    {
                        Apagado = "F",
                        Codigo = pontoOnibus.Codigo,
                        CodigoGrupoEntidade = pontoOnibus.CodigoGrupoEntidade,
                        PossuiPontoControle = "F",
                        PossuiRegraSentido = "F",
                    });
                }
            }

            objLinhaOV.LinhasEntidades = listaEntidades.ToArray();
        }

        /// <summary>
        /// Each non-null tolerance is passed through Convert.ToDateTime and stored back, and null
        /// ones stay null. A value that cannot be converted throws and aborts the save. This runs
        /// after the enlaces have already gone through ValidaValoresEnlace.
        /// </summary>
        private void setaValoresToleranciaEnlace(List<LinhaEnlaceOV> listaEnlaces)
        {
            foreach (var enlace in listaEnlaces)
            {
                if (enlace.ToleranciaChegadaAdiantada != null)
                    enlace.ToleranciaChegadaAdiantada = Convert.ToDateTime(enlace.ToleranciaChegadaAdiantada);
                
                if (enlace.ToleranciaChegadaAtrasada != null)
                    enlace.ToleranciaChegadaAtrasada = Convert.ToDateTime(enlace.ToleranciaChegadaAtrasada);

                if (enlace.ToleranciaSaidaAdiantada != null)
                    enlace.ToleranciaSaidaAdiantada = Convert.ToDateTime(enlace.ToleranciaSaidaAdiantada);

                if (enlace.ToleranciaSaidaAtrasada != null)
                    enlace.ToleranciaSaidaAtrasada = Convert.ToDateTime(enlace.ToleranciaSaidaAtrasada);
            }
        }

        /// <summary>
        /// Método responsável por calcular a distancia do ponto atual e o proximo ponto do itinerario
        /// </summary>
        /// <param name="objItinerario"></param>
        /// <param name="itinerarios"></param>
        /// <param name="objPosicao1"></param>
        /// <param name="objPosicao2"></param>
        /// <returns></returns>
        private int CalcularDistanciaPontoItinerario(ItinerarioEnlaceOV objItinerario, List<ItinerarioEnlaceOV> itinerarios, Posicao objPosicao1, Posicao objPosicao2)
        {
            // Returns the distance from the given point to the last point of the sorted list. It
            // walks backwards from the end, adding each leg until it reaches the leg that starts
            // at the given point. Example with Sequencia 1 to 4 at indices 0 to 3 and the point at
            // Sequencia 2: i=3 adds leg 2→3, then i=2 adds leg 1→2 and stops, because index 1 is
            // the point. The last point gives 0, and the first point gives the whole route, since
            // the loop also stops at index 0.
            double distancia = 0;

            // Last() throws on an empty list; the caller passes only enlaces that have itinerary
            // points.
            if (objItinerario.Sequencia != itinerarios.Last().Sequencia)
            {
                for (int i = itinerarios.Count - 1; i > 0; i--)
                {
                    //Limpa a posição com os dados do ponto de atual
                    if (itinerarios[i].Sequencia == objItinerario.Sequencia)
                    {
                        // Dividing by 1,000,000 turns the stored integer coordinates into
                        // fractional values, e.g. -23550520 becomes -23.55052, before the leg is
                        // measured.
                        objPosicao1.Latitude = (objItinerario.Latitude / 1000000.0);
                        objPosicao1.Longitude = (objItinerario.Longitude / 1000000.0);
                        objPosicao2.Latitude = itinerarios[i + 1].Latitude / 1000000.0;
                        objPosicao2.Longitude = itinerarios[i + 1].Longitude / 1000000.0;

                        distancia += DistanciaGPS.LeiCosenos(objPosicao1, objPosicao2);
                        break;
                    }

                    int indiceAnterior = i - 1;

                    //Limpa a posição com os dados do ponto de atual
                    objPosicao1.Latitude = (itinerarios[indiceAnterior].Latitude / 1000000.0);
                    objPosicao1.Longitude = (itinerarios[indiceAnterior].Longitude / 1000000.0);
                    objPosicao2.Latitude = itinerarios[i].Latitude / 1000000.0;
                    objPosicao2.Longitude = itinerarios[i].Longitude / 1000000.0;

                    distancia += DistanciaGPS.LeiCosenos(objPosicao1, objPosicao2);

                    if (itinerarios[indiceAnterior].Sequencia == objItinerario.Sequencia || indiceAnterior == 0)
                    {
                        break;
                    }
                }
            }

            // Convert.ToInt32 rounds to the nearest integer, with halves going to the even number:
            // 1234.5 becomes 1234 and 1235.5 becomes 1236.
            return Convert.ToInt32(distancia);
        }

        /// <summary>
        /// Método responsável por calcular a distancia percorrida e total do itinerario da linha
        /// </summary>
        /// <param name="itinerarios"></param>
        /// <param name="objPosicao1"></param>
        /// <param name="objPosicao2"></param>
        /// <returns></returns>
        private int CalcularDistanciaTotalItinerario(List<ItinerarioEnlaceOV> itinerarios, Posicao objPosicao1, Posicao objPosicao2)
        {
            // Adds the leg from each point to the next one in the sorted list. The point whose
            // Sequencia equals the last one's is skipped, which also keeps i+1 inside the list. If
            // several points share that last Sequencia, each of them is skipped and its leg is not
            // counted.
            double distanciaTotal = 0;

            //CALCULO DA DIST TOTAL
            for (int i = 0; i < itinerarios.Count; i++)
            {
                if (itinerarios[i].Sequencia != itinerarios.Last().Sequencia)
                {
                    //Limpa a posição com os dados do ponto de atual
                    objPosicao1.Latitude = itinerarios[i].Latitude / 1000000.0;
                    objPosicao1.Longitude = itinerarios[i].Longitude / 1000000.0;
                    objPosicao2.Latitude = itinerarios[i + 1].Latitude / 1000000.0;
                    objPosicao2.Longitude = itinerarios[i + 1].Longitude / 1000000.0;

                    distanciaTotal += DistanciaGPS.LeiCosenos((objPosicao1), (objPosicao2));
                }
            }

            return Convert.ToInt32(distanciaTotal);
        }
        /// <summary>
        /// Método responsável por calcular a distancia percentual do ponto do itinerario da linha
        /// </summary>
        /// <param name="ponto"></param>
        /// <param name="distanciaTotal"></param>
        private void CalcularDistanciaPercentualPontoItinerario(LinhaEnlaceItinerario ponto, int distanciaTotal)
        {
            // Set only when the point has a distance and the total is positive, so a zero-length
            // route leaves DistanciaPercentual unset instead of dividing by zero. Example:
            // Distancia 250 on a total of 1000 gives 25.
            if (ponto.Distancia != null && distanciaTotal > 0)
            {
                ponto.DistanciaPercentual = (float)(Convert.ToDouble(ponto.Distancia.Value) / Convert.ToDouble(distanciaTotal) * 100);
            }
        }

        private void SetarDistanciaPontosOnibus(LinhaEnlaceOV enlace, IPosicao posicaoPontoOnibus)
        {
            // Gives each bus stop the Distancia and DistanciaPercentual of the itinerary point
            // nearest to it. listaPontos is built in the same sorted order as itinerarios, so the
            // index returned by EncontraPontoMaisProximo addresses the matching itinerary point. A
            // point with no latitude or longitude takes 0 for it.
            List<IPosicao> listaPontos = new List<IPosicao>();
            var itinerarios = enlace.LinhasEnlacesItinerarios.OrderBy(r => r.Sequencia).ToList();

            itinerarios.ForEach(x => listaPontos.Add(new Area.Comum.Util.Posicao(x.Latitude.GetValueOrDefault(), x.Longitude.GetValueOrDefault())));

            foreach (PontoOnibusOV pontoOnibus in enlace.PontosOnibus)
            {
                // The passed position only carries the stop's coordinates. The int casts truncate
                // any fractional part, and no division by 1,000,000 is applied here, unlike in the
                // leg distance calculations.
                posicaoPontoOnibus.Latitude = pontoOnibus.Coordenadas.Latitude;
                posicaoPontoOnibus.Longitude = pontoOnibus.Coordenadas.Longitude;
                var indicePto = DistanciaGPS.EncontraPontoMaisProximo(listaPontos, new Area.Comum.Util.Posicao((int)posicaoPontoOnibus.Latitude, (int)posicaoPontoOnibus.Longitude));
                // The nullable values are copied as they are, so a nearest point with no distance
                // or percentage leaves the stop without one too.
                pontoOnibus.Distancia = itinerarios[indicePto].Distancia == null ? null : (int?)itinerarios[indicePto].Distancia;
                pontoOnibus.DistanciaPercentual = itinerarios[indicePto].DistanciaPercentual == null ? null : (double?)itinerarios[indicePto].DistanciaPercentual;
            }

            listaPontos = null;
        }

        /// <summary>
        /// Método responsável por distincir e retornar as entidades do tipo de pontos de onibus para poder salvar no lnl.
        /// </summary>
        private List<LinhaEntidadeViewModel> listarEntidadesPontoOnibus(List<LinhaEnlaceOV> enlaces)
        {
            // Collects one view model per bus stop across all enlaces, marked as not deleted, with
            // CodigoGrupoEntidade cast to int. Enlaces with null or empty PontosOnibus add
            // nothing. The final Distinct merges entries only when LinhaEntidadeViewModel equality
            // says they are equal.
            List<LinhaEntidadeViewModel> listaEntidades = new List<LinhaEntidadeViewModel>();

            foreach (var enlace in enlaces)
            {
                if (enlace.PontosOnibus != null && enlace.PontosOnibus.Count > 0)
                {
                    enlace.PontosOnibus.ToList().ForEach(po =>
                        listaEntidades.Add(new LinhaEntidadeViewModel()
                        {
                            Apagado = "F",
                            Codigo = po.Codigo,
                            CodigoGrupoEntidade = (int)po.CodigoGrupoEntidade
                        }));
                }
            }

            return listaEntidades.Distinct().ToList();
        }
        #endregion
    }
}
