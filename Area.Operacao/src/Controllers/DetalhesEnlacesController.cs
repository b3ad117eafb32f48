/*
 * Builds a JSON description of the link segments (enlaces) between consecutive terminals of one
 * FCV, for a comma-separated set of line codes, as seen by the logged-in user. The public action
 * parses its inputs and picks one of two private overloads: a timed one when a date and both times
 * are given, and an untimed one otherwise. Both overloads load terminals and links through the
 * injected query service, keep only the terminals allowed by the user's operations and lines, and
 * match each consecutive pair of terminals to a link. Both then serialize one Planejamento per
 * requested line code. An empty string is returned when no terminal or link is found. The untimed
 * path also adds descriptions, inactive links, bus stops and colors, while the timed path first
 * narrows the terminals to a time window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using AutoMapper;
using Contexto.Comum.Entidades;
using Contexto.Operacao.Entidades;
using Dominio.Operacao.Contratos.Aplicacao;
using Dominio.Operacao.ObjetoValor;
using Newtonsoft.Json;
using Area.Operacao.Helpers;
using InfraEstrutura.Acesso;
using System.Web.Security;
using Empresa = Contexto.Comum.Entidades.Empresa;

namespace Area.Operacao.Controllers
{
    // Area.Operacao.Mapper (um namespace) esconderia AutoMapper.Mapper aqui dentro.
    using Mapper = AutoMapper.Mapper;
    [Authorize]
    [HandleError]
    public class DetalhesEnlacesController : Controller
    {
        private readonly IOperacaoConsultaServico _servicoConsulta;
        public DetalhesEnlacesController(IOperacaoConsultaServico servicoConsulta)
        {
            _servicoConsulta = servicoConsulta;
            // Registers a map in AutoMapper's static configuration, and does so again each time a
            // controller instance is built.
            Mapper.CreateMap<VeiculoAlarme, AlarmeComum>();
        }

        // GET: /DetalhesEnlaces/
        public ActionResult Index()
        {
            return View();
        }

        /// <summary>
        /// Returns JSON text rather than an ActionResult. A null codigosLinhas makes Split throw,
        /// and any item that is not an integer makes Convert.ToInt32 throw, so "12,,3" fails on the
        /// empty middle item.
        /// </summary>
        public string EnlacesTerminaisList(int fcv, string codigosLinhas, string data, string horarioDe, string horarioAte)
        {
            var ret = string.Empty;

            var listacodigosLinhas = codigosLinhas.Split(',');
            var codigoLinha = listacodigosLinhas?.Select(s => Convert.ToInt32(s)).ToList();

            if (codigoLinha == null)
                return string.Empty;

            // The timed overload is used only when all three strings are non-empty. If any one is
            // missing, the date and times are ignored together.
            if (!string.IsNullOrEmpty(data) && !string.IsNullOrEmpty(horarioDe) && !string.IsNullOrEmpty(horarioAte))
            {
                var de = DateTime.MinValue;
                var ate = DateTime.MaxValue;
                // When parsing fails, TryParse overwrites the initial value with
                // DateTime.MinValue. The MaxValue given to ate therefore does not survive a failed
                // parse.
                DateTime.TryParse(data + " " + horarioDe, out de);
                DateTime.TryParse(data + " " + horarioAte, out ate);

                ret = EnlacesTerminaisList(codigoLinha, fcv, de, ate);
            }
            else
                ret = EnlacesTerminaisList(codigoLinha, fcv);

            return ret;
        }

        /// <summary>
        /// Untimed path. It takes the active links covering the FCV's terminal sequence, names each
        /// one after its start and end terminals, and attaches deviations, stops and colors per
        /// line.
        /// </summary>
        private string EnlacesTerminaisList(List<int> codigoLinha, int codigoFcv)
        {
            // The cast gives null for other membership user types, and the next line would then
            // throw. The later null check on usuarioLogado comes after that dereference.
            var usuarioLogado = Membership.GetUser() as UsuarioMembership;
            var linhasUsuario = usuarioLogado.LinhasUsuario.Select(e => e.CodigoLinha);
            var enlaces = _servicoConsulta.CarregarEnlacesPorListaCodigoLinhasFcv(codigoLinha);
            var fcv = _servicoConsulta.CarregarFcv(codigoFcv, false);

            //Pegando os enlaces inativos do FCV.
            var enlacesInativos = enlaces.Where(e =>
                "F".Equals(e.Ativo) && e.LinhasEnlacesItinerarios.Count > 0 &&
                e.VigenciaAte >= fcv.DataExecucao && e.VigenciaDe <= fcv.DataExecucao);

            //Pegando apenas os enlaces ativos.

            enlaces = enlaces.Where(e => "T".Equals(e.Ativo)).ToList();

            // Only active links ("T") reach the matching step. With none, the method returns an
            // empty string.
            if (enlaces != null && enlaces.Count > 0)
            {
                var enlacesFiltrados = new List<LinhaEnlace>();
                var enlacesDesvios = new List<EnlaceDesvio>();
                // Deviations of all active links are pooled here. They are split per line later
                // through each deviation's own LinhaEnlace.
                enlaces.ForEach(e => enlacesDesvios.AddRange(e.EnlacesDesvios?.ToList() ?? new List<EnlaceDesvio>()));
                // terminaisOperacao starts as the same list as terminais, sorted by Codigo. The
                // filters below replace it with new lists and leave terminais whole.
                var terminais = fcv.Terminais.OrderBy(t => t.Codigo).ToList();
                var terminaisOperacao = terminais;

                if (usuarioLogado != null && usuarioLogado.VeiculosOperacoes != null)
                {
                    var listaOperacoesUsuario = usuarioLogado.VeiculosOperacoes.Select(vo => vo.Key).ToList();

                    if (listaOperacoesUsuario != null && listaOperacoesUsuario.Count() > 0)
                    {
                        // Keeps a terminal when its operation is one of the user's operation keys,
                        // or when it has no operation, or when its operation is 0.
                        terminaisOperacao = terminais.Where(t => ((t.CodigoOperacao.HasValue && listaOperacoesUsuario.Contains(t.CodigoOperacao.Value)) || !t.CodigoOperacao.HasValue || t.CodigoOperacao.Value == 0)).ToList();
                    }
                }

                // Decided from the first terminal of the unfiltered list, so the FCV must have at
                // least one terminal. A blank or "0" itinerary identifier means results are sorted
                // by description and identifiers are blanked.
                var ordenarPorDescricao = string.IsNullOrWhiteSpace(terminais[0].IdentificadorItinerario) ||
                                          terminais[0].IdentificadorItinerario.Equals("0");

                if (linhasUsuario.Count() > 0)
                {
                    // Terminals with a null CodigoLinha throw here whenever the user has assigned
                    // lines.
                    terminaisOperacao = terminaisOperacao.Where(c => linhasUsuario.Contains(c.CodigoLinha.Value)).ToList();
                }

                //Pegando os enlaces, procurando no backlog com os terminais "FIM" e "INICIO".
                for (var i = 0; i < terminaisOperacao.Count() - 1; i++)
                {
                    // For terminals A, B, C the pairs tried are A>B and B>C. With fewer than two
                    // terminals the loop does not run, and nothing is serialized beyond empty
                    // per-line entries. The first search also requires the start terminal's line,
                    // and a blank or "0" itinerary identifier matches any link identifier.
                    var enlace =
                        enlaces.FirstOrDefault(
                            e =>
                                (string.IsNullOrWhiteSpace(terminaisOperacao[i].IdentificadorItinerario) ||
                                 terminaisOperacao[i].IdentificadorItinerario.Equals("0") ||
                                 e.Identificador.Equals(terminaisOperacao[i].IdentificadorItinerario)) &&
                                e.CodigoGrupoEntidadeIni.Equals(terminaisOperacao[i].CodigoGrupoEntidade) &&
                                e.CodigoGrupoEntidadeFim.Equals(terminaisOperacao[i + 1].CodigoGrupoEntidade) &&
                                e.CodigoLinha.Equals(terminaisOperacao[i].CodigoLinha));

                    // The fallback repeats the first search without the line condition, so a link
                    // from another requested line can match the pair.
                    if (enlace == null)
                    {
                        //processar da maneira antiga.
                        enlace = enlaces.FirstOrDefault(
                            e =>
                                (string.IsNullOrWhiteSpace(terminaisOperacao[i].IdentificadorItinerario) ||
                                 terminaisOperacao[i].IdentificadorItinerario.Equals("0") ||
                                 e.Identificador.Equals(terminaisOperacao[i].IdentificadorItinerario)) &&
                                e.CodigoGrupoEntidadeIni.Equals(terminaisOperacao[i].CodigoGrupoEntidade) &&
                                e.CodigoGrupoEntidadeFim.Equals(terminaisOperacao[i + 1].CodigoGrupoEntidade));
                    }

                    // A link matched by more than one pair is added only once.
                    if (enlace != null && !enlacesFiltrados.Contains(enlace))
                        enlacesFiltrados.Add(enlace);
                }

                //Atribuindo as descrições dos enlaces encontrados.
                enlacesFiltrados.AsParallel().ForAll(enlace =>
                {
                    // Each link is changed by only one worker. The terminal lists are only read,
                    // so the parallel loop does not share written state.
                    var terminalIni =
                        terminaisOperacao.Where(t => t.CodigoGrupoEntidade == enlace.CodigoGrupoEntidadeIni)
                            .FirstOrDefault();
                    var terminalFim =
                        terminaisOperacao.Where(t => t.CodigoGrupoEntidade == enlace.CodigoGrupoEntidadeFim)
                            .FirstOrDefault();

                    enlace.Identificador = ordenarPorDescricao ? string.Empty : enlace.Identificador;

                    // Example: terminals "Centro" and "Bairro" give "Centro > Bairro". With only
                    // one terminal found, its description is used alone, and with neither found
                    // the value is "N/A".
                    if (terminalIni != null && terminalFim != null)
                        enlace.Descricao = $"{terminalIni.DescricaoTerminal} > {terminalFim.DescricaoTerminal}";
                    else if (terminalIni != null)
                        enlace.Descricao = terminalIni.DescricaoTerminal;
                    else if (terminalFim != null)
                        enlace.Descricao = terminalFim.DescricaoTerminal;
                    else
                        enlace.Descricao = "N/A";
                });

                // Sorting happens after the parallel step so that the order of the output does not
                // depend on thread scheduling.
                enlacesFiltrados = ordenarPorDescricao
                    ? enlacesFiltrados.OrderBy(e => e.Descricao).ToList()
                    : enlacesFiltrados.OrderBy(e => e.Identificador).ToList();
                // enlacesInativos is a deferred query over the loaded list. The same objects come
                // back each time it is enumerated, so this fallback identifier is still present
                // when the query is enumerated again during serialization.
                enlacesInativos.Each(el => el.Identificador = el.Identificador ?? el.Descricao);

                var enlacesCodigos = enlacesFiltrados.Select(e => e.Codigo).ToList();

                var pontos = _servicoConsulta.CarregarPontosOnibusPorEnlaces(enlacesCodigos).ToList();

                var listaItinerario = new List<Planejamento>();

                //Pegando todos os ítinerários atuais da linha de acordo com o backlog em questão.
                codigoLinha.Each(e => listaItinerario.Add(new Planejamento()
                {
                    Enlaces = enlacesFiltrados.Where(w => w.CodigoLinha.Value == e).ToList(),
                    Desvios = enlacesDesvios.Where(w => w.LinhaEnlace.CodigoLinha.Value == e).ToList(),
                    PontosOnibus = pontos.Where(w => w.CodigoLinha == e).ToList(),
                    CorEnlace = HelperPlanejamento.GetCorPorEnlaceIndice(e),
                    CorDesvio = HelperPlanejamento.GetCorPorDesvioIndice(e),
                    EnlacesInativos = enlacesInativos
                }));

                // ReferenceLoopHandling.Ignore skips back-references between entities instead of
                // failing. DefaultValueHandling.Ignore leaves null and default-valued members out
                // of the JSON.
                return JsonConvert.SerializeObject(listaItinerario, Formatting.None, new JsonSerializerSettings
                {
                    ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                    DefaultValueHandling = DefaultValueHandling.Ignore
                });
            }

            return string.Empty;
        }

        /// <summary>
        /// Timed path. Terminals are limited to a window around de..ate, and the per-line entries
        /// hold only links and deviations.
        /// </summary>
        private string EnlacesTerminaisList(List<int> codigosLinhas, int fcv, DateTime de, DateTime ate)
        {
            LinhaTabela linhaTabelaFcv = null;
            string ret = string.Empty;

            linhaTabelaFcv = _servicoConsulta.CarregarFcv(fcv, false);

            var usuarioLogado = Membership.GetUser() as UsuarioMembership;
            Empresa empresa = usuarioLogado.Empresa;
            if (empresa != null)
            {
                // The window is widened on both sides by the company's setting, or by 15 minutes
                // when it has none. Example: 08:00–09:00 becomes 07:45–09:15. With no company, the
                // window stays as given.
                TimeSpan tempoAnteriorPosterior = empresa.SinoticoDetalhesTempo.HasValue ? empresa.SinoticoDetalhesTempo.Value : TimeSpan.FromMinutes(15);
                de = de.Add(-tempoAnteriorPosterior);
                ate = ate.Add(tempoAnteriorPosterior);
            }

            // Sorts the loaded FCV's own terminal list, which the neighbour lookup below depends
            // on.
            linhaTabelaFcv.Terminais = linhaTabelaFcv.Terminais.OrderBy(t => t.Codigo).ToList();
            var terminais = new List<LinhaTerminal>();
            // A terminal is kept if its planned arrival or departure falls in the window, or if it
            // departs before the window and the terminal with the next Codigo arrives after it.
            // Example: departure 07:30 and next arrival 09:30 keep that terminal for 07:45–09:15.
            // Grouping by CodigoGrupoEntidade then keeps the first terminal of each group in
            // Codigo order.
            terminais.AddRange(linhaTabelaFcv.Terminais.Where(t => t.ChegadaPrevista.Ticks >= de.Ticks && t.ChegadaPrevista.Ticks <= ate.Ticks || t.SaidaPrevista.Ticks >= de.Ticks && t.SaidaPrevista.Ticks <= ate.Ticks || (linhaTabelaFcv.Terminais.FirstOrDefault(x => x.Codigo == t.Codigo + 1) != null && (t.SaidaPrevista.Ticks < de.Ticks && linhaTabelaFcv.Terminais.FirstOrDefault(x => x.Codigo == t.Codigo + 1).ChegadaPrevista.Ticks > ate.Ticks))).GroupBy(t => t.CodigoGrupoEntidade).Select(grupo => grupo.FirstOrDefault()).ToList());

            // Os mesmos filtros de operações e linhas do usuário do caminho sem horário.
            var listaOperacoesUsuario = usuarioLogado.ListaOperacoes;
            if (listaOperacoesUsuario.Count > 0)
                terminais = terminais.Where(t => ((t.CodigoOperacao.HasValue && listaOperacoesUsuario.Contains(t.CodigoOperacao.Value)) || !t.CodigoOperacao.HasValue || t.CodigoOperacao.Value == 0)).ToList();
            var linhasUsuario = usuarioLogado.LinhasUsuario.Select(e => e.CodigoLinha);
            if (linhasUsuario.Count() > 0)
                terminais = terminais.Where(c => linhasUsuario.Contains(c.CodigoLinha.Value)).ToList();

            // With no terminals left after filtering, the method returns an empty string.
            if (terminais.Count > 0)
            {
                var enlaces = new List<LinhaEnlace>();
                IList<EnlaceDesvio> enlacesDesvios = new List<EnlaceDesvio>();
                var todosEnlaces = new List<LinhaEnlace>();

                todosEnlaces = _servicoConsulta.CarregarEnlacesPorCodigoLinhasFcv(codigosLinhas);

                //Pegando os enlaces, procurando no backlog com os terminais "FIM" e "INICIO".
                for (var i = 0; i < terminais.Count - 1; i++)
                {
                    // For each consecutive pair of terminals, this takes the dated link that
                    // starts at the first terminal and ends at the second, choosing the lowest
                    // Codigo. A pair with no such link adds nothing.
                    var enlaceTerminal = todosEnlaces.Where(e => (e.CodigoGrupoEntidadeIni.Equals(terminais[i].CodigoGrupoEntidade) && e.CodigoGrupoEntidadeFim.Equals(terminais[i + 1].CodigoGrupoEntidade)) && e.VigenciaDe != null).OrderBy(e => e.Codigo).FirstOrDefault();
                    if (enlaceTerminal != null)
                        enlaces.Add(enlaceTerminal);
                }

                // Deviations are loaded for the chosen links before the empty check, so the
                // service is also called with an empty list.
                enlacesDesvios = _servicoConsulta.CarregarEnlacesDesviosPorEnlaces(enlaces.Select(e => e.Codigo).ToList());

                if (enlaces.Count == 0)
                {
                    ret = "";
                }
                else
                {
                    // One entry per requested line code. Links and deviations whose line code is
                    // null are left out instead of throwing.
                    var listaItinerario = new List<Planejamento>();

                    //Pegando todos os ítinerários atuais da linha de acordo com o backlog em questão.
                    codigosLinhas.Each(e => listaItinerario.Add(new Planejamento()
                    {
                        Enlaces = enlaces.Where(w => w.CodigoLinha != null && w.CodigoLinha == e).ToList(),
                        Desvios = enlacesDesvios.Where(w => w.LinhaEnlace.CodigoLinha != null && w.LinhaEnlace.CodigoLinha == e).ToList()
                    }));

                    var json = JsonConvert.SerializeObject(listaItinerario, Formatting.None, new JsonSerializerSettings
                    {
                        ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                        DefaultValueHandling = DefaultValueHandling.Ignore
                    });

                    ret = json;
                }
            }

            // ret stays empty unless some link was found for at least one terminal pair.
            return ret;
        }
    }
}
