/*
 * Builds the alarm data behind a vehicle-trip detail screen, and returns a vehicle's last known
 * position. Alarms for a trip code come either from a loaded trip object (FcvDE) or from direct
 * queries to _servicoConsulta. The user's operations, and for some actions the user's lines,
 * narrow the alarm list. Each alarm then gets extra information and driver details before being
 * grouped by status into a partial view or a JSON object. The private helper and the overload
 * dispatcher at the end support these actions.
 */
using Contexto.Comum.Entidades;
using Contexto.Operacao.Entidades;
using Dominio.Operacao.Contratos.Aplicacao;
using Dominio.Operacao.ObjetoValor;
using Dominio.Operacao.Enumeradores;
using InfraEstrutura;
using InfraEstrutura.Acesso;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using Area.Operacao.Helpers.Detalhes;
using Area.Operacao.ViewModels.Detalhes;
using Aplicacao.Geral;
using System.Web.Security;
using AutoMapper;


namespace Area.Operacao.Controllers
{
    // Area.Operacao.Mapper (um namespace) esconderia AutoMapper.Mapper aqui dentro.
    using Mapper = AutoMapper.Mapper;
    public partial class DetalhesController : Controller
    {
        /// <summary>
        /// Returns the mobile alarm table for one status. A trip code of zero or less skips loading
        /// and works on an empty FcvDE.
        /// </summary>
        public ActionResult BuscarAlarmesPorStatusMobile(int fcv, int statusAlarme, bool? mostrarApenasAlarmes)
        {

            var fcvDe = new FcvDE();
            if (fcv > 0)
                fcvDe = _servicoConsulta.CarregarFcv(fcv, forceDb: false);

            var usuario = Membership.GetUser() as UsuarioMembership;
            if (usuario?.VeiculosOperacoes != null)
            {
                // An alarm survives the operation filter if it has no terminal, its operation code
                // is null or 0, or that code is one of the user's operations. With user operations
                // {3, 7}, an alarm with operation 5 is dropped and one with operation 0 is kept.
                var listaOperacoesUsuario = usuario.VeiculosOperacoes.Select(vo => vo.Key).ToList();

                if (listaOperacoesUsuario != null)
                    fcvDe.VeiculosAlarmes = (fcvDe.VeiculosAlarmes
                        .Where(va => va.TerminalOcorrencia?.CodigoOperacao == null || va.TerminalOcorrencia.CodigoOperacao.Value == 0
                                        || (va.TerminalOcorrencia.CodigoOperacao.HasValue && listaOperacoesUsuario.Contains(va.TerminalOcorrencia.CodigoOperacao.Value)))).ToList();

            }

            // ToList takes a snapshot of the alarms before each one's extra information is
            // registered on fcvDe under its code.
            fcvDe.VeiculosAlarmes.ToList().ForEach(a => fcvDe.AddInformacoesAdicionaisAlarme(a.Codigo, HelperDetalhes.processaInformacaoAdicional(a, _servicoConsulta)));

            AssociaMotoristaAlarmes(fcv, fcvDe.AlarmesDetalhes);

            Mapper.CreateMap<VeiculoAlarme, AlarmeComum>();

            ViewBag.MostrarApenasAlarmes = mostrarApenasAlarmes ?? true;

            var alarmes = new List<AlarmeViewModel>();

            FiltroStatusAlarmes filtroStatusAlarme;
            // A numeric string parses for any integer, even one outside the enum. A status of 99
            // therefore matches no branch below and renders an empty table.
            if (Enum.TryParse(statusAlarme.ToString(), out filtroStatusAlarme))
            {
                // Pendente reads AlarmesPendentes, Ignorado reads AlarmesValidos and Revisado
                // reads AlarmesInvalidados.
                if (filtroStatusAlarme.Equals(FiltroStatusAlarmes.Pendente))
                {
                    alarmes = fcvDe.AlarmesPendentes
                        .Select(a => new AlarmeViewModel(a))
                        .ToList();
                }
                else if (filtroStatusAlarme.Equals(FiltroStatusAlarmes.Ignorado))
                {
                    alarmes = fcvDe.AlarmesValidos
                        .Select(a => new AlarmeViewModel(a))
                        .ToList();
                }
                else if (filtroStatusAlarme.Equals(FiltroStatusAlarmes.Revisado))
                {
                    alarmes = fcvDe.AlarmesInvalidados
                        .Select(a => new AlarmeViewModel(a))
                        .ToList();
                }
            }

            return PartialView("../Alarmes/Partials/TabelaAlarmesMobilePartial", alarmes);
        }

        public ActionResult BuscarAlarmes(int fcv)
        {
            var fcvDe = new FcvDE();
            if (fcv > 0)
                fcvDe = _servicoConsulta.CarregarFcv(fcv, forceDb: false);

            var usuario = Membership.GetUser() as UsuarioMembership;
            if (usuario?.VeiculosOperacoes != null)
            {
                var listaOperacoesUsuario = usuario.VeiculosOperacoes.Select(vo => vo.Key).ToList();

                if (listaOperacoesUsuario != null)
                    fcvDe.VeiculosAlarmes = (fcvDe.VeiculosAlarmes
                        .Where(va => va.TerminalOcorrencia?.CodigoOperacao == null || va.TerminalOcorrencia.CodigoOperacao.Value == 0
                                        || (va.TerminalOcorrencia.CodigoOperacao.HasValue && listaOperacoesUsuario.Contains(va.TerminalOcorrencia.CodigoOperacao.Value)))).ToList();

                // The line filter applies only when the user has lines. It then drops every alarm
                // without a terminal or a terminal line code, even those the operation filter
                // above let through.
                if (usuario.LinhasUsuario.Any())
                {
                    var codigosLinhas = usuario.LinhasUsuario.Select(e => e.CodigoLinha);
                    fcvDe.VeiculosAlarmes = fcvDe.VeiculosAlarmes.Where(va => va.TerminalOcorrencia?.CodigoLinha != null && codigosLinhas.Contains(va.TerminalOcorrencia.CodigoLinha.Value)).ToList();
                }
            }

            fcvDe.VeiculosAlarmes.ToList().ForEach(a => fcvDe.AddInformacoesAdicionaisAlarme(a.Codigo, HelperDetalhes.processaInformacaoAdicional(a, _servicoConsulta)));

            AssociaMotoristaAlarmes(fcv, fcvDe.AlarmesDetalhes);

            return PartialView("Partials/AlarmesStatusPartial", fcvDe);
        }

        /// <summary>
        /// Builds the pending, ignored/revised and occurred alarm lists as a JSON string. It
        /// queries by line and table at the user's access level instead of loading an FcvDE.
        /// </summary>
        public object BuscaAlarmes(int fcv)
        {
            try
            {
                var usuario = Membership.GetUser() as UsuarioMembership;

                var alarmes = _servicoConsulta.CarregarVeiculosAlarmesPorLinhaTabela(fcv, usuario.TipoUsuario.NivelAcesso).MapearListaPara<AlarmeComum>();

                var alarmesMotorista = _servicoConsulta.CarregarAlarmesMotoristaPorFCV(fcv);

                var terminais = _servicoConsulta.CarregarTerminaisPorFCV(fcv);

                // Each parallel iteration writes only to its own alarm, so the shared lists are
                // only read. An alarm with no matching driver record gets empty strings instead of
                // null.
                alarmes.AsParallel().ForAll(a =>
                {
                    var alarmeMotorista = alarmesMotorista.FirstOrDefault(am => am.CodigoAlarme.Equals(a.Codigo));

                    a.DescricaoMotorista = alarmeMotorista != null ? alarmeMotorista.DescricaoMotorista : string.Empty;
                    a.IdentificadorMotorista = alarmeMotorista != null ? alarmeMotorista.IdentificadorMotorista : string.Empty;

                    if (a.CodigoRegistroTerminal.HasValue)
                    {
                        // The end terminal is the record right after the start. A
                        // CodigoRegistroTerminal of 40 takes terminal 40 as start and 41 as end,
                        // and a missing record leaves that side null.
                        a.TerminalInicio = terminais.FirstOrDefault(t => t.Codigo == a.CodigoRegistroTerminal.Value);
                        a.TerminalFim = terminais.FirstOrDefault(t => t.Codigo == ((a.CodigoRegistroTerminal.Value) + 1));
                    }
                });

                if (usuario.VeiculosOperacoes != null)
                {
                    var listaOperacoesUsuario = usuario.VeiculosOperacoes.Select(vo => vo.Key).ToList();

                    if (listaOperacoesUsuario != null)
                        alarmes = (alarmes.Where(va => va.TerminalOcorrencia == null || va.TerminalOcorrencia.CodigoOperacao == null || va.TerminalOcorrencia.CodigoOperacao == 0
                                        || (va.TerminalOcorrencia.CodigoOperacao != null && listaOperacoesUsuario.Contains((int)va.TerminalOcorrencia.CodigoOperacao)))).ToList();

                }

                if (usuario.LinhasUsuario.Any())
                {
                    var codigosLinhas = usuario.LinhasUsuario.Select(e => e.CodigoLinha);
                    alarmes = alarmes.Where(va => va.TerminalOcorrencia != null && va.TerminalOcorrencia.CodigoLinha != null && codigosLinhas.Contains((int)va.TerminalOcorrencia.CodigoLinha)).ToList();
                }


                alarmes.ToList().ForEach(a => a.InformacaoAdicional = HelperDetalhes.processaInformacaoAdicional(a, _servicoConsulta));

                // Only alarms whose Estornado is exactly "F" go on to the status groups. The
                // comparison is ordinal and case-sensitive.
                alarmes = alarmes.Where(va => va.Estornado.Equals("F"));

                // Status "P" goes to pendentes, "F" or "A" to ignoradosRevisados, and "I" to
                // ocorridos. Any other status appears in none of the three lists.
                var alarmesPendentes = alarmes.Where(va => va.Status.Equals("P"))
                                              .Select(a => new AlarmeViewModel(a)).ToList();

                var alarmesIgnoradosERevisados = alarmes.Where(va => va.Status.Equals("F") || va.Status.Equals("A"))
                                                        .Select(a => new AlarmeViewModel(a)).ToList();

                var alarmesOcorridos = alarmes.Where(va => va.Status.Equals("I"))
                                              .Select(a => new AlarmeViewModel(a)).ToList();


                return new
                {
                    pendentes = alarmesPendentes,
                    ignoradosRevisados = alarmesIgnoradosERevisados,
                    ocorridos = alarmesOcorridos
                }.ToJson();
            }
            catch (Exception ex)
            {
                // Any failure, including a null user, ends here and the caller receives an empty
                // string instead of JSON.
                Logger.Error(ex);
                return string.Empty;
            }
        }

        [HttpGet]
        public JsonResult CarregarUltimaLatitudeLongitudeVeiculo(int codigoVeiculo)
        {
            // Without a stored position, or with null coordinates, the result stays at 0,0.
            var retorno = new { Latitude = 0.0, Longitude = 0.0 };

            var posicao = _servicoConsulta.CarregarVeiculoUltimaPosicao(codigoVeiculo).FirstOrDefault();
            if (posicao != null)
            {
                double latitudeParaRetorno = posicao.Latitude != null ? (double)posicao.Latitude : 0;
                double longitudeParaRetorno = posicao.Longitude != null ? (double)posicao.Longitude : 0;
                // Stored coordinates are scaled by dividing by 1,000,000, so -23550520 becomes
                // -23.55052. A zero value stays 0.0.
                retorno = new
                {
                    Latitude = latitudeParaRetorno != 0 ? latitudeParaRetorno / 1000000 : 0.0,
                    Longitude = longitudeParaRetorno != 0 ? longitudeParaRetorno / 1000000 : 0.0
                };
            }

            // AllowGet is needed because MVC refuses to return JSON to a GET request otherwise.
            return Json(retorno, JsonRequestBehavior.AllowGet);
        }

        #region Métodos Privados

        /// <summary>
        /// Fills driver description and identifier on alarms the caller already holds, matching by
        /// alarm code. An empty or null sequence skips the query.
        /// </summary>
        private void AssociaMotoristaAlarmes(int fcv, IEnumerable<AlarmeComum> alarmes)
        {
            if (alarmes != null && alarmes.Any())
            {
                var alarmesMotorista = _servicoConsulta.CarregarAlarmesMotoristaPorFCV(fcv);

                alarmes.AsParallel().ForAll(a =>
                {
                    // If the driver query returns null, the alarms keep whatever driver data they
                    // already had.
                    if (alarmesMotorista != null)
                    {
                        var alarmeMotorista = alarmesMotorista.FirstOrDefault(am => am.CodigoAlarme.Equals(a.Codigo));

                        a.DescricaoMotorista = alarmeMotorista != null ? alarmeMotorista.DescricaoMotorista : string.Empty;
                        a.IdentificadorMotorista = alarmeMotorista != null ? alarmeMotorista.IdentificadorMotorista : string.Empty;
                    }
                });
            }
        }

        #endregion

        /// <summary>
        /// Uses the time-bounded overload only when the date and both times are non-empty.
        /// Otherwise it falls back to the overload that takes just line and trip.
        /// </summary>
        public string EnlacesTerminais(int codigoLinha, int fcv, string fcvDataString, string fcvHoraInicioString, string fcvHoraFimString)
        {
            if (!string.IsNullOrEmpty(fcvDataString) && !string.IsNullOrEmpty(fcvHoraInicioString) && !string.IsNullOrEmpty(fcvHoraFimString))
            {
                DateTime fcvHoraInicio;
                // Date and time are joined with a space and parsed with the current culture. A
                // failed parse leaves DateTime.MinValue, which is still passed on.
                DateTime.TryParse(fcvDataString + " " + fcvHoraInicioString, out fcvHoraInicio);
                DateTime fcvHoraFim;
                DateTime.TryParse(fcvDataString + " " + fcvHoraFimString, out fcvHoraFim);

                return this.EnlacesTerminais(codigoLinha, fcv, fcvHoraInicio, fcvHoraFim);
            }
            return this.EnlacesTerminais(codigoLinha, fcv);

        }

    }
}
