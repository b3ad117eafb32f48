/*
 * Builds the JSON route plan for one line and run (FCV), and sends alarm lookups to the handler
 * for their type. The first EnlacesTerminais overload keeps the line's active enlaces, filters the
 * run's terminals by the current user's operations and lines, and keeps the enlace joining each
 * consecutive pair of terminals. It then labels and sorts those enlaces and adds desvios, bus
 * stops, colours and the inactive enlaces valid on the run date. The overload with a time range
 * keeps only terminals inside a widened window and returns just enlaces and desvios. Both
 * overloads return an empty string when nothing matches. BuscarAlarme reads the alarm's rule and
 * first dynamic entry, then calls one of four handlers.
 */
using Area.Operacao.Helpers;
using AutoMapper;
using Dominio.Comum.Contratos.Aplicacao;
using Dominio.Comum.Enumeradores;
using Dominio.Comum.Exceptions;
using Dominio.Operacao.Contratos.Aplicacao;
using Dominio.Operacao.ObjetoValor;
using Dominio.ListaExclusao.Contratos.Aplicacao;
using InfraEstrutura.Aplicacao.Exceptions;
using InfraEstrutura.Aplicacao.Extensions;
using Newtonsoft.Json;
using Contexto.Comum.Entidades;
using Contexto.Operacao.Entidades;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using InfraEstrutura.Acesso;
using System.Web.Security;
using Aplicacao.Extensions;
using Empresa = Contexto.Comum.Entidades.Empresa;

namespace Area.Operacao.Controllers
{
    public partial class DetalhesController : Controller
    {

        #region Métodos Privados | Enlaces e Terminais

        /// <summary>
        /// Método que ajusta os terminais e desvios do planejamento do FCV
        /// </summary>
        /// <param name="codigoLinha">Código da linha do FCV</param>
        /// <param name="codigoFcv">Código da FCV</param>
        /// <returns>String JSON com o planejamento da linha</returns>
        private string EnlacesTerminais(int codigoLinha, int codigoFcv)
        {
            // The user's lines limit which terminals are kept; an empty list applies no limit.
            UsuarioMembership usuario = Membership.GetUser() as UsuarioMembership;
            IEnumerable<int> linhasUsuario = usuario.LinhasUsuario.Select(e => e.CodigoLinha); // recupera as linhas do usuários

            List<LinhaEnlace> enlaces = _servicoConsulta.CarregarEnlacesPorCodigoLinhaFcv(codigoLinha);

            // Each enlace's itineraries are reordered by Sequencia, so they are serialized in that
            // order.
            enlaces.ForEach(e => e.LinhasEnlacesItinerarios = e.LinhasEnlacesItinerarios.OrderBy(lei => lei.Sequencia).ToList()); // ordena os itinerários dos enlaces


            FcvDE fcv = _servicoConsulta.CarregarFcv(codigoFcv, false);

            var enlacesInativos = enlaces.Where(e => "F".Equals(e.Ativo) && e.LinhasEnlacesItinerarios.Count > 0
                                                && e.VigenciaAte >= fcv.DataExecucao && e.VigenciaDe <= fcv.DataExecucao);

            // Only "T" enlaces take part in matching from here on, so a value other than "T" or
            // "F" ends up in neither list.
            enlaces = enlaces.Where(e => "T".Equals(e.Ativo)).ToList();

            // After ToList the list is never null, so only an empty active list leads to the
            // empty-string result.
            if (enlaces != null && enlaces.Count > 0)
            {
                #region Enlaces

                List<LinhaEnlace> elacesOperacao = new List<LinhaEnlace>();

                // Desvios are loaded for every active enlace, not only the ones matched to
                // terminals below.
                IList<EnlaceDesvio> desvios = _servicoConsulta.CarregarEnlacesDesviosPorEnlaces(enlaces.Select(i => i.Codigo).ToList());
                // Ordering by Codigo matters because the loop below pairs each terminal with the
                // next one in this order. terminaisOperacao starts as the same list.
                List<LinhaTerminal> terminais = fcv.Terminais.OrderBy(t => t.Codigo).ToList();

                List<LinhaTerminal> terminaisOperacao = terminais;

                // seleciona todas as operações relacionadas ao usuário
                if (usuario.VeiculosOperacoes != null)
                {
                    // The keys of VeiculosOperacoes are compared with terminal operation codes.
                    // Terminals with no operation, or operation 0, pass this filter whatever the
                    // user's operations are.
                    List<int> listaOperacoesUsuario = usuario.VeiculosOperacoes.Select(vo => vo.Key).ToList();
                    if (listaOperacoesUsuario != null && listaOperacoesUsuario.Any())
                        terminaisOperacao = terminais.Where(t => (t.CodigoOperacao.HasValue && listaOperacoesUsuario.Contains(t.CodigoOperacao.Value)) || (!t.CodigoOperacao.HasValue || t.CodigoOperacao.Value == 0)).ToList();
                }

                // Seleciona o campo enlaces que será usado (identificador = documento planejamento  | descrição = itinerario + sentido)
                bool ordenarPorDescricao = string.IsNullOrWhiteSpace(terminais[0].IdentificadorItinerario) || terminais[0].IdentificadorItinerario.Equals("0");

                // Seleciona somente o que o usuário tem acesso
                if (linhasUsuario.Any())
                    terminaisOperacao = terminaisOperacao.Where(c => linhasUsuario.Contains(c.CodigoLinha.Value)).ToList();

                // agrupa os enlaces
                for (int i = 0; i < terminaisOperacao.Count - 1; i++)
                {
                    // A terminal with a blank or "0" itinerary id accepts any enlace identifier;
                    // otherwise the identifiers must be equal. The enlace must start at this
                    // terminal's group and end at the next terminal's group. For example, 4
                    // terminals give 3 pairs, and the first match for each pair wins.
                    LinhaEnlace enlace = enlaces.FirstOrDefault(e => ((string.IsNullOrWhiteSpace(terminaisOperacao[i].IdentificadorItinerario) || terminaisOperacao[i].IdentificadorItinerario.Equals("0")) || e.Identificador.Equals(terminaisOperacao[i].IdentificadorItinerario))
                                                                    && e.CodigoGrupoEntidadeIni.Equals(terminaisOperacao[i].CodigoGrupoEntidade)
                                                                    && e.CodigoGrupoEntidadeFim.Equals(terminaisOperacao[i + 1].CodigoGrupoEntidade));

                    // Contains keeps an enlace from being added twice when the same pair of groups
                    // repeats along the route.
                    if (enlace != null && !elacesOperacao.Contains(enlace))
                        elacesOperacao.Add(enlace);
                }

                // monta o enlace conforme modo de exibição
                elacesOperacao.AsParallel().ForAll(enlace =>
                {
                    // Each parallel call changes only its own enlace and reads the shared terminal
                    // list. When a group appears more than once, the first terminal with that
                    // group supplies the name.
                    LinhaTerminal terminalIni = terminaisOperacao.FirstOrDefault(t => t.CodigoGrupoEntidade == enlace.CodigoGrupoEntidadeIni);
                    LinhaTerminal terminalFim = terminaisOperacao.FirstOrDefault(t => t.CodigoGrupoEntidade == enlace.CodigoGrupoEntidadeFim);

                    enlace.Identificador = ordenarPorDescricao ? string.Empty : enlace.Identificador;

                    if (terminalIni != null && terminalFim != null)
                    {
                        // With both ends found the label is "Ini > Fim"; with one end it is that
                        // terminal's name; with neither it is "N/A".
                        enlace.Descricao = string.Format("{0} > {1}", terminalIni.DescricaoTerminal, terminalFim.DescricaoTerminal);
                    }
                    else if (terminalIni != null)
                    {
                        enlace.Descricao = terminalIni.DescricaoTerminal;
                    }
                    else if (terminalFim != null)
                    {
                        enlace.Descricao = terminalFim.DescricaoTerminal;
                    }
                    else
                        enlace.Descricao = "N/A";
                });

                // odena os enlaces
                elacesOperacao = ordenarPorDescricao ? elacesOperacao.OrderBy(e => e.Descricao).ToList() : elacesOperacao.OrderBy(e => e.Identificador).ToList();

                // Inactive enlaces with no Identificador take their Descricao in its place. These
                // changes stay on the objects that are serialized later.
                enlacesInativos.Each(el => el.Identificador = el.Identificador ?? el.Descricao);

                // Bus stops are fetched only for the matched enlaces, not for every active one.
                List<int> codigoEnlaces = elacesOperacao.Select(e => e.Codigo).ToList();

                #endregion Enlaces

                #region Pontos de ônibus

                List<PontosOnibusCoordenadas> pontosOnibus = _servicoConsulta.CarregarPontosOnibusPorEnlaces(codigoEnlaces).ToList();

                #endregion Pontos de ônibus

                // Both colours are derived from the line code alone.
                Planejamento planejamento = new Planejamento()
                {
                    Enlaces = elacesOperacao,
                    Desvios = desvios,
                    PontosOnibus = pontosOnibus,
                    CorEnlace = HelperPlanejamento.GetCorPorEnlaceIndice(codigoLinha),
                    CorDesvio = HelperPlanejamento.GetCorPorDesvioIndice(codigoLinha),
                    EnlacesInativos = enlacesInativos
                };
                // Ignore on reference loops drops back references instead of throwing.
                // Default-value handling leaves out null and default properties, so readers of the
                // JSON must allow for missing fields.
                return JsonConvert.SerializeObject(planejamento, Formatting.None, new JsonSerializerSettings()
                {
                    ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                    DefaultValueHandling = DefaultValueHandling.Ignore
                });
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// Método que ajusta os terminais e desvios do planejamento do FCV
        /// </summary>
        /// <param name="codigoLinha">Código da linha do FCV</param>
        /// <param name="fcv">Código da FCV</param>
        /// <param name="de">Data/Hora inicial</param>
        /// <param name="ate">Data/Hora final</param>
        /// <returns>String JSON com o planejamento da linha</returns>
        private string EnlacesTerminais(int codigoLinha, int fcv, DateTime de, DateTime ate)
        {
            LinhaTabela lt = null;

            string enlacesTerminais = string.Empty; // recupera o planejamento da linha, com os enlaces, terminais e desvios

            lt = _servicoConsulta.CarregarFcv(fcv, false);

            UsuarioMembership usuario = Membership.GetUser() as UsuarioMembership;
            Empresa empresaUsuario = usuario.Empresa;

            if (empresaUsuario != null)
            {
                // The window is widened on both sides by the company's SinoticoDetalhesTempo, or
                // by 15 minutes when it is unset. For example, 10:00 to 11:00 becomes 09:45 to
                // 11:15. A user with no company gets no widening.
                TimeSpan tempo = empresaUsuario.SinoticoDetalhesTempo.HasValue ? empresaUsuario.SinoticoDetalhesTempo.Value : TimeSpan.FromMinutes(15);
                de = de.Add(-tempo);
                ate = ate.Add(tempo);
            }

            // The sorted list is stored back so that the Codigo + 1 lookup and the grouping below
            // follow Codigo order.
            lt.Terminais = lt.Terminais.OrderBy(t => t.Codigo).ToList();

            List<LinhaTerminal> terminais = new List<LinhaTerminal>();
            // A terminal is kept if its planned arrival or departure falls inside the window,
            // inclusive. It is also kept if the terminal with exactly the next Codigo exists, this
            // one departs before the window and the next arrives after it. GroupBy then keeps the
            // first, lowest-Codigo terminal of each group, so a group visited twice appears once.
            terminais.AddRange(lt.Terminais.Where(t => t.ChegadaPrevista.Ticks >= de.Ticks && t.ChegadaPrevista.Ticks <= ate.Ticks
                                                       || t.SaidaPrevista.Ticks >= de.Ticks && t.SaidaPrevista.Ticks <= ate.Ticks
                                                       || lt.Terminais.FirstOrDefault(x => x.Codigo == t.Codigo + 1) != null && t.SaidaPrevista.Ticks < de.Ticks && lt.Terminais.FirstOrDefault(x => x.Codigo == t.Codigo + 1).ChegadaPrevista.Ticks > ate.Ticks)
                                                .GroupBy(t => t.CodigoGrupoEntidade)
                                                .Select(grupo => grupo.FirstOrDefault()).ToList());

            // Os mesmos filtros de operações e linhas do usuário do caminho sem horário.
            List<int> listaOperacoesUsuario = usuario.ListaOperacoes;
            // An empty operation list applies no filter, as in the other overload.
            if (listaOperacoesUsuario.Any())
                terminais = terminais.Where(t => (t.CodigoOperacao.HasValue && listaOperacoesUsuario.Contains(t.CodigoOperacao.Value)) || (!t.CodigoOperacao.HasValue || t.CodigoOperacao.Value == 0)).ToList();
            IEnumerable<int> linhasUsuario = usuario.LinhasUsuario.Select(e => e.CodigoLinha);
            if (linhasUsuario.Any())
                terminais = terminais.Where(c => linhasUsuario.Contains(c.CodigoLinha.Value)).ToList();

            if (terminais.Count > 0)
            {
                // Recupera os enlaces e desvios do planejamento da linha para exibição no mapa
                List<LinhaEnlace> enlaces = new List<LinhaEnlace>();

                // For each consecutive pair, only an enlace of this line that has VigenciaDe set
                // can match, and the lowest Codigo wins.
                for (int i = 0; i < terminais.Count - 1; i++)
                {
                    // The line's segments are loaded again for each pair. The match needs both the
                    // start group of this terminal and the end group of the next one, and a pair
                    // with no match adds nothing.
                    LinhaEnlace enlacePar = _servicoConsulta.CarregarEnlacesPorCodigoLinhaFcv(codigoLinha)
                                               .Where(e => (e.CodigoGrupoEntidadeIni.Equals(terminais[i].CodigoGrupoEntidade) && e.CodigoGrupoEntidadeFim.Equals(terminais[i + 1].CodigoGrupoEntidade))
                                                                            && e.CodigoLinha.Value.Equals(codigoLinha) && e.VigenciaDe.HasValue)
                                               .OrderBy(e => e.Codigo).FirstOrDefault();
                    if (enlacePar != null)
                        enlaces.Add(enlacePar);
                }

                // Desvios are loaded even when no enlace matched; in that case the result is
                // discarded.
                IList<EnlaceDesvio> desvios = _servicoConsulta.CarregarEnlacesDesviosPorEnlaces(enlaces.Select(e => e.Codigo).ToList()); // recupera os desvios da linha

                if (enlaces.Count > 0)
                {
                    Planejamento planejamento = new Planejamento() { Enlaces = enlaces, Desvios = desvios };
                    string jsonPlanejamento = JsonConvert.SerializeObject(planejamento, Formatting.None, new JsonSerializerSettings()
                    {
                        ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                        DefaultValueHandling = DefaultValueHandling.Ignore
                    });

                    enlacesTerminais = jsonPlanejamento;
                }
            }

            return enlacesTerminais;
        }

        /// <summary>
        /// Método que busca as informações de um alarme específico
        /// </summary>
        /// <param name="codigoAlarme">Código do alarme a ser buscado</param>
        /// <param name="codigoFcv">Código da FCV</param>
        /// <param name="configuracaoEnlace">Configuração de remonta do FCV</param>
        /// <returns>String de Json com as informações do alarme</returns>
        public string BuscarAlarme(int codigoAlarme, int codigoFcv, ConfiguracaoEnlace configuracaoEnlace)
        {
            VeiculoAlarme alarme = _servicoConsulta.CarregarAlarmePorCodigo(codigoAlarme);
            // The origin enlace code is the Informacao of the lowest-Codigo dynamic entry. First
            // throws when the alarm has no entries, and Convert.ToInt32 throws on non-numeric
            // text.
            int codigoEnlaceOrigem = Convert.ToInt32(alarme.VeiculosAlarmesInfDin.OrderBy(a => a.Codigo).First().Informacao);
            // RegraOrigem is turned into text and parsed as TiposAlarme. Enum.Parse accepts a
            // numeric string even when no member has that value, so such a value goes to the
            // generic branch.
            TiposAlarme tipoDoAlarme = (TiposAlarme)Enum.Parse(typeof(TiposAlarme), alarme.RegraOrigem.Value.ToString());

            if (tipoDoAlarme == TiposAlarme.ComboioInconsistente)
            {
                // The convoy handler is the only one that does not receive the alarm type.
                return BuscarAlarmeComboio(alarme, codigoEnlaceOrigem, codigoFcv);
            }
            else if (tipoDoAlarme == TiposAlarme.QuebraPlanejamentoViagem)
            {
                return BuscarAlarmeQuebraPlanejamento(alarme, codigoEnlaceOrigem, codigoFcv, tipoDoAlarme);
            }
            else if (tipoDoAlarme == TiposAlarme.ExcessoVelocidade ||
                     tipoDoAlarme == TiposAlarme.ExcessoForaPistaVelocidade ||
                     tipoDoAlarme == TiposAlarme.ExcessoPista ||
                     tipoDoAlarme == TiposAlarme.ExcessoForaPista)
            {
                // All four speed-related types share the rotograma handler, which tells them apart
                // by the type it is given.
                return BuscarAlarmeRotograma(alarme, codigoEnlaceOrigem, codigoFcv, tipoDoAlarme);
            }
            else
                return BuscarAlarmeGenerico(alarme, codigoEnlaceOrigem, codigoFcv, tipoDoAlarme);

        }
        #endregion Métodos Privados | Enlaces e Terminais
    }
}
