/*
 * Builds partial views for an Fcv trip record and prepares data for the alarm-handling screen. The
 * Fcv action loads the trip and overlays live cached state when the trip is in progress. It then
 * narrows the terminals to the user's lines, operations and, optionally, an entity group, and adds
 * enlaces, crews, permissions and a flag saying whether point history remains.
 * CriaViewModelTratarAlarme builds the alarm view model and stores a terminals-and-justifications
 * object in cacheTerminais under a key built from the alarm code, with a three-minute expiry.
 * CarregarListaTerminaisJustificativas polls that same key, returns the entry as JSON and removes
 * it, so both must receive the same alarm code.
 */
#region Bibliotecas

using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Runtime.Caching;
using System.Security.Principal;
using System.Web.Security;

using InfraEstrutura;
using InfraEstrutura.Acesso;
using Dominio.Operacao.Contratos.Aplicacao;
using Dominio.Operacao.Contratos.Repositorios;
using Dominio.Operacao.Enumeradores;
using Dominio.Operacao.ObjetoValor;
using Contexto.Operacao.Entidades;

using System.Threading;

using Area.Comum.Models;
using Area.Operacao.ViewModels.Comboios;
using Area.Operacao.ViewModels.Detalhes;
using Area.Operacao.Models.Administrativo;
using Area.Operacao.Models.Detalhes;
using Area.Operacao.Models;

using Dominio.Comum;
using Dominio.Comum.Enumeradores;
using Contexto.Comum.Entidades;

using Dominio.Operacao.Enumeradores;

using Aplicacao.Geral;

#endregion

namespace Area.Operacao.Controllers
{
    public partial class DetalhesController : Controller
    {
        #region Partial

        /// <summary>
        /// The order of the filters matters: the user-line filter runs before linhasTabela is
        /// computed, while the operation and entity-group filters run after it. As a result,
        /// Enlaces are loaded for every line still visible after the line filter, even if later
        /// filters remove those terminals.
        /// </summary>
        public ActionResult Fcv(int fcv, Nullable<int> codGE)
        {
            var viewModel = new FcvViewModelDE();

            // The signed-in user must be a UsuarioMembership; its lines, operations and
            // permissions drive every filter below.
            UsuarioMembership jIntegration = Membership.GetUser() as UsuarioMembership;
            viewModel.Empresa = jIntegration.Empresa;

            viewModel.Fcv = this._servicoConsulta.CarregarFcv(fcv, true);

            // Live state from the real-time cache replaces the current line, operation, terminal
            // lines and enlace only while the trip's status is EmAndamento.
            FcvOP fcvAtual = this._servicoTempoRealCache.CarregarFCVPorCodigo(fcv);

            if (fcvAtual != null && fcvAtual.Status == StatusFCV.EmAndamento)
            {
                viewModel.LinhaAtual = fcvAtual.CodigoLinha;
                viewModel.OperacaoAtual = fcvAtual.CodigoOperacao;
                viewModel.LinhasDosTerminais = fcvAtual.LinhasDosTerminais;
                viewModel.Fcv.EnlaceAtual = fcvAtual.EnlaceAtual; ;
            }
            else
            {
                // For a trip that is not in progress, or is absent from the real-time cache, the
                // terminal lines come from the stored trip record.
                viewModel.LinhasDosTerminais = viewModel.Fcv.LinhasTerminais;
            }

            // Aplicamos o filtro do grupo de linhas se o usuário for um deles
            // Utilizamos os códigos das linhas caso elas estejam nulas.
            if (jIntegration.LinhasUsuario.Any())
            {
                List<int> linhasUsuario = (from e in jIntegration.LinhasUsuario
                                           select e.CodigoLinha).ToList();
                viewModel.Fcv.Terminais = viewModel.Fcv.Terminais.Where(t => t.CodigoLinha.HasValue &&
                                                                             linhasUsuario.Contains(t.CodigoLinha.Value)).ToList();
                viewModel.LinhasDosTerminais = viewModel.LinhasDosTerminais.Where(e => linhasUsuario.Contains(e.Codigo)).ToList();
            }

            List<int> linhasTabela = (from t in viewModel.Fcv.Terminais
                                      where t.CodigoLinha.HasValue
                                      select t.CodigoLinha.Value).Distinct().ToList();


            // Aplicamos o filtro do veiculo operacao se o usuário for um veiculo operacao
            if (jIntegration.VeiculosOperacoes != null)
            {
                List<int> listaOperacoesUsuario = (from vo in jIntegration.VeiculosOperacoes select vo.Key).ToList();
                if (listaOperacoesUsuario != null)
                {
                    // Terminals whose operation is null or 0 are always kept; any other terminal
                    // is kept only if its operation is a key of the user's VeiculosOperacoes.
                    // Example: user operations {5}; operations 0, 5, 7 and null keep 0, 5 and
                    // null.
                    viewModel.Fcv.Terminais = viewModel.Fcv.Terminais.Where(t => t.CodigoOperacao.HasValue && t.CodigoOperacao.Value != 0
                                                                                    ? (t.CodigoOperacao.HasValue ? listaOperacoesUsuario.Contains(t.CodigoOperacao.Value) : false) : true).ToList();
                }
            }

            // Caso seja passado o código do grupo de entidades, realizamos o filtro e ajustamos o formato
            if (codGE.HasValue)
            {
                // Passing codGE switches the view to terminal format and keeps only terminals
                // whose group-entity code equals it.
                viewModel.FormatoTerminal = true;
                viewModel.Fcv.Terminais = viewModel.Fcv.Terminais.Where(t => t.CodigoGrupoEntidade.Equals(codGE)).ToList();
            }

            // Enlaces come from the terminals' lines when there are any, otherwise from the trip's
            // own line. If neither exists, Enlaces is left unset.
            if (linhasTabela != null && linhasTabela.Count > 0)
                viewModel.Enlaces = this._servicoConsulta.CarregarEnlacesPorCodigoLinhasFcv(linhasTabela);
            else if (viewModel.Fcv.CodigoLinha.HasValue)
                viewModel.Enlaces = this._servicoConsulta.CarregarEnlacesPorCodigoLinhaFcv(viewModel.Fcv.CodigoLinha.Value);

            viewModel.Motoristas = this._servicoConsulta.CarregarMotoristas(fcv);
            viewModel.Cobradores = this._servicoConsulta.CarregarCobradores(fcv);

            // Only permissions with a Tag value are kept. A missing permission list becomes an
            // empty list, so the view always receives a list.
            if (jIntegration.PermissoesUsuario != null)
                viewModel.PermissoesUsuario = (from t in jIntegration.PermissoesUsuario where t.Tag.HasValue
                                               select t.Tag.Value).ToList();
            else
                viewModel.PermissoesUsuario = new List<int>();

            // Recent trips always allow history. For older trips, points are searched from
            // DataHoraInicio using the configured hours interval, and only points before
            // DataHoraFimRealizado count. History is allowed only if at least one such point
            // exists.
            bool PermitirHistorico = true;
            // Para viagens com mais de 3 meses, verificamos se ainda existe histórico de pontos.
            if (viewModel.Fcv.DataExecucao < DateTime.Now.AddMonths(-3))
            {
                // Buscaremos o valor do "codVeiculo"
                int codVeiculo = viewModel.Fcv.Veiculo.CodigoVeiculo;
                // Buscamos os pontos do veiculo de acordo com a data de inicio/fim da viagem
                List<HistoricoDE> historico =
                     this._servicoConsulta.CarregarHistoricoAdicional(
                                                                            codVeiculo,
                                                                            viewModel.Fcv.DataHoraInicio.Value,
                                                                            CondicaoBuscaHistorico.Igual,
                                                                            1,
                                                                            ConfiguracoesAdmin.Configuracoes.IntevaloHorasPontosHistorico)
                                                 .Where(h => h.DataHora < viewModel.Fcv.DataHoraFimRealizado).ToList();

                PermitirHistorico = (historico.Count() > 0);

            }

           
            // The history flag travels in ViewBag rather than in the view model.
            this.ViewBag.PermitirHistorico = PermitirHistorico;

            return PartialView("Partials/FcvPartial", viewModel);
        }

        public ActionResult FcvTerminal(int fcv, int codGE)
        {
            // Terminals for one trip and entity group come straight from the service, with none of
            // the user filters applied in Fcv.
            List<LinhaTerminal> terminais = _servicoConsulta.CarregarFormasPorFcvEGrupoEntidade(fcv, codGE);

            return PartialView("Partials/FcvTerminal", terminais);
        }

        public ActionResult InfoAdicional(int codTerminal, Nullable<bool> carregarLinha)
        {
            var terminal = this._servicoConsulta.CarregarLinhaTerminalPorCodigo(codTerminal);
            var viewModel = new TerminalViewModel(terminal);

            if (terminal.Operacao != null)
                viewModel.DescricaoOperacao = terminal.Operacao.Descricao;

            // The driver and, below, the fare collector are looked up by the terminal's table code
            // and its planned arrival and departure times.
            viewModel.Motorista = this._servicoConsulta.CarregarMotorista(terminal.CodigoLinhasTabelas,
                                                                          terminal.ChegadaPrevista,
                                                                          terminal.SaidaPrevista);

            viewModel.Cobrador = this._servicoConsulta.CarregarCobrador(terminal.CodigoLinhasTabelas,
                                                                        terminal.ChegadaPrevista,
                                                                        terminal.SaidaPrevista);

            return PartialView("Partials/AdicionaisPartial", viewModel);
        }

        [HttpGet]
        public string CarregarListaTerminaisJustificativas(int codigoAlarme)
        {
            // Start of the one-minute waiting window used by the polling loop below.
            var timer = DateTime.Now;
            // This key format must match the one used in CriaViewModelTratarAlarme, or the entry
            // is never found.
            var key =  string.Format("CodigoFCVVeiculoAlarmeTerminais[{0}]", codigoAlarme);
            object retornoTerminais = cacheTerminais.Get(key);

            // Caso a informação ainda não esteja na cache, aguardamos por ela por até um minuto
            if (retornoTerminais != null) 
            {
                // An entry found on the first read is removed so it is served only once; an entry
                // found while polling is removed likewise.
                cacheTerminais.Remove(key);
                return retornoTerminais.ToJson();
            }
            else
            {
                // Checks the cache every 100 ms until the entry appears or one minute has passed
                // since timer, blocking the request thread meanwhile.
                while (retornoTerminais == null && timer.AddMinutes(1) >= DateTime.Now)
                {
                    retornoTerminais = cacheTerminais.Get(key);
                    Thread.Sleep(100);
                }
                if (retornoTerminais != null)
                    cacheTerminais.Remove(key);
                // An empty string signals that nothing was cached within the minute.
                return retornoTerminais == null 
                        ? System.String.Empty 
                        : retornoTerminais.ToJson();
            }
        }

        /// <summary>
        /// Builds the alarm view model and a working AlarmeComum from the arguments. When editing,
        /// for convoy alarms, or for GPS-divergence alarms with both codes present, the working
        /// alarm is replaced by the stored one. codigoFCV is copied into alarme.CodigoLinha.
        /// </summary>
        private TratarAlarmeViewModel CriaViewModelTratarAlarme(Nullable<int> codigoAlarme, Nullable<int> codigoFCV, string regraOrigem, Nullable<int>codigoTerminalOcorrencia, Boolean editarAlarme) {
            TratarAlarmeViewModel viewModel = new TratarAlarmeViewModel();
            viewModel.Terminais = new List<LinhaTerminalDE>();
           
            AlarmeComum alarme = new AlarmeComum();
            //Tipo divergencia gps
            bool origemDivGps = false;
            bool alarmeComboio = false;

            if (codigoAlarme.HasValue)
            {
                viewModel.CodigoAlarme = codigoAlarme.Value;
                alarme.Codigo = codigoAlarme.Value;
            }
            
            if (codigoFCV.HasValue)
            {
                viewModel.CodigoFCv = codigoFCV.Value;
                alarme.CodigoLinha = codigoFCV.Value;
            }

            if (codigoTerminalOcorrencia.HasValue)
            {
                viewModel.CodigoTerminalOcorrecia = codigoTerminalOcorrencia;
                alarme.CodigoRegistroTerminalOcorrenc = codigoTerminalOcorrencia;
            }

            if (!System.String.IsNullOrWhiteSpace(regraOrigem))
            {
                // If TryParse fails, TipoAlarme keeps its default value. Convert.ToInt32 throws if
                // regraOrigem is not numeric text.
                System.Enum.TryParse(regraOrigem, out viewModel.TipoAlarme);
                alarme.RegraOrigem = Convert.ToInt32(regraOrigem);
            }
            // Three alarm types count as GPS-divergence origins, and for them the stored alarm is
            // loaded only when both the FCV code and the alarm code are given.
            if (viewModel.TipoAlarme.Equals(TiposAlarme.ExecucaoDivergnteGps) || viewModel.TipoAlarme.Equals(TiposAlarme.ExecucaoPontosForaDaRota) || viewModel.TipoAlarme.Equals(TiposAlarme.DivergenciaOperacao))
                origemDivGps = true;
            alarmeComboio = viewModel.TipoAlarme.Equals(TiposAlarme.Comboio);

            
            // Carregando os dados do alarme
            if ((editarAlarme || alarmeComboio || (origemDivGps && codigoFCV.HasValue && codigoAlarme.HasValue)))
                alarme = this._servicoConsulta.CarregarAlarmePorCodigoSemTerminal(codigoAlarme.Value).MapearPara<AlarmeComum>();

            // Uses alarme.Codigo, which is either the argument or the code of the stored alarm
            // loaded just above.
            var veiculoAlarme = this._servicoConsulta.CarregarVeiculosAlarmesInfDinPorCodigoAlarme(alarme.Codigo);
            //carrega operações da empresa para preenchimento do combo
            UsuarioMembership usuario = Membership.GetUser() as UsuarioMembership;

            // Operations of the alarm's company are narrowed to those in the user's
            // ListaOperacoes.
            viewModel.Operacoes = this._servicoConsulta.CarregarOperacoesPorEmpresa(alarme.CodigoEmpresa);

            if (viewModel.Operacoes != null)
            {
                viewModel.Operacoes = viewModel.Operacoes.Where(x => usuario.ListaOperacoes.Contains(x.Codigo)).ToList();
            }

            string[]informacoes=null;

            // With at least three entries ordered by Codigo, indexes 1 and 2 are parsed as
            // terminal codes and swapped so index 1 holds the smaller. Example: "42", "900", "850"
            // becomes "42", "850", "900". Index 0 is read as a vehicle code in the convoy branch.
            if (veiculoAlarme != null && veiculoAlarme.Count >= 3)
            {
                informacoes = veiculoAlarme.OrderBy(i => i.Codigo).Select(i => i.Informacao).ToArray();
                    
                if (int.Parse(informacoes[1]) > int.Parse(informacoes[2]))
                {
                    string valor = informacoes[1];
                    informacoes[1] = informacoes[2]; 
                    informacoes[2] = valor;
                }
            }



            if (informacoes != null && informacoes.Any() && veiculoAlarme != null && veiculoAlarme.Count > 1)
            {
                // The start terminal is loaded from the smaller code.
                int codigoTerminalInicio = int.Parse(informacoes[1]);
                alarme.TerminalInicio = this._servicoConsulta.CarregarLinhaTerminalPorCodigo(codigoTerminalInicio);
                // The end terminal is taken from informacoes[2].
                alarme.TerminalFim = this._servicoConsulta.CarregarLinhaTerminalPorCodigo(int.Parse(informacoes[2]));
            }

            // A convoy alarm with exactly three entries yields two vehicles: the alarm's own
            // vehicle at its occurrence terminal and the vehicle from informacoes[0] at terminal
            // informacoes[2]. This branch requires codigoFCV and the occurrence terminal code to
            // have values.
            if (alarmeComboio && veiculoAlarme != null && veiculoAlarme.Count == 3)
            {
                var veiculoComboio = this._servicoConsulta.CarregarVeiculoPorCodigo(Convert.ToInt32(informacoes[0]));
                var comboioPrincipal = this._servicoConsulta.CarregarVeiculoPorCodigo(alarme.CodigoVeiculo);
                var comboioAdicional = new VeiculoComboioViewModel(veiculoComboio.Codigo, codigoFCV.Value, int.Parse(informacoes[2]), veiculoComboio.Identificador);
                var comboioInformado = new VeiculoComboioViewModel(alarme.CodigoVeiculo, codigoFCV.Value, alarme.CodigoRegistroTerminalOcorrenc.Value, comboioPrincipal.Identificador);
                viewModel.VeiculosComboio = new List<VeiculoComboioViewModel>() { comboioInformado, comboioAdicional };
            }

            // In edit mode, the stored observation and status are shown. Each convoy vehicle is
            // marked selected when a child alarm exists for that vehicle.
            if (editarAlarme)
            {
                viewModel.Observacao = alarme.Observacao;
                viewModel.Edicao = true;
                viewModel.StatusSelecionado = alarme.Status;
                if (viewModel.VeiculosComboio != null && viewModel.VeiculosComboio.Count > 0)
                    {
                        var alarmesFilhos= _servicoConsulta.CarregarAlarmesFilhos(viewModel.CodigoAlarme);
                        if (alarmesFilhos != null && alarmesFilhos.Any())
                            viewModel.VeiculosComboio.ForEach(vc => vc.Selecionado = alarmesFilhos.Any(af => af.CodigoVeiculo.Equals(vc.CodigoVeiculo))); 
                    }
            }
            // This result is not placed in the view model. It is stored in the cache for
            // CarregarListaTerminaisJustificativas to pick up.
            TerminaisEJustificativasViewModel terminalOrigemJustificativa = ProcessamentoVAlarmesTerminaisEJustificativas(alarme, veiculoAlarme, informacoes, editarAlarme, codigoFCV, codigoAlarme, origemDivGps);
            // A null codigoAlarme produces the key with empty brackets, which the polling action
            // also builds for the same code.
            var keyTerminais = string.Format("CodigoFCVVeiculoAlarmeTerminais[{0}]", codigoAlarme);
            // The three-minute expiry removes entries that are never fetched; a fetched entry is
            // removed by the poller.
            var expiracaoTerminais = System.DateTimeOffset.Now.AddMinutes(3);
            cacheTerminais.Add(keyTerminais, terminalOrigemJustificativa, expiracaoTerminais);

            return viewModel;
        }
        #endregion

    }
}
