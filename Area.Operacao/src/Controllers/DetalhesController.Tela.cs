/*
 * Builds the vehicle details page for one FCV record. When a positive code is given, it loads the
 * record and trims its alarms and terminals to the lines and operations the logged-in user may
 * see. It also sets ViewBag flags from the user's permissions. If the cached real-time status for
 * the code is PartindoPara or ChegandoEm, a live view model from the cache supplies the position
 * and end terminals; otherwise a default object is built from the stored record. Whichever object
 * is chosen is serialized to JSON in ViewBag.FcvOP for the page's scripts, and when there is no
 * record an empty view model is returned.
 */
using static Area.Comum.Models.ConfiguracoesAdmin;
using Area.Operacao.App_GlobalResources;
using Area.Operacao.Extensions;
using Area.Operacao.Helpers.Detalhes;
using Area.Operacao.ViewModels.Detalhes;
using Area.Operacao.ViewModels.Fcv;
using Area.Operacao.ViewModels.TempoReal;
using Dominio.Operacao.Enumeradores;
using Dominio.Operacao.ObjetoValor;
using Dominio.Operacao.Permissoes.Enumeradores;
using InfraEstrutura.Acesso;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using System.Web.Security;

namespace Area.Operacao.Controllers
{
    /// <summary>
    /// Classe com métodos para os request que retornam a tela de detalhes dos veículos
    /// </summary>
    public partial class DetalhesController : Controller
    {
        /// <summary>
        /// Método que retorna index de detalhes dos veículos
        /// </summary>
        /// <param name="fcv">Código do FCV que deseja-se visualizar os detalhes, se 0 (zero), exibe os detalhes do veículo</param>
        /// <returns></returns>
        public ActionResult Index(int fcv)
        {
            // Defaults that stay in effect when no record is loaded or when later branches do not
            // override them.
            ViewBag.PesquisarRfid = false;
            ViewBag.PermitirHistorico = true;
            // Everything below reads the company, permissions, lines and operations from this
            // membership user.
            UsuarioMembership usuario = Membership.GetUser() as UsuarioMembership;
            FcvDE fcvDE = null;
            ViewBag.KeyMap = usuario.Empresa.ChaveGoogle;
            ViewBag.UrlMaps = "https://maps.google.com/maps/api/js?libraries=places&key=" + ViewBag.KeyMap;

            // Only positive codes trigger a load; zero or a negative code leaves fcvDE null and
            // falls through to the empty-model branch.
            if (fcv > 0)
                fcvDE = _servicoConsulta.CarregarFcv(fcv, false);

            // Permission tags are compared with the enum's GetHashCode, which for an int-backed
            // enum equals its numeric value.
            var permissoes = usuario.PermissoesUsuario.Select(p => p.Tag).ToList();
            ViewBag.VisualizarSinalizadorTerminal = permissoes.Contains(PermissoesOperacao.VisualizarSinalizadorTerminal.GetHashCode());
            ViewBag.VisualizarInconformidadeTerminal = permissoes.Contains(PermissoesOperacao.VisualizarInconformidadeTerminalLinha.GetHashCode());
            ViewBag.VisualizarEdicaoFCV = permissoes.Contains(PermissoesOperacao.VisualizarEdicaoFCV.GetHashCode());

            if (fcvDE != null)
            {
                if (fcvDE.CodigoOperacao != null)
                {
                    // RFID search is enabled only when the record's operation has
                    // BusAberturaPortaRfid exactly equal to "T".
                    var operacao = _servicoConsulta.CarregarOperacoes().FirstOrDefault(o => o.Codigo == fcvDE.CodigoOperacao);
                    ViewBag.PesquisarRfid = operacao.BusAberturaPortaRfid != null && operacao.BusAberturaPortaRfid.Equals("T");
                }
                else
                {
                    ViewBag.PesquisarRfid = false;
                }

                var detalhesViewModels = new DetalhesViewModel();
                {
                    // Permissions are copied to the model only when the list is non-empty.
                    if (usuario.PermissoesUsuario != null && usuario.PermissoesUsuario.Count > 0)
                    {
                        detalhesViewModels.Permissoes = usuario.PermissoesUsuario;
                    }

                    if (usuario.VeiculosOperacoes != null)
                    {
                        var listaOperacoesUsuario = usuario.VeiculosOperacoes.Select(vo => vo.Key).ToList();
                        if (listaOperacoesUsuario != null)
                        {
                            // An alarm is kept when its terminal has no operation, operation 0, or
                            // one of the user's operation keys; with user operations {5, 7},
                            // alarms for 7 and for null stay and an alarm for 9 is removed.
                            fcvDE.VeiculosAlarmes = fcvDE.VeiculosAlarmes.Where(va => (va.TerminalOcorrencia?.CodigoOperacao == null || va.TerminalOcorrencia.CodigoOperacao == 0 || (va.TerminalOcorrencia.CodigoOperacao != null && listaOperacoesUsuario.Contains(va.TerminalOcorrencia.CodigoOperacao.Value)))).ToList();
                        }
                    }

                    // The line filter is stricter than the operation filter: a user with any lines
                    // loses alarms that have no line code, while a user with no lines keeps every
                    // alarm and gets an empty LinhasUsuario.
                    var codigosLinhas = usuario.LinhasUsuario.Select(e => e.CodigoLinha).ToList();
                    if (usuario.LinhasUsuario.Any())
                    {
                        fcvDE.VeiculosAlarmes = fcvDE.VeiculosAlarmes.Where(va => va.TerminalOcorrencia?.CodigoLinha != null && codigosLinhas.Contains(va.TerminalOcorrencia.CodigoLinha.Value)).ToList();
                        detalhesViewModels.LinhasUsuario = codigosLinhas;
                    }
                    else
                    {
                        detalhesViewModels.LinhasUsuario = new List<int>();
                    }

                    // Runs after both filters, so extra information is computed only for alarms
                    // the user will see.
                    fcvDE.VeiculosAlarmes.ToList().ForEach(a => fcvDE.AddInformacoesAdicionaisAlarme(a.Codigo, HelperDetalhes.processaInformacaoAdicional(a, _servicoConsulta)));
                }

                // Shared by both branches below; ignoring reference loops keeps the object graph
                // serializable, and omitting nulls keeps the JSON small.
                JsonSerializerSettings jsonSerializer = new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore, NullValueHandling = NullValueHandling.Ignore };

                AssociaMotoristaAlarmes(fcv, fcvDE.AlarmesDetalhes);

                // Looks up the same code in the real-time cache; only an in-progress departure or
                // arrival uses live data.
                var fcvCache = _servicoTempoRealCache.CarregarFCVPorCodigo(fcv);
                if (fcvCache != null && (fcvCache.Status == StatusFCV.PartindoPara || fcvCache.Status == StatusFCV.ChegandoEm))
                {
                    // Null links are replaced with empty terminal objects before the live view
                    // model is built from them.
                    if (fcvCache.EnlaceAtual == null)
                        fcvCache.EnlaceAtual = new LinhaTerminalOP();
                    if (fcvCache.ProximoEnlace == null)
                        fcvCache.ProximoEnlace = new LinhaTerminalOP();

                    FcvViewModelTR fcvViewModel = null;
                    // With a company, the view model is built with it and also gets the company's
                    // forecast percentage.
                    if(usuario.Empresa != null)
                    {
                        fcvViewModel = new FcvViewModelTR(fcvCache, usuario.Empresa);
                        // Atribui para o FCVViewModel o percentual de calculo da empresa logada para serem usados nos javascripts.
                        fcvViewModel.PercentualCalculoPrevisao = usuario.Empresa.BusPercentualCalcPrevisao;
                    }
                    else
                        fcvViewModel = new FcvViewModelTR(fcvCache);

                    // Copies the live position and terminals onto the stored record so the view's
                    // FCVDE shows current data.
                    fcvDE.PosicaoAtual = fcvViewModel.PosicaoAtual;
                    fcvDE.TerminalInicial = fcvViewModel.TerminalInicial;
                    fcvDE.TerminalFinal = fcvViewModel.TerminalFinal;

                    ViewBag.FCVDE = fcvDE;
                    ViewBag.FcvOP = JsonConvert.SerializeObject(fcvViewModel, Formatting.None, jsonSerializer);
                }
                else
                {
                    // Title format: vehicle, line/table/journey, line description, then completed
                    // over planned trips; the description is left blank when Linhas is null.
                    string tituloVeiculo = $"{fcvDE.Veiculo.IdentificadorVeiculo} - {fcvDE.IdentificadorLinha}/{fcvDE.IdentificadorTabela}/{fcvDE.IdentificadorJornada} - {fcvDE.Linhas?.Descricao} - {Operacoes.Viagens}:  {fcvDE.TextoViagensRealizadas} / {fcvDE.TextoViagensPrevistas}";

                    //Seta os Default do Terminais
                    if (fcvDE.TerminalInicial == null)
                        fcvDE.TerminalInicial = new LinhaTerminalOP();
                    if (fcvDE.TerminalFinal == null)
                        fcvDE.TerminalFinal = new LinhaTerminalOP();

                    var fcvDefault = HelperDetalhes.GetDefaultFcvOP(fcvDE, tituloVeiculo);

                    bool permitirHistorico = true;
                    // Records executed within the last three months always allow history; older
                    // ones allow it only if the additional history query returns at least one
                    // point before DataHoraFimRealizado.
                    if (fcvDE.DataExecucao < DateTime.Now.AddMonths(-3))
                    {
                        permitirHistorico = _servicoConsulta.CarregarHistoricoAdicional(fcvDE.Veiculo.CodigoVeiculo, fcvDE.DataHoraInicio.Value, CondicaoBuscaHistorico.PeriodoExecucao, 1, Configuracoes.IntevaloHorasPontosHistorico).Count(h => h.DataHora < fcvDE.DataHoraFimRealizado) > 0;
                    }
                    ViewBag.PermitirHistorico = permitirHistorico;
                    ViewBag.FcvOP = JsonConvert.SerializeObject(fcvDefault, Formatting.None, jsonSerializer);
                }
                ViewBag.SinoticoBotoesVisible = false;
                detalhesViewModels.Fcv = fcvDE;

                // A record without an operation passes -1 as the operation code.
                if (fcvDE.Veiculo != null)
                    detalhesViewModels.Periodos = _servicoConsulta.CarregarPeriodosPorVeiculo(fcvDE.Veiculo.CodigoVeiculo, fcvDE.CodigoOperacao != null ? fcvDE.CodigoOperacao.GetValueOrDefault() : -1).ToList();

                // Both flags come from the stored record's own status, not from the cache, and are
                // true only for PartindoPara.
                ViewBag.MostrarEnlaceVigente = ((FcvOP)fcvDE).Status == StatusFCV.PartindoPara;
                ViewBag.MostrarPosicaoAtual = ((FcvOP)fcvDE).Status == StatusFCV.PartindoPara;

                if (usuario.PermissoesUsuario != null)
                    ViewBag.PermissoesUsuario = usuario.PermissoesUsuario.Select(p => p.Tag).ToList();

                // Terminals and their lines are limited to the user's lines, and terminals without
                // a line code are dropped; this step is skipped when the user has no lines.
                if (usuario.LinhasUsuario.Any())
                {
                    var linhasUsuario = usuario.LinhasUsuario.Select(e => e.CodigoLinha).ToList();
                    fcvDE.Terminais = fcvDE.Terminais.Where(t => t.CodigoLinha != null && linhasUsuario.Contains(t.CodigoLinha.Value)).ToList();
                    fcvDE.LinhasDosTerminais = fcvDE.LinhasDosTerminais.Where(e => linhasUsuario.Contains(e.Codigo)).ToList();
                }

                if (usuario.VeiculosOperacoes != null)
                {
                    var listaOperacoesUsuario = usuario.VeiculosOperacoes.Select(vo => vo.Key).ToList();
                    // Uses the same operation rule as the alarm filter above: no operation or 0 is
                    // always kept.
                    if (listaOperacoesUsuario != null)
                        fcvDE.Terminais = fcvDE.Terminais.Where(t => ((t.CodigoOperacao == null || t.CodigoOperacao == 0 || (t.CodigoOperacao != null && listaOperacoesUsuario.Contains(t.CodigoOperacao.Value))))).ToList();
                }

                // Set again so ViewBag holds the record with the terminal filters applied, in both
                // the live and default branches.
                ViewBag.FCVDE = fcvDE;

                return View(detalhesViewModels);
            }
            else
            {
                // An empty FcvDE gives the view a non-null record to bind to when nothing was
                // loaded.
                DetalhesViewModel detalhesViewModels = new DetalhesViewModel() { Fcv = new FcvDE() };
                if (usuario.PermissoesUsuario != null)
                    ViewBag.PermissoesUsuario = usuario.PermissoesUsuario.Select(p => p.Tag).ToList();

                return View(detalhesViewModels);
            }
        }
    }
}
