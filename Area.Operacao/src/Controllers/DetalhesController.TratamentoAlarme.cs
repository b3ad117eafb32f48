/*
 * Handles alarm treatment for the details screen: it returns JSON view models for treating or
 * editing a single alarm or a group of alarms, and it records the final treatment through the
 * command service. The treatment request takes one of two paths. Convoy alarms get a total time
 * computed from two vehicles' histories. Other alarms may first change the trip's terminals and
 * are then saved as a one-item alarm group. After building a view model, the trip is evicted from
 * the query service cache when a trip code is given. A private helper selects the terminals that
 * fall in a time window and serializes their forms and line entities.
 */
#region Referências

using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;
using Area.Operacao.Helpers.Detalhes;
using Area.Operacao.ViewModels.Detalhes;
using Contexto.Operacao.Entidades;
using Dominio.Operacao;
using Dominio.Operacao.Contratos.Aplicacao;
using Dominio.Operacao.ObjetoValor;
using InfraEstrutura;
using InfraEstrutura.Acesso;
using Newtonsoft.Json;
using FromUriAttribute = System.Web.Http.FromUriAttribute;

#endregion

namespace Area.Operacao.Controllers
{
    public partial class DetalhesController : Controller
    {
        #region Ações

        #region Métodos Públicos

        /// <summary>
        /// Returns an empty string when no terminal matches the window, and otherwise returns a
        /// JSON object with the matching terminals' forms and line entities.
        /// </summary>
        private string Terminais(int fcv, DateTime de, DateTime ate, int codigoLinha)
        {
            FcvDE ftl = null;
            var resultado = string.Empty;

            // The loaded trip is used without a null check, so an unknown code fails at the filter
            // below.
            ftl = _servicoConsulta.CarregarFcv(fcv);

            // Assumes the membership user is a UsuarioMembership, because the cast throws
            // otherwise.
            var user = (UsuarioMembership)Membership.GetUser();
            var empresa = user.Empresa;

            if (empresa != null)
            {
                // Uses the company's configured margin, or 15 minutes when none is set.
                var sinotico = empresa.SinoticoDetalhesTempo.HasValue
                   ? empresa.SinoticoDetalhesTempo.Value
                   : TimeSpan.FromMinutes(15);

                // Widens the window on both sides by the margin, so 10:00–10:30 with the default
                // becomes 09:45–10:45.
                de = de.Add(-sinotico);
                ate = ate.Add(sinotico);
            }

            var terminalSelecionado = new List<LinhaTerminal>();

            // Keeps a terminal if its planned arrival or departure lies in the window. It also
            // keeps one whose next terminal (code plus one) exists when the terminal departs
            // before the window and the next one arrives after it, such as a departure at 09:40
            // with the next arrival at 10:50. Only the first terminal of each entity group is
            // kept.
            terminalSelecionado.AddRange(
                ftl.Terminais.Where(
                    t =>
                        (t.ChegadaPrevista.Ticks >= de.Ticks && t.ChegadaPrevista.Ticks <= ate.Ticks) ||
                        (t.SaidaPrevista.Ticks >= de.Ticks && t.SaidaPrevista.Ticks <= ate.Ticks) ||
                        (ftl.Terminais.FirstOrDefault(x => x.Codigo == t.Codigo + 1) != null &&
                         t.SaidaPrevista.Ticks < de.Ticks && ftl.Terminais.FirstOrDefault(x => x.Codigo == t.Codigo + 1).ChegadaPrevista.Ticks > ate.Ticks))
                    .GroupBy(t => t.CodigoGrupoEntidade).Select(grupo => grupo.FirstOrDefault()).ToList());

            // When nothing matched, resultado keeps its empty-string value.
            if (terminalSelecionado.Count > 0)
            {
                var terminaisListaFormas = new List<LinhaTerminal>();
                var linhasEntidades = new List<LinhaEntidade>();

                foreach (var item in terminalSelecionado)
                {
                    // Adds exactly one entry per selected terminal, even when the service returns
                    // no form and FirstOrDefault yields null.
                    terminaisListaFormas.Add(_servicoConsulta.CarregarFormasPorFcvEGrupoEntidade(item.CodigoLinhasTabelas, item.CodigoGrupoEntidade).FirstOrDefault());
                    linhasEntidades.AddRange(_servicoConsulta.CarregarLinhasEntidadesPorLinhaEGrupoEntidade(codigoLinha, item.CodigoGrupoEntidade));
                }

                // Because of the one-entry-per-terminal loop above, this list is non-empty
                // whenever the outer check passed.
                if (terminaisListaFormas != null && terminaisListaFormas.Count > 0)
                {
                    var ret = new { TerminaisListaFormas = terminaisListaFormas, LinhasEntidades = linhasEntidades };
                    // Ignores reference loops so that entity graphs pointing back to their parents
                    // can be serialized. It also omits properties that hold default values.
                    resultado = JsonConvert.SerializeObject(ret, Formatting.None, new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore });
                }
                else
                    resultado = JsonConvert.SerializeObject(new Exception(App_GlobalResources.GeralOperacao.BuscaSemRegistroEncontrado));
            }

            return resultado;
        }

        /// <summary>
        /// Método responsável por tratar um alarme
        /// </summary>
        /// <param name="codigoAlarme"></param>
        /// <param name="codigoFCV"></param>
        /// <param name="regraOrigem"></param>
        /// <param name="codigoTerminalOcorrencia"></param>
        /// <param name="viewModelGrupoAlarmes"></param>
        /// <returns></returns>
        [HttpPost]
        public string TratarAlarme(
                [FromUri]int? codigoAlarme,
                [FromUri]int? codigoFCV,
                [FromUri]string regraOrigem,
                [FromUri]int? codigoTerminalOcorrencia,
                string viewModelGrupoAlarmes)
        {
			// A non-empty viewModelGrupoAlarmes selects the group path, and otherwise a single
			// alarm is built.
			ViewModels.Detalhes.TratarAlarmeViewModel viewModel;
            if (string.IsNullOrEmpty(viewModelGrupoAlarmes))
            {
                // The false argument is the only difference from EditarAlarme, which passes true.
                viewModel = CriaViewModelTratarAlarme(codigoAlarme, codigoFCV, regraOrigem, codigoTerminalOcorrencia, false);
                // codigoAlarme is required on this path, because .Value throws when it is null.
                viewModel.ExisteConvocacaoParaOAlarme = _servicoConsulta.ExisteConvocacaoParaAlarme(codigoAlarme.Value);
            }
            else
            {
                viewModel = CriaViewModelTratarGrupoAlarmes(codigoAlarme, codigoFCV, regraOrigem, codigoTerminalOcorrencia, false, viewModelGrupoAlarmes);
            }

            // Evicts the trip from the cache so that later loads reflect the treatment. This is
            // skipped for a null, zero or negative code.
            if (codigoFCV.HasValue && codigoFCV > 0)
                _servicoConsulta.RemoverFcvCache(codigoFCV.Value);

            return viewModel.ToJson();
        }

        /// <summary>
        /// Método responsável por editar o tratamento de um alarme
        /// </summary>
        /// <param name="codigoAlarme"></param>
        /// <param name="codigoFCV"></param>
        /// <param name="regraOrigem"></param>
        /// <param name="codigoTerminalOcorrencia"></param>
        /// <param name="viewModelGrupoAlarmes"></param>
        /// <returns></returns>
        public string EditarAlarme(
            int? codigoAlarme,
            int? codigoFCV,
            string regraOrigem,
            int? codigoTerminalOcorrencia,
            string viewModelGrupoAlarmes)
        {
			// Same flow as TratarAlarme, but it passes true as the fifth builder argument.
			ViewModels.Detalhes.TratarAlarmeViewModel viewModel = null;

            if (string.IsNullOrEmpty(viewModelGrupoAlarmes))
            {               
                viewModel = CriaViewModelTratarAlarme(codigoAlarme, codigoFCV, regraOrigem, codigoTerminalOcorrencia, true);
                viewModel.ExisteConvocacaoParaOAlarme = _servicoConsulta.ExisteConvocacaoParaAlarme(codigoAlarme.Value);
            }
            else
            {               
                viewModel = CriaViewModelTratarGrupoAlarmes(codigoAlarme, codigoFCV, regraOrigem, codigoTerminalOcorrencia, true, viewModelGrupoAlarmes);
            }

            // Evicts the trip from the cache in the same way as in TratarAlarme.
            if (codigoFCV.HasValue && codigoFCV > 0)
                _servicoConsulta.RemoverFcvCache(codigoFCV.Value);

            return viewModel.ToJson();
        }

        /// <summary>
        /// Método responsável por finalizar o tratamento de um alarme
        /// </summary>
        /// <param name="codigoAlarme"></param>
        /// <param name="tipoAlarme"></param>
        /// <param name="terminais"></param>
        /// <param name="justificativaSelecionada"></param>
        /// <param name="status"></param>
        /// <param name="observacao"></param>
        /// <param name="edicao"></param>
        /// <param name="grupoAlarmes"></param>
        /// <returns></returns>
        [HttpPost]
        public string FinalizarAlarme(
            int CodigoAlarme,
            int CodigoFCv,
            Dominio.Comum.Enumeradores.TiposAlarme TipoAlarme,
            LinhaTerminalDE[] Terminais,
            VeiculoComboioViewModel[] VeiculosComboio,
            int? CodigoTerminalOcorrecia,
            int JustificativaSelecionada,
            int JustificativaInvalidacaoSelecionada,
            string Status,
            string StatusSelecionado,
            string Observacao,
            bool Edicao,
            TratarGrupoAlarmesViewModel[] GrupoAlarmes)
        {
            {
                // Copies the posted values into a view model, which the rest of the method reads.
                // Status is compared with "F" and "I", so it must not be null.
                var viewModel = new TratarAlarmeViewModel
                {
                    CodigoAlarme = CodigoAlarme,
                    CodigoFCv = CodigoFCv,
                    CodigoTerminalOcorrecia = CodigoTerminalOcorrecia,
                    Edicao = Edicao
                };

                viewModel.JustificativaInvalidacaoSelecionada = JustificativaInvalidacaoSelecionada;
                viewModel.JustificativaSelecionada = JustificativaSelecionada;
                viewModel.Observacao = Observacao;
                viewModel.Status = Status;
                viewModel.TipoAlarme = TipoAlarme;

                // Array parameters are wrapped in lists only when posted, so the view model's own
                // default remains otherwise.
                if (GrupoAlarmes != null)
                    viewModel.GrupoAlarmes = new List<TratarGrupoAlarmesViewModel>(GrupoAlarmes);

                if (Terminais != null)
                    viewModel.Terminais = new List<LinhaTerminalDE>(Terminais);

                if (VeiculosComboio != null)
                    viewModel.VeiculosComboio = new List<VeiculoComboioViewModel>(VeiculosComboio);
                              

                // Holds the command service's success flag, which selects one of the two fixed
                // JSON answers.
                var gravacao = false;

                var user = (UsuarioMembership)Membership.GetUser();

                // Convoy alarms are saved with the list of selected vehicles and a total time,
                // rather than as an alarm group.
                if (viewModel.TipoAlarme.Equals(Dominio.Comum.Enumeradores.TiposAlarme.Comboio))
                {
                    var listaVeiculosComboio = new List<int>();
                    // Stays a fresh Comboios when the status is not "F" or no vehicles were
                    // posted. Its default TempoTotal is then what gets saved.
                    var historicoComboio = new Comboios();

                    if (viewModel.Status.Equals("F") && viewModel.VeiculosComboio != null &&
                        viewModel.VeiculosComboio.Count > 0)
                    {
                        var alarme = _servicoConsulta.CarregarAlarmePorCodigo(viewModel.CodigoAlarme);

                        var sinotico = alarme.Empresa.SinoticoDetalhesTempo.HasValue
                            ? alarme.Empresa.SinoticoDetalhesTempo.Value
                            : TimeSpan.FromMinutes(15);

                        // Centres a window on the alarm time, using the company margin or 15
                        // minutes on each side.
                        var centrarDe = alarme.DataHoraAlarme.Value.Add(-sinotico);
                        var centrarAte = alarme.DataHoraAlarme.Value.Add(sinotico);

                        // The alarm's dynamic vehicle information is ordered by code, and the
                        // first value is read as the code of the principal tablet vehicle. Both
                        // steps need at least one entry and a numeric value.
                        var totalVeiculos = (from t in alarme.VeiculosAlarmesInfDin orderby t.Codigo select t.Informacao).ToArray();

                        var codigoVeiculoPrincipalTablet = Convert.ToInt32(totalVeiculos[0]);
                        // Loads the histories of the alarming vehicle and the principal vehicle
                        // over the same window, ordered by code, as input to the convoy
                        // processing.
                        var historicoVeiculoAlarme = _servicoConsulta.CarregarHistoricoPorDataEReferencia(alarme.CodigoVeiculo, centrarDe, centrarAte, sinotico, alarme.DataHoraAlarme.Value).OrderBy(t => t.Codigo).ToList();
                        var historicoVeiculoPrincipalTablet = _servicoConsulta.CarregarHistoricoPorDataEReferencia(codigoVeiculoPrincipalTablet, centrarDe, centrarAte, sinotico, alarme.DataHoraAlarme.Value).OrderBy(t => t.Codigo).ToList();

                        historicoComboio = HelperDetalhes.ProcessarHistoricoComboio(true, alarme.Empresa, alarme,
                            historicoVeiculoAlarme,
                            historicoVeiculoPrincipalTablet);

                        // Only the vehicles the user ticked are sent to the command service.
                        foreach (var veiculo in viewModel.VeiculosComboio)
                            if (veiculo.Selecionado)
                                listaVeiculosComboio.Add(veiculo.CodigoVeiculo);
                    }

                    // Edicao chooses between editing an existing convoy treatment and creating a
                    // new one. Both calls receive the same arguments.
                    gravacao = viewModel.Edicao
                        ? _servicoComando.EditarAlarmeComboio(viewModel.CodigoAlarme, viewModel.Status, viewModel.JustificativaSelecionada,
                            viewModel.Observacao, viewModel.CodigoFCv, listaVeiculosComboio, user.CodigoUsuario, historicoComboio.TempoTotal)
                        : _servicoComando.TratarAlarmeComboio(viewModel.CodigoAlarme, viewModel.Status, viewModel.JustificativaSelecionada, viewModel.Observacao,
                            viewModel.CodigoFCv, listaVeiculosComboio, user.CodigoUsuario, historicoComboio.TempoTotal);

                    return gravacao ? "{ \"Resposta\": \"Alarme tratado com sucesso!\"}" : "{ \"Resposta\": \"Erro ao tratar alarme!\"}";
                }
                else
                {
                    // Driver and occupancy alarms with posted terminals change the trip structure
                    // before the alarm is saved.
                    if(viewModel.Terminais != null 
                        && viewModel.Terminais.Count>0
                        && (viewModel.TipoAlarme.Equals(Dominio.Comum.Enumeradores.TiposAlarme.Motorista) 
                        || viewModel.TipoAlarme.Equals(Dominio.Comum.Enumeradores.TiposAlarme.Lotacao)))
                    {                        
                        // Status "I" saves the original terminal structure before it is altered
                        // for the planning break. That order keeps a copy the edit path can later
                        // revert to.
                        if(viewModel.Status.Equals("I"))
                        {                      
                            _servicoComando.SalvarEstruturaOriginalTerminais(viewModel.Terminais, viewModel.CodigoAlarme, viewModel.CodigoFCv);
                            _servicoComando.AlterarTerminaisQuebraPlanejamento(viewModel.Terminais);
                        }
                        else if (viewModel.Edicao)
                        {
                            // Editing to any status other than "I" restores the structure saved
                            // above.
                            _servicoComando.ReverterEstruturaOriginalTerminais(viewModel.Terminais, viewModel.CodigoAlarme, viewModel.CodigoFCv);
                        }
                    }
                    else if ((viewModel.TipoAlarme.Equals(Dominio.Comum.Enumeradores.TiposAlarme.Adiantado) ||
                        viewModel.TipoAlarme.Equals(Dominio.Comum.Enumeradores.TiposAlarme.Atrasado) ||
                        viewModel.TipoAlarme.Equals(Dominio.Comum.Enumeradores.TiposAlarme.Seguinte) ||
                        viewModel.TipoAlarme.Equals(Dominio.Comum.Enumeradores.TiposAlarme.Anterior))
                        && viewModel.CodigoTerminalOcorrecia.HasValue)
                    {
                        // Early, late, next and previous alarms adjust terminals around the
                        // occurrence terminal. The last argument tells the service whether the
                        // status is "I".
                        _servicoComando.AlterarTerminaisAdiantadoAtrasado(viewModel.CodigoTerminalOcorrecia.Value, viewModel.CodigoFCv, viewModel.TipoAlarme, viewModel.Status.Equals("I"));
                    }

                    // Status "I" takes the invalidation justification, and other statuses take the
                    // regular one. A value of 0 is sent as null below.
                    var justificativaId = viewModel.Status.Equals("I") ? viewModel.JustificativaInvalidacaoSelecionada : viewModel.JustificativaSelecionada;

                    // Saves the alarm as a one-item group that carries its code, its status and
                    // its trip code. Edicao chooses between edit and new treatment.
                    gravacao = viewModel.Edicao ?
                        _servicoComando.EditarGrupoAlarmes(new List<GrupoAlarmesDE> { new GrupoAlarmesDE { Codigo = viewModel.CodigoAlarme, Status = viewModel.Status, CodigoLinha = viewModel.CodigoFCv } }, viewModel.Status, justificativaId != 0 ? justificativaId : (int?)null, viewModel.Observacao, user.CodigoUsuario)
                        : _servicoComando.TratarGrupoAlarmes(new List<GrupoAlarmesDE> { new GrupoAlarmesDE { Codigo = viewModel.CodigoAlarme, Status = viewModel.Status, CodigoLinha = viewModel.CodigoFCv } }, viewModel.Status, justificativaId != 0 ? justificativaId : (int?)null, viewModel.Observacao, user.CodigoUsuario);

                }

                // Both branches answer with a fixed JSON object whose Resposta text depends only
                // on the success flag.
                return gravacao ? "{ \"Resposta\": \"Alarme tratado com sucesso!\"}" : "{ \"Resposta\": \"Erro ao tratar alarme!\"}";
            }
        }

        /// <summary>
        /// Método responsável por incluir o BI para junção de viagens
        /// </summary>
        /// <param name="fcv">Código da ficha de viagem</param>
        /// <param name="incluir">V/Verdadeiro | F/Falso</param>
        /// <returns>Boolean</returns>
        public bool IncluirBI(int fcv, bool incluir)
        {
            // Passes the trip code and the flag to the command service and returns its result
            // unchanged.
            return _servicoComando.IncluirBI(fcv, incluir);
        }

        #endregion

        #endregion
    }
}
