/*
 * Builds the JSON payloads for the operation details screen: one for a generic vehicle alarm and
 * one listing the terminals of an FCV. For an alarm, BuscarAlarmeGenerico first sets a time window
 * around the alarm. It then widens or narrows that window by alarm rule, using terminals loaded
 * through _servicoConsulta, and fetches the vehicle's tracking history for the window plus extra
 * points at its edges. That history is split at a limit instant into before and after lists, each
 * turned into map models by HelperDetalhes, and serialized with the alarm, text summaries and
 * plotting shapes. The Terminais action uses its date arguments to choose between a date-range
 * overload and one that pairs the FCV's terminals, filtered by the user's lines, with their
 * control points.
 */
#region Using
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using System.Web.Security;
using Newtonsoft.Json;
using Contexto.Operacao.Entidades;
using Contexto.Comum.Entidades;
using Dominio.ObjetoValor.Enumeradores;
using Dominio.Operacao;
using Dominio.Comum.Enumeradores;
using Area.Operacao.ViewModels.Detalhes;
using Dominio.Operacao.ObjetoValor;
using Area.Operacao.Models;
using Area.Comum.Models;
using Area.Operacao.Helpers.Detalhes;
using Dominio.Operacao.Contratos.Aplicacao;
using Contexto.Comum.Entidades.Extensions;
using InfraEstrutura.Acesso;
using InfraEstrutura;
using Contexto.Operacao.Entidades.Dtos.Compensacao;
using Dominio.Operacao.Enumeradores;
using Contexto.Operacao.Entidades.Dtos.VeiculoAlarmeInf;
using Contexto.Comum.Entidades.Extensions;
using System.Web.UI;
using Dominio.Comum.ObjetoValor;
using Dominio.Operacao.Permissoes.Enumeradores;
using Contexto.Operacao.Entidades.Dtos.Enlace;
#endregion

namespace Area.Operacao.Controllers
{
    public partial class DetalhesController : System.Web.Mvc.Controller
    {
        #region "Private Methods"

        /// <summary>
        /// Returns serialized JSON. When the alarm's dynamic info holds exactly one entry and the
        /// rule needs link data, codigoLinha is replaced by that entry before it drives the
        /// itinerary and link lookups.
        /// </summary>
        private string BuscarAlarmeGenerico(Contexto.Operacao.Entidades.VeiculoAlarme alarme, int codigoLinha, int codigoFcv, TiposAlarme tipoAlarme)
        {
            string informacoes = null;
            var listaLinhaTerminal = new List<LinhaTerminal>();
            // These two markers are passed to processaListaHistorico2Model for both history lists
            // and stay null unless a branch below sets them.
            DateTime? ChegadaPlotarMarker = null;
            DateTime? SaidaPlotarMarker = null;

            // Holds either a planned-versus-actual time difference for trip start and end alarms,
            // or the formatted alarm time for every other rule.
            string informacaoTempoAderenciaExcesso = null;
            LinhaTerminal linhaTerminalProximo = null;
            // Stays null unless a trip start or end alarm finds a matching link, in which case it
            // is handed to both history conversions.
            ConfiguracaoEnlace configuracaoLinhaEnlace = null;


            if (alarme != null)
            {

                //Resgata informações do Grupo empresa e do tempo para plotagem da tela de detalhes
                TimeSpan tempoMinimo = alarme.Empresa.SinoticoDetalhesTempo ?? TimeSpan.FromMinutes(15);

                // With an alarm at 10:00 and a 15-minute setting, the default window is 09:45 to
                // 10:15; some rules below replace either end.
                DateTime dataMinima = alarme.DataHoraAlarme.Value.Add(-tempoMinimo);
                DateTime dataMaxima = alarme.DataHoraAlarme.Value.Add(tempoMinimo);

                //Informa os Terminais de origem e destino da ocorrência

                var informacaoPlotagemHistorico = alarme.VeiculosAlarmesInfDin.OrderBy(t => t.Codigo).Select(t => t.Informacao).ToArray();

                //Carrega os terminais de Origem e destino
                if (alarme.TerminalOcorrencia != null)
                    listaLinhaTerminal.Add(alarme.TerminalOcorrencia);

                // RegraOrigem is stored as an int and turned into TiposAlarme through its string
                // form, so the helper can decide from the enum whether link data is needed.
                if (HelperDetalhes.DeveBuscarEnlace((TiposAlarme)System.Enum.Parse(typeof(TiposAlarme), alarme.RegraOrigem.Value.ToString())))
                {
                    if (alarme.TerminalOcorrencia != null)
                    {
                        // The record whose code is one above the occurrence terminal's code is
                        // loaded as the next terminal on the trip.
                        LinhaTerminal linterm = _servicoConsulta.CarregarLinhaTerminalPorCodigo(alarme.CodigoRegistroTerminalOcorrenc.Value + 1);
                        listaLinhaTerminal.Add(linterm);
                    }

                    if (alarme.RegraOrigem.Value.Equals((int)TiposAlarme.EventoAderenciaRota))
                    {
                        // For route adherence, the window runs from the actual departure at the
                        // occurrence terminal (keeping the old start if there is none) up to the
                        // alarm time itself.
                        dataMinima = alarme.TerminalOcorrencia?.SaidaRealizada ?? dataMinima;

                        dataMaxima = alarme.DataHoraAlarme.Value;


                    }

                    else if ((alarme.RegraOrigem.Value.Equals((int)TiposAlarme.TempoExcessoConsultaTerminalIntra) || alarme.RegraOrigem.Value.Equals((int)TiposAlarme.ExcessoPermanenciaSemOcorrencia)) && alarme.VeiculosAlarmesInfDin != null)
                    {
                        // Entries 1 and 2 of the dynamic info, ordered by Codigo, are read as
                        // terminal record codes, so these rules expect at least three entries.
                        int TerminalInicio = Convert.ToInt32(informacaoPlotagemHistorico[1]);
                        int TerminalFim = Convert.ToInt32(informacaoPlotagemHistorico[2]);

                        // Puts the codes in ascending order, e.g. 42 and 40 become start 40 and
                        // end 42, so the window and the next terminal are taken from the right
                        // ends.
                        if (TerminalInicio > TerminalFim)
                        {
                            int troca = TerminalFim;
                            TerminalFim = TerminalInicio;
                            TerminalInicio = troca;
                        }

                        

                        LinhaTerminal LSaidaIntra = _servicoConsulta.CarregarLinhaTerminalPorCodigo(TerminalInicio);
                        LinhaTerminal LfimIntra = _servicoConsulta.CarregarLinhaTerminalPorCodigo(TerminalFim);
                        // The record after the interval end is loaded so the stretch leaving the
                        // last terminal is included.
                        linhaTerminalProximo = _servicoConsulta.CarregarLinhaTerminalPorCodigo(TerminalFim + 1);
                        listaLinhaTerminal.Add(LSaidaIntra);
                        listaLinhaTerminal.Add(LfimIntra);
                        listaLinhaTerminal.Add(linhaTerminalProximo);


                        // The window covers the interval plus the margin on both sides, preferring
                        // actual times over planned ones. Example: an arrival at 08:10 and a
                        // departure at 08:40 with 15 minutes give 07:55 to 08:55.
                        dataMinima = LSaidaIntra.ChegadaRealizada.HasValue ? LSaidaIntra.ChegadaRealizada.Value : LSaidaIntra.ChegadaPrevista;
                        dataMinima = dataMinima.Add(-tempoMinimo);

                        dataMaxima = LfimIntra.SaidaRealizada.HasValue ? LfimIntra.SaidaRealizada.Value : LfimIntra.SaidaPrevista;
                        dataMaxima = dataMaxima.Add(tempoMinimo);

                    }

                    //configura a pesquisa sobre o enlace com base nos terminais da ocorrencia
                    if (informacaoPlotagemHistorico.Count() == 1)
                        codigoLinha = Convert.ToInt32(informacaoPlotagemHistorico[0]);

                    // The itinerary links are looked up by line and by the occurrence terminal's
                    // group entity, and only when an occurrence terminal exists.
                    if (alarme.TerminalOcorrencia != null)
                    {
                    var linhaEnlace = _servicoConsulta.CarregarItinerarioEnlaces(codigoLinha, alarme.TerminalOcorrencia.CodigoGrupoEntidade);

                    // For route deviation the last link is dropped, but only when more than one
                    // remains, so a single-link itinerary is kept whole.
                    if (alarme.RegraOrigem.Value.Equals((int)TiposAlarme.EventoDesvioRota) && linhaEnlace.Count > 1)
                        linhaEnlace.RemoveAt(linhaEnlace.Count - 1);

                    // This text is appended after the standard alarm information in
                    // InformacoesAlarmes.
                    if (HelperDetalhes.InformarAfastamento(alarme.RegraOrigem.Value))
                        informacoes = HelperDetalhes.GerarInformacaoAfastamento(alarme, linhaEnlace);
                    }

                }
                //configura marker de início e fim
                if (alarme.TerminalOcorrencia != null && (alarme.RegraOrigem.Value.Equals((int)TiposAlarme.IniAdiantadoViagem) || alarme.RegraOrigem.Value.Equals((int)TiposAlarme.IniAtrasadoViagem)))
                {
                    // Trip start alarms mark the planned arrival and departure, and measure
                    // lateness between planned and actual arrival.
                    ChegadaPlotarMarker = alarme.TerminalOcorrencia.ChegadaPrevista;
                    SaidaPlotarMarker = alarme.TerminalOcorrencia.SaidaPrevista;
                    informacaoTempoAderenciaExcesso = HelperDetalhes.processaFormatoPadraoDiffHoras(alarme.TerminalOcorrencia.ChegadaPrevista, alarme.TerminalOcorrencia.ChegadaRealizada, "", "");

                }
                else if (alarme.TerminalOcorrencia != null && (alarme.RegraOrigem.Value.Equals((int)TiposAlarme.FimAdiantadoViagem) || alarme.RegraOrigem.Value.Equals((int)TiposAlarme.FimAtrasadoViagem)))
                {
                    ChegadaPlotarMarker = alarme.TerminalOcorrencia.ChegadaPrevista;
                    SaidaPlotarMarker = alarme.TerminalOcorrencia.SaidaPrevista;
                    // Trip end alarms use the same markers but measure the difference between
                    // planned and actual departure.
                    informacaoTempoAderenciaExcesso = HelperDetalhes.processaFormatoPadraoDiffHoras(alarme.TerminalOcorrencia.SaidaPrevista, alarme.TerminalOcorrencia.SaidaRealizada, "", "");

                }
                else
                {
                    // Other rules get only an arrival marker, when a terminal exists, and show the
                    // alarm time instead of a difference.
                    if (alarme.TerminalOcorrencia != null)
                        ChegadaPlotarMarker = alarme.TerminalOcorrencia.ChegadaPrevista;
                    informacaoTempoAderenciaExcesso = string.Format("{0:dd/MM HH:mm:ss} ", alarme.DataHoraAlarme);
                }
                // With no company setting the base is 1000, so the threshold becomes 1000 * Fator.
                int distanciaHistorico = (alarme.Empresa.SinoticoDetalhesDistancia ?? 1000) * Fator;

                //Adiciona Timeline ao mapa
                List<HistoricoDE> redMapListHistoricoTotal = new List<HistoricoDE>();

                // Three loads are concatenated: extra points keyed on dataMinima, every point
                // between dataMinima and dataMaxima, and extra points keyed on dataMaxima. The
                // extra loads are bounded by the admin quantity and hour-interval settings.
                redMapListHistoricoTotal.AddRange(_servicoConsulta.CarregarHistoricoAdicional(alarme.CodigoVeiculo, dataMinima, CondicaoBuscaHistorico.PosteriorMaiorIgual, ConfiguracoesAdmin.Configuracoes.QuantidadeMinima, ConfiguracoesAdmin.Configuracoes.IntevaloHorasPontosHistorico));
                redMapListHistoricoTotal.AddRange(_servicoConsulta.CarregarHistoricoContextoFcv(alarme.CodigoVeiculo, dataMinima, dataMaxima));
                redMapListHistoricoTotal.AddRange(_servicoConsulta.CarregarHistoricoAdicional(alarme.CodigoVeiculo, dataMaxima, CondicaoBuscaHistorico.AnteriorMenorIgual, ConfiguracoesAdmin.Configuracoes.QuantidadeMinima, ConfiguracoesAdmin.Configuracoes.IntevaloHorasPontosHistorico));

                string nomeLinhaTerminalDE = string.Empty;
                // These records are loaded by code rather than taken from
                // alarme.TerminalOcorrencia, and they feed the title, the alarm information and
                // the time strings below.
                var terminalOcorrencia = _servicoConsulta.CarregarLinhaTerminalPorCodigo(alarme.CodigoRegistroTerminalOcorrenc.Value);
                var terminalSeguinte = _servicoConsulta.CarregarLinhaTerminalPorCodigo(alarme.CodigoRegistroTerminalOcorrenc.Value + 1);

                // Gives "A > B" when the next terminal exists and only "A" otherwise.
                if (terminalOcorrencia != null)
                    nomeLinhaTerminalDE = (terminalSeguinte != null) ? string.Format("{0} > {1}", terminalOcorrencia.DescricaoTerminal, terminalSeguinte.DescricaoTerminal) : terminalOcorrencia.DescricaoTerminal;

                if (alarme.RegraOrigem.Value.Equals((int)TiposAlarme.IniAdiantadoViagem) || alarme.RegraOrigem.Value.Equals((int)TiposAlarme.IniAtrasadoViagem) || alarme.RegraOrigem.Value.Equals((int)TiposAlarme.FimAdiantadoViagem) || alarme.RegraOrigem.Value.Equals((int)TiposAlarme.FimAtrasadoViagem))
                {
                    // Only the four trip start and end rules build a link configuration.
                    var consultaFCV = _servicoConsulta.CarregarEnlacesPorCodigoLinhaFcv(codigoLinha);
                    // Keeps nothing when terminalOcorrencia or terminalSeguinte is null. Otherwise it keeps links that run from the
                    // occurrence stop to the next one on this route and have a start date, and
                    // takes the one with the lowest Codigo.
                    var enlaces = consultaFCV.Where(e => terminalOcorrencia != null && terminalSeguinte != null && e.CodigoGrupoEntidadeIni.Equals(terminalOcorrencia.CodigoGrupoEntidade) && e.CodigoGrupoEntidadeFim.Equals(terminalSeguinte.CodigoGrupoEntidade) && e.CodigoLinha.Value.Equals(codigoLinha) && e.VigenciaDe.HasValue).OrderBy(e => e.Codigo).ToList();

                    if (enlaces != null && enlaces.Count > 0)
                    {
                        // The logged-in user's company is passed with the first matching link and
                        // the occurrence terminal.
                        var user = Membership.GetUser() as UsuarioMembership;

                        configuracaoLinhaEnlace = new ConfiguracaoEnlace(enlaces.FirstOrDefault(), alarme.TerminalOcorrencia, user.Empresa);
                    }
                }


                // Split point between the "Antes" and "Depois" histories. It defaults to the alarm
                // time; trip start alarms with an occurrence stop use its actual arrival and trip
                // end alarms its actual departure, and these need a value there (.Value).
                long ticksLimite = alarme.DataHoraAlarme.Value.Ticks;

                if (alarme.TerminalOcorrencia != null && (alarme.RegraOrigem.Value.Equals((int)TiposAlarme.IniAdiantadoViagem) || alarme.RegraOrigem.Value.Equals((int)TiposAlarme.IniAtrasadoViagem)))
                    ticksLimite = alarme.TerminalOcorrencia.ChegadaRealizada.Value.Ticks;
                else if (alarme.TerminalOcorrencia != null && (alarme.RegraOrigem.Value.Equals((int)TiposAlarme.FimAdiantadoViagem) || alarme.RegraOrigem.Value.Equals((int)TiposAlarme.FimAtrasadoViagem)))
                    ticksLimite = alarme.TerminalOcorrencia.SaidaRealizada.Value.Ticks;

    
                // The points are cast to RastreamentoHistorico, so every loaded item must be of
                // that type. A point exactly at ticksLimite passes both filters and appears in
                // both lists.
                var historicoAntesChegada = redMapListHistoricoTotal.AsParallel().Where(h => ((RastreamentoHistorico)h).DataHora.Value.Ticks <= ticksLimite).OrderByDescending(h => ((RastreamentoHistorico)h).Codigo).ToList();
                var historicoDepoisChegada = redMapListHistoricoTotal.AsParallel().Where(h => ((RastreamentoHistorico)h).DataHora.Value.Ticks >= ticksLimite).OrderBy(h => ((RastreamentoHistorico)h).Codigo).ToList();

                // Limpa referências criadas no processamento
                alarme.Empresa = null;
                // Empresa can be cleared only after its two settings were read above. Nulling
                // these three references keeps their object graphs out of the serialized Alarme.
                alarme.VeiculoPrincipal = null;
                alarme.LinhasTabelas = null;

                // The boolean tells the helper which side of the limit it is processing. The
                // Codigo ordering from the filters is replaced here by a DataHora ordering.
                var informacaoHistoricoAntes = HelperDetalhes.processaListaHistorico2Model(historicoAntesChegada, distanciaHistorico, true, configuracaoLinhaEnlace, tipoAlarme, ChegadaPlotarMarker, SaidaPlotarMarker).OrderBy(c => c.DataHora).ToList();
                var informacaoHistoricoDepois = HelperDetalhes.processaListaHistorico2Model(historicoDepoisChegada, distanciaHistorico, false, configuracaoLinhaEnlace, tipoAlarme, ChegadaPlotarMarker, SaidaPlotarMarker).OrderBy(c => c.DataHora).ToList();


                // The Chegada and Saida strings prefer actual times and fall back to planned ones
                // when no actual time exists, despite their names.
                var retorno = new
                {
                    Alarme = alarme,
                    Antes = informacaoHistoricoAntes,
                    Depois = informacaoHistoricoDepois,
                    InformacoesAlarmes = HelperDetalhes.MontaInformacoesAlarme(alarme, terminalOcorrencia, null, null) + (informacoes ?? string.Empty),
                    NomeTipoAlarme = new { NomeLinhaTerminalDE = nomeLinhaTerminalDE, tipoAlarme = HelperDetalhes.NomeTipoAlarme(tipoAlarme), DataOcorrencia = string.Format("{0: dd/MM  HH:mm:ss}", alarme.DataHoraAlarme) },
                    DataOcorrencia = string.Format("{0:dd/MM  HH:mm:ss}", alarme.DataHoraAlarme),
                    InformacaoTempoAderenciaExcesso = informacaoTempoAderenciaExcesso,
                    PlotarHistoricoBloqueado = HelperDetalhes.PlotarHighlightHistorico(alarme.RegraOrigem.Value),
                    IdentificaTemplateAlarme = HelperDetalhes.IdentificaTemplateAlarme(tipoAlarme),
                    ChegadaPrevistaTerminalDEStr = terminalOcorrencia == null ? null : (terminalOcorrencia.ChegadaRealizada.HasValue ? terminalOcorrencia.ChegadaRealizada.Value.ToString() : terminalOcorrencia.ChegadaPrevista.ToString()),
                    SaidaPrevistaTerminalDEStr = terminalOcorrencia == null ? null : (terminalOcorrencia.SaidaRealizada.HasValue ? terminalOcorrencia.SaidaRealizada.Value.ToString() : terminalOcorrencia.SaidaPrevista.ToString()),
                    FormasPlotagem = CarregarFormasPlotagemAlarme(informacaoPlotagemHistorico, tipoAlarme)
                };

                // Cyclic references are skipped instead of failing serialization, and members
                // holding null or default values are left out of the JSON entirely.
                return JsonConvert.SerializeObject(retorno, Formatting.None, new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore });
            }
            else
            {
                // The Exception is serialized, not thrown, so the caller receives JSON in both
                // branches.
                return JsonConvert.SerializeObject(new Exception(App_GlobalResources.GeralOperacao.BuscaSemRegistroEncontrado));
            }

        }

        #endregion

        #region "Actions"

        /// <summary>
        /// When all three strings are present, arg1 supplies the date and arg3 and arg4 the times,
        /// e.g. arg1 plus "08:00". TryParse overwrites the initial values, so a failed parse leaves
        /// either date at DateTime.MinValue.
        /// </summary>
        public string Terminais(int fcv, string arg1, string arg3, string arg4, int codigoLinha)
        {
            string terminais = string.Empty;
            if (!string.IsNullOrEmpty(arg1) && !string.IsNullOrEmpty(arg3) && !string.IsNullOrEmpty(arg4))
            {
                DateTime Ida = DateTime.MinValue;
                DateTime Volta = DateTime.MaxValue;

                DateTime.TryParse(arg1 + " " + arg3, out Ida);
                DateTime.TryParse(arg1 + " " + arg4, out Volta);
                terminais = Terminais(fcv, Ida, Volta, codigoLinha);
            }
            else
            {
                terminais = Terminais(fcv, codigoLinha);
            }
            return terminais;
        }

        /// <summary>
        /// Lists the FCV's terminal forms with their control points, limited to the current user's
        /// lines when the user has any.
        /// </summary>
        private string Terminais(int codigoFcv, int codigoLinha)
        {
            var user = Membership.GetUser() as UsuarioMembership;

            //Coleta as linhas do usuário.
            var linhasUsuario = user.LinhasUsuario.Select(e => e.CodigoLinha);

            // 1 - Coleta formas por FCV
            // Verifica se a linha tem relação ao novo padrão UsuarioLinhas
            var listaTerm_Result = _servicoConsulta.CarregarFormasPorFcv(codigoFcv);
            var listaPontosControle = new List<LinhaEntidade>();

            // Valida base antiga para o novo padrão de linha do usuário
            if (linhasUsuario.Count() > 0)
            {
                listaTerm_Result = listaTerm_Result.Where(e => e.CodigoLinha.HasValue && linhasUsuario.Contains(e.CodigoLinha.Value)).ToList();
            }


            // Keys take the form "line;groupEntity", e.g. "12;345", with codigoLinha filling in
            // for forms that have no line.
            var lstGrupoEntidades = listaTerm_Result.Select(x => string.Format("{0};{1}", (x.CodigoLinha ?? codigoLinha).ToString(), x.CodigoGrupoEntidade.ToString())).ToList();

            var consultaPontosControle = _servicoConsulta.CarregarLinhasEntidadesPorLinhaEGrupoEntidade(lstGrupoEntidades);

            var terminalViewModel = new TerminalDetalhesViewModel();
            terminalViewModel.TerminaisPontoControle = new List<Dominio.Operacao.ObjetoValor.TerminalPontoControle>();
            // Each form is paired with the control points sharing its line, or codigoLinha when it
            // has none, and its group entity.
            listaTerm_Result.ForEach(term => terminalViewModel.TerminaisPontoControle.Add(new Dominio.Operacao.ObjetoValor.TerminalPontoControle()
            {
                Terminal = term,
                PontosControle = consultaPontosControle.Where(x => x.CodigoLinha == (term.CodigoLinha ?? codigoLinha) && x.CodigoGrupoEntidade == term.CodigoGrupoEntidade).ToList()
            }));

            if (user.PermissoesUsuario != null)
            {
                // True when any permission carries the GerenciarPrevisaoHorario tag; left at its
                // default when the user has no permission list.
                terminalViewModel.PermiteSelecionarTerminal = user.PermissoesUsuario.Exists(p => p.Tag == (int)PermissoesOperacao.GerenciarPrevisaoHorario);
            }

            string retorno = string.Empty;
            // When filtering leaves no forms, the result is the serialized not-found Exception
            // instead of the view model.
            if (listaTerm_Result != null && listaTerm_Result.Count > 0)
            {
                retorno = JsonConvert.SerializeObject(terminalViewModel, Formatting.None, new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore });
            }
            else
            {
                retorno = JsonConvert.SerializeObject(new Exception(App_GlobalResources.GeralOperacao.BuscaSemRegistroEncontrado));
            }

            return retorno;

        }

        #endregion
    }

}
