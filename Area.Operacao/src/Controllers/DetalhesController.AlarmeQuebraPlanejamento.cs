/*
 * Builds the JSON detail payload for a planning-break alarm of one vehicle. It first picks the
 * start and end terminals of the affected stretch from the alarm's dynamic information and the
 * line's FCV. It then gathers the vehicle's position history around that stretch and serializes
 * the alarm, its descriptive texts, the route title and the plotting shapes into one string. The
 * chosen terminals give the reference times, and those times bound the history queries, so the
 * steps must run in this order. A second helper adds main and convoy position histories as one
 * anonymous entry to a caller-owned list.
 */
using Area.Operacao.App_GlobalResources;
using Area.Operacao.Helpers.Detalhes;
using Area.Operacao.Helpers.Geral;
using Area.Operacao.Helpers.Historico;
using Area.Operacao.Models;
using Area.Operacao.Models.Detalhes;
using Area.Operacao.Servicos.Grafico;
using Area.Operacao.Servicos.Historico;
using Area.Operacao.Servicos.Relato;
using Dominio.Operacao.Contratos;
using Dominio.Operacao.Contratos.Aplicacao;
using Dominio.Operacao.Enumeradores;
using Contexto.Operacao.Entidades;
using Contexto.Operacao.QueryFilter;
using Dominio.Operacao.ObjetoValor;
using InfraEstrutura;
using InfraEstrutura.Acesso;
using Dalnolia.Infra.Log;
using Dalnolia.Infra.Persistencia.Sql;
using Unity;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using Dominio.Comum.Enumeradores;

namespace Area.Operacao.Controllers
{
    public partial class DetalhesController : Controller
    {
        #region Metodos Privados

        /// <summary>
        /// Returns the serialized model as a string. The membership user's company is passed on to
        /// the history helper.
        /// </summary>
        private string BuscarAlarmeQuebraPlanejamento(VeiculoAlarme alarme, int codigoLinha, int codigoFcv, TiposAlarme tipoAlarme)
        {
            var user = System.Web.Security.Membership.GetUser() as UsuarioMembership;

            var jsonRetorno = default(string);

            var terminaisDoAlarme = new List<LinhaTerminal>();

            var fcv = _servicoConsulta.CarregarFcv((int)alarme.CodigoLinha, false);

            var alarmeDeDesempenho = fcv.AlarmesDetalhes.FirstOrDefault(a => a.Codigo.Equals(alarme.Codigo));

            // Dynamic info is sorted by its code so positions are stable. Index 1 holds the start
            // terminal code and index 2 the end terminal code, so at least three entries are
            // required.
            var informacao = alarme.VeiculosAlarmesInfDin.OrderBy(i => i.Codigo).Select(i => i.Informacao).ToArray();

            var codigoTerminalInicial = Convert.ToInt32(informacao[1]);
            var codigoTerminalFinal = Convert.ToInt32(informacao[2]);

            // Both terminals are looked up in the alarm detail's own table terminals, while the
            // later adjustments search the FCV terminal list.
            var terminalInicial = alarmeDeDesempenho.LinhasTabelas.Terminais.FirstOrDefault(ter => ter.Codigo == codigoTerminalInicial);
            var terminalFinal = alarmeDeDesempenho.LinhasTabelas.Terminais.FirstOrDefault(ter => ter.Codigo == codigoTerminalFinal);

            // When start and end coincide, the start moves back one code so the stretch covers two
            // terminals. For example, if both are 3 the start becomes 2, and if no terminal 2
            // exists the start stays 3.
            if (terminalInicial.Codigo.Equals(terminalFinal.Codigo))
            {
                var terminalInicialNovo = fcv.Terminais.FirstOrDefault(tm => tm.Codigo == terminalInicial.Codigo - 1);
                if (terminalInicialNovo != null)
                    terminalInicial = terminalInicialNovo;
            }

            var terminalComHorarioRealizado = default(LinhaTerminal);
            // Walks the FCV terminals in ascending code order past the start and stops at the
            // first one with a realized arrival. If none has one, the last terminal is taken.
            // Example: start 2 and terminals 1–5; if 3 has no arrival and 4 has one, the end
            // becomes 4; with no arrivals at all it becomes 5.
            var terminalProximoAoTerminalFinal = fcv.Terminais.OrderBy(c => c.Codigo).ToList();
            for (var i = 0; i < terminalProximoAoTerminalFinal.Count; i++)
            {
                if (terminalProximoAoTerminalFinal[i].Codigo <= terminalInicial.Codigo) continue;
                terminalComHorarioRealizado = terminalProximoAoTerminalFinal[i];
                if (!terminalProximoAoTerminalFinal[i].ChegadaRealizada.IsNull())
                    break;
            }

            // The end from the dynamic info is kept only when no FCV terminal has a code above the
            // start.
            if (terminalComHorarioRealizado != null)
                terminalFinal = terminalComHorarioRealizado;

            if (alarme != null)
            {
                if (alarme.TerminalOcorrencia != null) terminaisDoAlarme.Add(alarme.TerminalOcorrencia);

                terminaisDoAlarme.Add(terminalInicial);
                terminaisDoAlarme.Add(terminalFinal);

                // Itinerary links are loaded for the group of the occurrence terminal when it is
                // known, otherwise for the start terminal's group. They are sorted by code before
                // the distance text is built from them.
                var rotasPercursasLinha = _servicoConsulta.CarregarItinerarioEnlaces(codigoLinha, (alarme.TerminalOcorrencia ?? terminalInicial).CodigoGrupoEntidade)?.OrderBy(e => e.Codigo).ToList();

                var informacaoAfastamento = default(string);

                // The distance text is built only for origin rules that the helper accepts, and it
                // is appended after the alarm information text.
                if (HelperDetalhes.InformarAfastamento((int)alarme.RegraOrigem))
                    informacaoAfastamento = HelperDetalhes.GerarInformacaoAfastamento(alarme, rotasPercursasLinha);

                var origemEDestino = string.Empty;


                if (terminalInicial != null)
                    origemEDestino = terminalFinal != null ? $"{terminalInicial.DescricaoTerminal} > {terminalFinal.DescricaoTerminal}" : terminalInicial.DescricaoTerminal;

                // The start reference prefers the realized arrival, then the realized departure,
                // then the planned arrival. The end reference prefers the realized arrival over
                // the planned arrival.
                var dataReferenciaInicial = terminalInicial.ChegadaPrevista;

                if (!terminalInicial.ChegadaRealizada.IsNull())
                    dataReferenciaInicial = terminalInicial.ChegadaRealizada.Value;
                else if (!terminalInicial.SaidaRealizada.IsNull())
                    dataReferenciaInicial = terminalInicial.SaidaRealizada.Value;

                var dataReferenciaFinal = !terminalFinal.ChegadaRealizada.IsNull() ? terminalFinal.ChegadaRealizada.Value : terminalFinal.ChegadaPrevista;

                var historicoComboio = default(List<HistoricoModel>);

                var historicoPonto = new List<HistoricoDE>();

                // History comes in three parts: a configured minimum number of points before the
                // start within the configured hour interval, the points between the two
                // references, and the same kind of query after the end.
                historicoPonto.AddRange(_servicoConsulta.CarregarHistoricoAdicional(alarme.CodigoVeiculo, dataReferenciaInicial, CondicaoBuscaHistorico.Antes, Area.Comum.Models.ConfiguracoesAdmin.Configuracoes.QuantidadeMinima, Area.Comum.Models.ConfiguracoesAdmin.Configuracoes.IntevaloHorasPontosHistorico));

                historicoPonto.AddRange(_servicoConsulta.CarregarHistoricoContextoFcv(alarme.CodigoVeiculo, dataReferenciaInicial, dataReferenciaFinal));

                historicoPonto.AddRange(_servicoConsulta.CarregarHistoricoAdicional(alarme.CodigoVeiculo, dataReferenciaFinal, CondicaoBuscaHistorico.Depois, Area.Comum.Models.ConfiguracoesAdmin.Configuracoes.QuantidadeMinima, Area.Comum.Models.ConfiguracoesAdmin.Configuracoes.IntevaloHorasPontosHistorico));

                // With no points, historicoComboio stays null, and DefaultValueHandling.Ignore
                // then leaves it out of the JSON.
                if (historicoPonto != null && historicoPonto.Count > 0)                
                    historicoComboio = HistoricoHelper.HistoricoEspecifico(user.Empresa, historicoPonto, fcv.Terminais, null , dataReferenciaInicial,dataReferenciaFinal, default(Int32), true, alarme.DataHoraAlarme);                

                // Clearing these navigation properties keeps their related entity graphs out of
                // the serialized alarm.
                alarme.Empresa = null;
                alarme.VeiculoPrincipal = null;
                alarme.LinhasTabelas = null;

                var modelo = new
                {
                    alarmesDetalhes = alarme,
                    informacaoPontoPosicao = historicoComboio,
                    informacoesAlarme = HelperDetalhes.MontaInformacoesAlarme(alarme, alarme.TerminalOcorrencia ?? terminalInicial) + (informacaoAfastamento ?? string.Empty),
                    detalhesRota = new
                    {
                        origemEDestino,
                        nomeDetalhesRota = HelperDetalhes.NomeTipoAlarme(tipoAlarme),
                        tituloRota = string.Format("{0: dd/MM  HH:mm:ss}", alarme.DataHoraAlarme)
                    },
                    dateTimeText = String.Format("{0:dd/MM  HH:mm:ss}", alarme.DataHoraAlarme),
                    dateTimeString = String.Format("{0:dd/MM HH:mm:ss} ", alarme.DataHoraAlarme),
                    highlightHistorico = HelperDetalhes.PlotarHighlightHistorico((int)alarme.RegraOrigem),
                    template = HelperDetalhes.IdentificaTemplateAlarme(tipoAlarme),
                    formasPlotagem = CarregarFormasPlotagemAlarme(informacao, tipoAlarme)
                };

                // ReferenceLoopHandling.Ignore skips properties that point back to an object
                // already being written, so cyclic entities do not make serialization throw.
                jsonRetorno = JsonConvert.SerializeObject(modelo
                                                                 , Newtonsoft.Json.Formatting.None
                                                                 , new JsonSerializerSettings
                                                                 {
                                                                     ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                                                                     DefaultValueHandling = DefaultValueHandling.Ignore
                                                                 });
            }
            else
                jsonRetorno = JsonConvert.SerializeObject(new Exception(GeralOperacao.BuscaSemRegistroEncontrado));

            return jsonRetorno;
        }

        /// <summary>
        /// Appends one anonymous entry to the caller's list. The entry holds the main history
        /// converted together with the convoy history, and the convoy history converted on its own.
        /// </summary>
        private static void PreencherLista(List<Object> historico, List<HistoricoDE> principal, List<HistoricoDE> comboio)
        {
            historico.Add(new
            {
                historicoPosicaoPrincipal = HelperDetalhes.converterParaHistoricoModelComboio(principal, comboio),
                historicoPosicaoComboio = HelperDetalhes.converterParaHistoricoModel(comboio)
            });
        }

        #endregion Metodos Privados
    }
}
