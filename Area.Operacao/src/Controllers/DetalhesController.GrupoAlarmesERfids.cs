/*
 * Builds and submits the alarm-handling screens of the details page. For one alarm, it loads the
 * justification dropdowns for the alarm's origin rule and picks the FCV terminals inside the
 * occurrence's terminal range. For a group of alarms, it rebuilds the posted view model and sends
 * the treatment or edit to the command service. It also serves RFID read lookups and the shapes
 * used to plot an alarm. CriaListaJustificativas builds every justification dropdown, and both
 * lookup paths scope justifications by the company of the user returned by Membership.GetUser().
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using System.Web.Security;
using Area.Operacao.CustomActionResult;
using Area.Operacao.Extensions;
using Area.Operacao.ViewModels.Detalhes;
using AutoMapper;
using RalriLio.Interface.PublicadorServico.PublicadorDados.Entidades;
using RalriLio.Interface.PublicadorServico.PublicadorDados;
using Contexto.Operacao.Entidades;
using Dominio.Comum;
using Dominio.Comum.ObjetoValor;
using Dominio.Operacao.ObjetoValor;
using Dominio.Operacao.Contratos.Aplicacao;
using Dominio.Operacao.ObjetoValor.Request;
using Dominio.Operacao.Servicos;
using Newtonsoft.Json;
using RalriLio.Interface.PublicadorServico;
using System.Runtime.Caching;
using InfraEstrutura.Acesso;
using RalriLio.Interface.PublicadorServico.Context;
using InfraEstrutura.Auditoria;
using System.Net.Http;
using Dominio.Comum.Enumeradores;
using InfraEstrutura;
using Aplicacao.Geral;
using Area.Comum.Controllers;
using Area.Comum.Razor;

namespace Area.Operacao.Controllers
{
    // Area.Operacao.Mapper (um namespace) esconderia AutoMapper.Mapper aqui dentro.
    using Mapper = AutoMapper.Mapper;
    /// <summary>
    /// Controller para operações carregadas dentro da página de Detalhes.
    /// </summary>    
    public partial class DetalhesController : Controller
    {
        /// <summary>
        /// Assembles terminals and justifications for a single alarm. codigoFCV and codigoAlarme
        /// must have values, because .Value is read without a check. When infosAdicionais has more
        /// than one entry, infos must hold at least three items: infos[1] and infos[2] are parsed
        /// as the inclusive first and last terminal codes of the occurrence.
        /// </summary>
        private TerminaisEJustificativasViewModel ProcessamentoVAlarmesTerminaisEJustificativas(AlarmeComum alarme, IList<VeiculoAlarmeInfDin> infosAdicionais, string[] infos, bool editarAlarme, int? codigoFCV, int? codigoAlarme, bool carregarTerminais)
        {
            var user = Membership.GetUser() as UsuarioMembership;

            var fcv = _servicoConsulta.CarregarFcv(codigoFCV.Value, false);
            // This is the FCV detail entry whose code matches the alarm. Its
            // LinhasTabelas.Terminais are the source terminals filtered below.
            var alarmeFCV = fcv.AlarmesDetalhes.FirstOrDefault(a => a.Codigo.Equals(codigoAlarme.Value));

            int? codigoRegraOrigem = alarme.RegraOrigem;

            IEnumerable<SelectListItem> Justificativas = new List<SelectListItem>();
            IEnumerable<SelectListItem> JustificativasInvalidacao = new List<SelectListItem>();
            int codJustificativaSelecionada = 0;
            int codJustificativaInvalidacaoSelecionada = 0;

            // RegraOrigem is a nullable int turned into a string, so a missing rule is sent as an
            // empty string. The company code limits the justifications to the user's company.
            var resultado = _servicoConsulta.CarregarPorRegraOrigem(codigoRegraOrigem.ToString(), user.CodigoEmpresa);

            if (resultado.Justificativas != null && resultado.Justificativas.Count > 0)
            {
                // The selected code stays 0 when the alarm has no justification, which matches the
                // "0" placeholder added by CriaListaJustificativas.
                if (alarme.CodigoJustificativaTabVertical.HasValue)
                    codJustificativaSelecionada = alarme.CodigoJustificativaTabVertical.Value;

                Justificativas = CriaListaJustificativas(resultado.Justificativas, alarme.CodigoJustificativaTabVertical);
            }

            if (resultado.JustificativasInvalidacao != null && resultado.JustificativasInvalidacao.Count > 0)
            {
                // The invalidation list is preselected from the same
                // CodigoJustificativaTabVertical value as the normal list.
                if (alarme.CodigoJustificativaTabVertical.HasValue)
                    codJustificativaInvalidacaoSelecionada = alarme.CodigoJustificativaTabVertical.Value;

                JustificativasInvalidacao = CriaListaJustificativas(resultado.JustificativasInvalidacao, alarme.CodigoJustificativaTabVertical);
            }

            List<LinhaTerminalDE> terminaisModel = new List<LinhaTerminalDE>();

            if (carregarTerminais)
            {
                // Registers the LinhaTerminal to LinhaTerminalDE map through the static AutoMapper
                // API, ignoring the four navigation collections so only scalar fields are copied.
                // EfetuaCorteTerminaisQuebraOuSupressao uses Mapper.Map and is only called after
                // this registration.
                var mapper = Mapper.CreateMap<LinhaTerminal, LinhaTerminalDE>();
                mapper.ForMember(t => t.LinhasTabelas, opt => opt.Ignore());
                mapper.ForMember(t => t.LinhaTabelaOrigem, opt => opt.Ignore());
                mapper.ForMember(t => t.LinhasTerminaisFormas, opt => opt.Ignore());
                mapper.ForMember(t => t.VeiculosAlarmes, opt => opt.Ignore());

                // With one entry or none, no terminal filtering runs, and the view model is
                // returned with an empty terminal list.
                if (infosAdicionais != null && infosAdicionais.Count > 1)
                {
                    int codTerminalIni = int.Parse(infos[1]);
                    int codTerminalFIm = int.Parse(infos[2]);

                    // Recupera TERMINAIS
                    var terminais = alarmeFCV.LinhasTabelas.Terminais.OrderBy(x => x.Codigo).ToList();

                    // Terminals whose CodigoOperacao is null or 0 inherit the FCV's operation
                    // code. This changes the entities loaded from the FCV before they are mapped.
                    terminais.ForEach(x => x.CodigoOperacao = (x.CodigoOperacao.GetValueOrDefault() == 0 ? fcv.CodigoOperacao : x.CodigoOperacao));


                    // Recupera correções de terminais
                    LinhaTerminalDE tempLinhaTerminal = null;
                    // In edit mode, when the FCV has terminal corrections, the corrections decide
                    // which terminals are shown. For example, with range 10..14 and corrections
                    // for codes 11 and 13, only terminals 11 and 13 are added, whatever their
                    // suppression flags. Without corrections, or outside edit mode, the
                    // suppression/break filter is used instead.
                    if (editarAlarme && codigoFCV.HasValue)
                    {
                        List<CorrecaoLinhaTerminal> correcoes = _servicoConsulta.CarregarCorrecoesTerminaisPorFCV(codigoFCV.Value);

                        if (correcoes != null && correcoes.Count > 0)
                        {
                            for (int i = 0; i < terminais.Count; i++)
                            {
                                if (terminais[i].Codigo >= codTerminalIni &&
                                    terminais[i].Codigo <= codTerminalFIm &&
                                    correcoes.Any(ct => ct.Codigo.Equals(terminais[i].Codigo)))
                                {
                                    tempLinhaTerminal = new LinhaTerminalDE();
                                    Mapper.Map(terminais[i], tempLinhaTerminal);

                                    // A missing realized arrival or departure falls back to the
                                    // planned one, so the view always has a time to display.
                                    if (tempLinhaTerminal.ChegadaRealizada.IsNull())
                                        tempLinhaTerminal.ChegadaRealizada = tempLinhaTerminal.ChegadaPrevista;
                                    if (tempLinhaTerminal.SaidaRealizada.IsNull())
                                        tempLinhaTerminal.SaidaRealizada = tempLinhaTerminal.SaidaPrevista;
                                    terminaisModel.Add((tempLinhaTerminal));
                                }
                            }
                        }
                        else
                            terminaisModel = EfetuaCorteTerminaisQuebraOuSupressao(codTerminalIni, codTerminalFIm, terminais);
                    }
                    else
                        terminaisModel = EfetuaCorteTerminaisQuebraOuSupressao(codTerminalIni, codTerminalFIm, terminais);

                }
            }

            List<TerminalViewModel> terminaisViewModel = new List<TerminalViewModel>();

            // The operation-code default is applied again to the mapped copies. This covers
            // terminals from either branch, including the correction branch.
            terminaisModel.ForEach(x => x.CodigoOperacao = (x.CodigoOperacao.GetValueOrDefault() == 0 ? fcv.CodigoOperacao : x.CodigoOperacao));

            if (terminaisModel != null && terminaisModel.Count > 0)
            {
                foreach (var item in terminaisModel)
                    terminaisViewModel.Add(new TerminalViewModel(item));
            }

            // When the service returned no justifications of a kind, that list stays empty, with
            // no placeholder, and its selected code is 0.
            return new TerminaisEJustificativasViewModel
            {
                Terminais = terminaisViewModel,
                JustificativaInvalidacaoSelecionada = codJustificativaInvalidacaoSelecionada,
                Justificativas = Justificativas.ToList(),
                JustificativaSelecionada = codJustificativaSelecionada,
                JustificativasInvalidacao = JustificativasInvalidacao.ToList()
            };
        }

        /// <summary>
        /// Keeps terminals whose code lies in the inclusive range and that have at least one of the
        /// six suppression, planning-break or annulment flags set. For example, with range 5..7,
        /// terminal 6 with SaidaSuprimida true is kept, while terminal 8 is dropped whatever its
        /// flags are. Each kept terminal is copied into a new LinhaTerminalDE rather than returned
        /// as the entity.
        /// </summary>
        private List<LinhaTerminalDE> EfetuaCorteTerminaisQuebraOuSupressao(int codTerminalIni, int codTerminalFIm, List<LinhaTerminal> terminais)
        {
            List<LinhaTerminalDE> terminaisModel = new List<LinhaTerminalDE>();
            LinhaTerminalDE tempLinhaTerminal = null;

            for (int i = 0; i < terminais.Count; i++)
            {
                // Verifica se os terminais estão entre os terminais da ocorrência, se sim adiciona no mapeamento
                if (terminais[i].Codigo >= codTerminalIni &&
                    terminais[i].Codigo <= codTerminalFIm &&
                    (terminais[i].ChegadaSuprimida.ToBool() ||
                    terminais[i].SaidaSuprimida.ToBool() ||
                    terminais[i].ChegadaQuebraPlanejamento.ToBool() ||
                    terminais[i].SaidaQuebraPlanejamento.ToBool() ||
                    terminais[i].ChegadaAnulada.ToBool() ||
                    terminais[i].SaidaAnulada.ToBool()))
                {
                    tempLinhaTerminal = new LinhaTerminalDE();
                    Mapper.Map(terminais[i], tempLinhaTerminal);

                    if (tempLinhaTerminal.ChegadaRealizada.IsNull())
                        tempLinhaTerminal.ChegadaRealizada = tempLinhaTerminal.ChegadaPrevista;
                    if (tempLinhaTerminal.SaidaRealizada.IsNull())
                        tempLinhaTerminal.SaidaRealizada = tempLinhaTerminal.SaidaPrevista;
                    terminaisModel.Add(tempLinhaTerminal);
                }
            }
            return terminaisModel;
        }

        /// <summary>
        /// Builds a dropdown with a "0" placeholder first, followed by one item per justification,
        /// using its code as the value and its description as the text. For example, with
        /// codJustificativa 3 and codes 1 and 3, item "3" is selected. With null or 9, none match
        /// and the placeholder is selected.
        /// </summary>
        private IEnumerable<SelectListItem> CriaListaJustificativas(List<Justificativas> justificativas, int? codJustificativa)
        {
            List<SelectListItem> list = new List<SelectListItem>();
            list.Add(new SelectListItem() { Value = "0", Text = "-- Selecione --" });

            foreach (var item in justificativas)
            {
                SelectListItem select = new SelectListItem();
                select.Value = item.CodigoJustificativa.ToString();
                select.Text = item.DescricaoJustificativa;

                // Every item whose code equals the requested one is marked, so repeated codes
                // would all be selected.
                if (codJustificativa.HasValue && codJustificativa.Value.Equals(item.CodigoJustificativa))
                    select.Selected = true;
                
                list.Add(select);
            }
            // The lookup always finds the placeholder, because it was the first item added, so it
            // is never null here.
            if (!list.Any(x => x.Selected)) list.FirstOrDefault(x => x.Value.Equals("0")).Selected = true;
            return list;
        }
        /// <summary>
        /// Builds the group-treatment view model from the JSON list posted by the page. The first
        /// alarm of the group supplies CodigoAlarme, CodigoFCv, the occurrence terminal, and the
        /// alarm used for the edit state and the justifications. With an empty or null JSON string,
        /// only ExisteConvocacaoParaOAlarme is set, to false.
        /// </summary>
        private TratarAlarmeViewModel CriaViewModelTratarGrupoAlarmes(int? codigoAlarme, int? codigoFCV, string regraOrigem, int?  codigoTerminalOcorrencia, bool editarAlarme, string viewModelJson)
        {
            TratarAlarmeViewModel result = new TratarAlarmeViewModel();
            bool existeConvocacao = false;

            if (!string.IsNullOrEmpty(viewModelJson))
                result.GrupoAlarmes = viewModelJson.JsonToObject<List<TratarGrupoAlarmesViewModel>>();

            if (result.GrupoAlarmes != null)
            {
                result.CodigoAlarme = result.GrupoAlarmes.FirstOrDefault().Codigo;
                
                var listaAlarmes = (result.GrupoAlarmes != null ? result.GrupoAlarmes.Select(s => s.Codigo).ToList() : null);

                // The convocation check covers every alarm code in the group, not just the first
                // one.
                if (listaAlarmes != null)
                    existeConvocacao = _servicoConsulta.ExisteConvocacaoParaAlarme(listaAlarmes); 

                result.CodigoFCv = result.GrupoAlarmes.FirstOrDefault().CodigoLinha;
                
                if(result.GrupoAlarmes.FirstOrDefault().CodigoTerminalOcorrencia.HasValue)
                    result.CodigoTerminalOcorrecia = result.GrupoAlarmes.FirstOrDefault().CodigoTerminalOcorrencia.Value;

                // On a failed parse, Enum.TryParse writes the enum's default value into
                // TipoAlarme. Numeric strings also parse to the matching enum value.
                if (!string.IsNullOrWhiteSpace(regraOrigem))
                    Enum.TryParse(regraOrigem, out result.TipoAlarme);

                var alarme = _servicoConsulta.CarregarAlarmePorCodigo(result.GrupoAlarmes.FirstOrDefault().Codigo).MapearPara<AlarmeComum>();

                // Only editing restores the saved observation and status, and flags the view as an
                // edit.
                if (editarAlarme)
                {
                    result.Observacao = alarme.Observacao;
                    result.Edicao = true;
                    result.StatusSelecionado = alarme.Status;
                }

                ProcessamentoJustificativasGrupoAlarmes(result, regraOrigem, alarme);
            }

            result.ExisteConvocacaoParaOAlarme = existeConvocacao;
            return result;
        }

        /// <summary>
        /// Fills the view model's two justification dropdowns for the given origin rule and
        /// company, preselecting the alarm's CodigoJustificativaTabVertical in both. A list is left
        /// untouched when the service returns none of that kind.
        /// </summary>
        private void ProcessamentoJustificativasGrupoAlarmes(TratarAlarmeViewModel viewModel, string regraOrigem, AlarmeComum alarme)
        {
            var user = Membership.GetUser() as UsuarioMembership;

            // carregar lista de justificativas
            var resultado = _servicoConsulta.CarregarPorRegraOrigem(regraOrigem, user.CodigoEmpresa);

            if (resultado.Justificativas != null && resultado.Justificativas.Count > 0)
            {
                if (alarme.CodigoJustificativaTabVertical != null && alarme.CodigoJustificativaTabVertical.HasValue)
                    viewModel.JustificativaSelecionada = alarme.CodigoJustificativaTabVertical.Value;

                viewModel.Justificativas = CriaListaJustificativas(resultado.Justificativas, alarme.CodigoJustificativaTabVertical);
            }

            if (resultado.JustificativasInvalidacao != null && resultado.JustificativasInvalidacao.Count > 0)
            {
                if (alarme.CodigoJustificativaTabVertical != null && alarme.CodigoJustificativaTabVertical.HasValue)
                    viewModel.JustificativaInvalidacaoSelecionada = alarme.CodigoJustificativaTabVertical.Value;


                viewModel.JustificativasInvalidacao = CriaListaJustificativas(resultado.JustificativasInvalidacao, alarme.CodigoJustificativaTabVertical);
            }
        }

        /// <summary>
        /// Receives the group form posted by the page, rebuilds a TratarAlarmeViewModel, and
        /// applies it to every alarm in GrupoAlarmes. Status must be non-null: "I" sends the
        /// invalidation justification, and any other value sends the normal justification. The
        /// answer is a JSON text with a single boolean Resposta.
        /// </summary>
        [HttpPost]
        public string FinalizarGrupoAlarmes(int CodigoAlarme, int CodigoFCv, TiposAlarme TipoAlarme, LinhaTerminalDE[] Terminais, VeiculoComboioViewModel[] VeiculosComboio, int? CodigoTerminalOcorrecia, int JustificativaSelecionada, int JustificativaInvalidacaoSelecionada, string Status, string StatusSelecionado, string Observacao, bool Edicao, TratarGrupoAlarmesViewModel[] GrupoAlarmes)
        {
            var user = Membership.GetUser() as UsuarioMembership;

            TratarAlarmeViewModel viewModel = new TratarAlarmeViewModel();
            viewModel.CodigoAlarme = CodigoAlarme;
            viewModel.CodigoFCv = CodigoFCv;
            viewModel.CodigoTerminalOcorrecia = CodigoTerminalOcorrecia;
            viewModel.Edicao = Edicao;
            if (GrupoAlarmes != null)
                viewModel.GrupoAlarmes = new List<TratarGrupoAlarmesViewModel>(GrupoAlarmes);
            viewModel.JustificativaInvalidacaoSelecionada = JustificativaInvalidacaoSelecionada;
            viewModel.JustificativaSelecionada = JustificativaSelecionada;
            viewModel.Observacao = Observacao;
            viewModel.Status = Status;
            if (Terminais != null)
                viewModel.Terminais = new List<LinhaTerminalDE>(Terminais);
            viewModel.TipoAlarme = TipoAlarme;
            if (VeiculosComboio != null)
                viewModel.VeiculosComboio = new List<VeiculoComboioViewModel>(VeiculosComboio);

            bool retorno = false;
            // ToList enumerates the lazy GetListAlarmes once, so the conditional filter below and
            // the command calls work on the same materialized list.
            var listaAlarmes = GetListAlarmes(viewModel).ToList<GrupoAlarmesDE>();

            // For the four en-route delay and advance types, the alarms that carry a terminal
            // occurrence record have their terminals altered first, with the flag true when the
            // status is "I". This call's outcome does not affect the returned Resposta.
            if (viewModel.TipoAlarme.Equals(TiposAlarme.AlarmeAtrasoEmRotaEmViagem) ||  viewModel.TipoAlarme.Equals(TiposAlarme.AlarmeAtrasoEmRotaSemViagem) ||
                viewModel.TipoAlarme.Equals(TiposAlarme.AlarmeAdiantamentoEmRotaEmViagem) || viewModel.TipoAlarme.Equals(TiposAlarme.AlarmeAdiantamentoEmRotaSemViagem))
            {
                if (listaAlarmes.Exists(r => r.CodigoRegistroTerminalOcorrenc.HasValue))
                {
                    var listaAlarmesTerminaisAlterar = listaAlarmes.Where(r => r.CodigoRegistroTerminalOcorrenc.HasValue).ToList<GrupoAlarmesDE>();
                    _servicoComando.AlterarTerminaisAdiantadoAtrasadoGrupoAlarmes(listaAlarmesTerminaisAlterar, viewModel.TipoAlarme,
                        viewModel.Status.Equals("I"));
                }
            }
                

            // Edit and first-time treatment take identical arguments and differ only in the
            // command method called. Only that call's boolean decides the response.
            if (viewModel.Edicao)
                // Alterar alarme
            {
                retorno = _servicoComando.EditarGrupoAlarmes(listaAlarmes, viewModel.Status,
                viewModel.Status.Equals("I") ? viewModel.JustificativaInvalidacaoSelecionada : viewModel.JustificativaSelecionada, viewModel.Observacao, user.CodigoUsuario);
            }
            else
            {
                //tratar alarme
                retorno = _servicoComando.TratarGrupoAlarmes(listaAlarmes, viewModel.Status,
                viewModel.Status.Equals("I") ? viewModel.JustificativaInvalidacaoSelecionada : viewModel.JustificativaSelecionada, viewModel.Observacao, user.CodigoUsuario);
            }

            // The JSON is written by hand as a string, so the action returns text instead of a
            // JsonResult.
            if (retorno)
                return "{ \"Resposta\": true }";
            else
                return "{ \"Resposta\": false }";

        }

        /// <summary>
        /// A lazy iterator that turns each posted group item into a GrupoAlarmesDE. The item's
        /// CodigoTerminalOcorrencia goes into CodigoRegistroTerminalOcorrenc, the field tested
        /// before the terminals are altered.
        /// </summary>
        private IEnumerable<GrupoAlarmesDE> GetListAlarmes(TratarAlarmeViewModel viewModel)
        {
            foreach (var alarme in viewModel.GrupoAlarmes)
            {
                yield return new GrupoAlarmesDE() { Codigo = alarme.Codigo, CodigoLinha = alarme.CodigoLinha, CodigoRegistroTerminalOcorrenc = alarme.CodigoTerminalOcorrencia  };
            }
        }
        /// <summary>
        /// Only reads with a HoraParada value reach the partial view. The Where filter is lazy, so
        /// it runs while the view renders.
        /// </summary>
        public ActionResult GetRegistrosRFIDs(int codigoPontoOnibus, int codigoFCV)
        {
            var rfids = _servicoConsulta.CarregarBatidasRFIDSPorFCV(codigoPontoOnibus, codigoFCV);

            return PartialView("Partials/ListaRFIDsPorData", rfids.Where(r => r.HoraParada.HasValue));
        }
        /// <summary>
        /// Renders the full view with the RFID reads for the given terminal and bus stop, without
        /// any filtering.
        /// </summary>
        public ActionResult ListaRFIDs(int codigoTerminal, int codigoPontoOnibus)
        {
            var rfid = _servicoConsulta.CarregarBatidasRFIDS(codigoTerminal, codigoPontoOnibus);
            return View(rfid);
        }

        /// <summary>
        /// Returns the reads for one terminal as JSON text, or an empty string when the service
        /// returns null.
        /// </summary>
        [HttpGet]
        public string CarregarBatidasRFIDSPorTerminal(int codigoTerminal)
        {
            var batidaRFID = _servicoConsulta.CarregarBatidasRFIDSPorTerminal(codigoTerminal);

            if (batidaRFID != null)
            {
                return batidaRFID.ToJson();
            }
            return string.Empty;
        }

        /// <summary>
        /// Chooses which entry of informacoes identifies the shapes. Index 3 is used for the
        /// before- and after-trajectory point alarms, and index 1 for the four en-route delay and
        /// advance alarms. For example, AlarmePontoAnteriorTrajeto with a two-item array returns
        /// null, because at least four items are needed. Any other alarm type also returns null.
        /// </summary>
        private IEnumerable<Contexto.Operacao.Entidades.Forma> CarregarFormasPlotagemAlarme(string[] informacoes, TiposAlarme tipoAlarme)
        {
            if (tipoAlarme.Equals(TiposAlarme.AlarmePontoPosteriorTrajeto) || tipoAlarme.Equals(TiposAlarme.AlarmePontoAnteriorTrajeto))
            {
                if (informacoes != null && informacoes.Length >= 4 && informacoes[3] != null)
                {
                    return _servicoConsulta.CarregarFormasPlotagemAlarme(informacoes[3]);
                }
            }
            else if (tipoAlarme.Equals(TiposAlarme.AlarmeAtrasoEmRotaEmViagem) ||
                tipoAlarme.Equals(TiposAlarme.AlarmeAtrasoEmRotaSemViagem) ||
                tipoAlarme.Equals(TiposAlarme.AlarmeAdiantamentoEmRotaEmViagem) ||
                tipoAlarme.Equals(TiposAlarme.AlarmeAdiantamentoEmRotaSemViagem))
            {
                if (informacoes != null && informacoes.Length >= 2 && informacoes[1] != null)
                {
                    return _servicoConsulta.CarregarFormasPlotagemAlarme(informacoes[1]);
                }
            }
            return null;
        }
    }
}
