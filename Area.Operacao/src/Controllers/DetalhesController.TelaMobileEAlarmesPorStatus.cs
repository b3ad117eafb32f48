/*
 * Two controller actions load an FCV record through the query service and narrow its vehicle
 * alarms to what the logged-in membership user may see. IndexMobile filters the alarms by the
 * user's operations and adds extra information to each remaining alarm. It then renders the mobile
 * view with a JSON FcvOP payload, taken from the real-time cache when the record is unallocated
 * and built from the record otherwise. BuscarAlarmesPorStatus filters by access level, operation
 * and line, then picks pending, valid or invalidated alarms and renders them in a partial table.
 */
#region Includes

using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using Area.Operacao.App_GlobalResources;
using Area.Operacao.Helpers.Detalhes;
using Area.Operacao.ViewModels.Detalhes;
using AutoMapper;
using Dominio.Operacao.Contratos.Aplicacao;
using Dominio.Operacao.ObjetoValor;
using Dominio.Operacao.Permissoes.Enumeradores;
using InfraEstrutura.Acesso;
using Area.Operacao.ViewModels.TempoReal;
using Newtonsoft.Json;
using System.Web.Security;
using Dominio.Operacao.Enumeradores;
using Contexto.Operacao.Entidades;
using Contexto.Comum.Entidades;
using Operacoes = Area.Operacao.App_GlobalResources.Operacoes;

#endregion

namespace Area.Operacao.Controllers
{
    // Area.Operacao.Mapper (um namespace) esconderia AutoMapper.Mapper aqui dentro.
    using Mapper = AutoMapper.Mapper;
    public partial class DetalhesController : Controller
    {
        public ActionResult IndexMobile(int fcv)
        {
            ViewBag.PesquisarRfid = false;

            // When fcv is zero or negative, no load happens and this empty record flows through
            // every later step.
            var fcv_detalhes = new FcvDE();

            if (fcv > 0)
                fcv_detalhes = _servicoConsulta.CarregarFcv(fcv, false);

            var usuario = Membership.GetUser() as UsuarioMembership;

            // The company's Google key from the user record is appended to the maps script address
            // the view loads.
            ViewBag.UrlMaps = "https://maps.google.com/maps/api/js?libraries=places&key=" + usuario.Empresa.ChaveGoogle;
            // Permission tags are integers, so each enum member is cast to int before the Contains
            // checks.
            var PermissoesUsuario = usuario.PermissoesUsuario.Select(p => p.Tag).ToList();
            ViewBag.VisualizarSinalizadorTerminal = PermissoesUsuario.Contains((int)PermissoesOperacao.VisualizarPainelSinalizaodrTerminal);
            ViewBag.VisualizarInconformidadeTerminal = PermissoesUsuario.Contains((int)PermissoesOperacao.VisualizarPainelInconformidadeTerminal);
            if (usuario.VeiculosOperacoes != null)
            {
                var listaOperacoesUsuario = usuario.VeiculosOperacoes.Select(vo => vo.Key).ToList();
                if (listaOperacoesUsuario != null)
                {
                    // An alarm with a nonzero operation code is kept only if that code is among
                    // the user's operations. Alarms with no terminal occurrence, a null code or
                    // code zero always pass. With user operations {3,5}, codes 5 and 0 are kept
                    // and code 7 is dropped.
                    fcv_detalhes.VeiculosAlarmes = fcv_detalhes.VeiculosAlarmes.Where(va => va.TerminalOcorrencia?.CodigoOperacao != null && va.TerminalOcorrencia.CodigoOperacao != 0 ? va.TerminalOcorrencia.CodigoOperacao != null && listaOperacoesUsuario.Contains(va.TerminalOcorrencia.CodigoOperacao.Value) : true).ToList();
                }
            }

            // This runs after filtering, so extra information is gathered only for alarms the user
            // may see, keyed by alarm code.
            fcv_detalhes.VeiculosAlarmes.ToList().ForEach(a => fcv_detalhes.AddInformacoesAdicionaisAlarme(a.Codigo, HelperDetalhes.processaInformacaoAdicional(a, _servicoConsulta)));

            // These settings ignore reference loops and omit null and default-valued properties
            // from the FcvOP JSON in both branches.
            var jsonSerializerSettings = new JsonSerializerSettings() { ReferenceLoopHandling = ReferenceLoopHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore };
            AssociaMotoristaAlarmes(fcv, fcv_detalhes.AlarmesDetalhes);

            if (fcv_detalhes.Status == StatusFCV.Desalocada)
            {
                // For an unallocated record, the payload comes from the real-time cache rather
                // than the loaded record, and the view is told to show its refresh option.
                var jsonObj = _servicoTempoRealCache.CarregarFCVPorCodigo(fcv);
                var fcvViewModel = new FcvViewModelTR(jsonObj);
                ViewBag.FcvOP = JsonConvert.SerializeObject(fcvViewModel, Formatting.None, jsonSerializerSettings);

                ViewBag.ShowAtualizar = true;
            }
            else
            {
                // Example: vehicle 101, line L1, table T2, journey J3, description Centro, 4 done
                // and 6 planned give "101 - L1/T2/J3 - Centro - " plus the Viagens resource text
                // plus ":  4 / 6". A null Linhas leaves the line and description slots empty.
                string tituloViagem1 = string.Format("{0} - {1}/{2}/{3} - {4} - " + Operacoes.Viagens + ":  {5} / {6}", fcv_detalhes.Veiculo.IdentificadorVeiculo, fcv_detalhes.Linhas != null ? fcv_detalhes.Linhas.Identificador : string.Empty, fcv_detalhes.IdentificadorTabela, fcv_detalhes.IdentificadorJornada, fcv_detalhes.Linhas != null ? fcv_detalhes.Linhas.Descricao : string.Empty
                    , fcv_detalhes.TextoViagensRealizadas, fcv_detalhes.TextoViagensPrevistas);

                ViewBag.FcvOP = JsonConvert.SerializeObject(HelperDetalhes.GetDefaultFcvOP(fcv_detalhes, tituloViagem1), Formatting.None, jsonSerializerSettings);
            }

            ViewBag.MostrarPartialAlarmes = false;
            var detalhesViewModel = new DetalhesViewModel
            {
                Fcv = fcv_detalhes
            };
            return View(detalhesViewModel);
        }

        public ActionResult BuscarAlarmesPorStatus(int fcv, int statusAlarme, bool? mostrarApenasAlarmes)
        {
            var fcv_detalhes = new FcvDE();

            if (fcv > 0)
                fcv_detalhes = _servicoConsulta.CarregarFcv(fcv, false);

            var usuario = Membership.GetUser() as UsuarioMembership;

            // Keeps alarms whose event user type has an access level at or above the user's. With
            // user level 2, a level 1 alarm is dropped and a level 3 alarm is kept.
            if (usuario.TipoUsuario != null)
                fcv_detalhes.VeiculosAlarmes = fcv_detalhes.VeiculosAlarmes.Where(va => usuario.TipoUsuario.NivelAcesso <= va.AlarmesEventos.TipoUsuario.NivelAcesso).ToList();

            if (usuario.VeiculosOperacoes != null)
            {
                var listaOperacoesUsuario = usuario.VeiculosOperacoes.Select(vo => vo.Key).ToList();
                if (listaOperacoesUsuario != null)
                    fcv_detalhes.VeiculosAlarmes = fcv_detalhes.VeiculosAlarmes.Where(va => va.TerminalOcorrencia?.CodigoOperacao != null && va.TerminalOcorrencia.CodigoOperacao != 0 ? va.TerminalOcorrencia.CodigoOperacao != null && listaOperacoesUsuario.Contains(va.TerminalOcorrencia.CodigoOperacao.Value) : true).ToList();
            }

            // Filtra apenas os alarmes das linhas que o usuario logado tem permissao
            var linhasUsuario = usuario.LinhasUsuario.Select(e => e.CodigoLinha).ToList();
            // An empty line list skips this filter, so a user with no lines sees alarms from every
            // line. Alarms with no line code always pass.
            if (linhasUsuario != null && linhasUsuario.Count > 0)
                fcv_detalhes.VeiculosAlarmes = fcv_detalhes.VeiculosAlarmes.Where(va => va.TerminalOcorrencia?.CodigoLinha == null || (va.TerminalOcorrencia.CodigoLinha != null && linhasUsuario.Contains(va.TerminalOcorrencia.CodigoLinha.Value))).ToList();
            fcv_detalhes.VeiculosAlarmes.ToList().ForEach(a => fcv_detalhes.AddInformacoesAdicionaisAlarme(a.Codigo, HelperDetalhes.processaInformacaoAdicional(a, _servicoConsulta)));
            AssociaMotoristaAlarmes(fcv, fcv_detalhes.AlarmesDetalhes);

            // A missing flag defaults to showing only alarms.
            ViewBag.MostrarApenasAlarmes = mostrarApenasAlarmes ?? true;

            var alarmesViewModel = new List<AlarmeViewModel>();
            Mapper.CreateMap<VeiculoAlarme, AlarmeComum>();
            FiltroStatusAlarmes status;

            // Any integer string parses, so a value matching none of the three handled members
            // leaves the list empty.
            if (Enum.TryParse(statusAlarme.ToString(), out status))
            {
                if (status.Equals(FiltroStatusAlarmes.APendente))
                {
                    // The access-level check is repeated on this status list, and a user with no
                    // type sees every entry.
                    alarmesViewModel = fcv_detalhes.AlarmesPendentes.Where(ap => usuario.TipoUsuario == null || usuario.TipoUsuario.NivelAcesso <= ap.AlarmesEventos.TipoUsuario.NivelAcesso).Select(a => new AlarmeViewModel(a)).ToList();
                }
                else if (status.Equals(FiltroStatusAlarmes.Valido))
                {
                    alarmesViewModel = fcv_detalhes.AlarmesValidos.Where(ap => usuario.TipoUsuario == null || usuario.TipoUsuario.NivelAcesso <= ap.AlarmesEventos.TipoUsuario.NivelAcesso).Select(a => new AlarmeViewModel(a)).ToList();
                }
                else if (status.Equals(FiltroStatusAlarmes.Invalido))
                {
                    alarmesViewModel = fcv_detalhes.AlarmesInvalidados.Where(ap => usuario.TipoUsuario == null || usuario.TipoUsuario.NivelAcesso <= ap.AlarmesEventos.TipoUsuario.NivelAcesso).Select(a => new AlarmeViewModel(a)).ToList();
                }
            }

            // The view is resolved by a relative path into the Alarmes partials folder.
            return PartialView("../Alarmes/Partials/TabelaAlarmesPartial", alarmesViewModel);
        }
    }
}
