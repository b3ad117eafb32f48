/*
 * Serves the third stage of the route editor, where a route is activated and cloned and its
 * nonconformities, markers, schedules and agenda are loaded and saved. Each action calls the
 * injected command or query service and returns the result as JSON text, or null when the service
 * returns nothing. The temp and rotaTemp flags are passed to the service unchanged. Activation is
 * the only action that checks its input before calling a service.
 */
using System;
using System.Collections.Generic;
using System.Web.Mvc;
using Dominio.EditorRotas.Contratos.Aplicacao;
using InfraEstrutura;
using InfraEstrutura.Acesso;
using Dominio.EditorRotas.Comandos;
using Dominio.EditorRotas.ObjetoValor;
using Area.EditorRotas.Filters;

namespace Area.EditorRotas.Controllers
{
    public class Etapa3Controller : Controller
    {
        private readonly IEditorRotasComandoServico _servicoComando;
        private readonly IEditorRotasConsultaServico _servicoConsulta;

        public Etapa3Controller(IEditorRotasConsultaServico servicoConsulta, IEditorRotasComandoServico servicoComando)
        {
            _servicoComando = servicoComando;
            _servicoConsulta = servicoConsulta;
        }

        [HttpPost]
        public string AtivarSetorRota(int codigoRota, bool rotaTemp, DateTime? dataAgendamento = null)
        {
            // A scheduled date earlier than today is rejected before the service is called. The
            // comparison is against today's date at midnight, so any time today passes and any
            // time yesterday fails. A null date skips the check and reaches the service as null.
            if (dataAgendamento != null && dataAgendamento < DateTime.Now.Date)
            {
                // The rejection is built here as a RespostaComando, so the client gets the same
                // JSON shape as a service response.
                var msg = new RespostaComando();
                msg.Sucesso = false;
                msg.MensagemErro = "A data de agendamento não pode ser menor que a data atual.";
                return msg.ToJson();
            }
            else
            {
                var usuarioAtual = System.Web.Security.Membership.GetUser() as UsuarioMembership;
                // Company and user codes come from the logged-in user's membership record, not
                // from the request. They are passed to the service with the route code, temp flag
                // and date.
                var retorno = _servicoComando.AtivarSetorRota(codigoRota, rotaTemp, dataAgendamento, usuarioAtual.CodigoEmpresa, usuarioAtual.CodigoUsuario);
                return retorno != null ? retorno.ToJson() : null;
            }
        }

        [EtapaFilter]
        public ActionResult Index()
        {
            var usuarioAtual = System.Web.Security.Membership.GetUser() as UsuarioMembership;
            ViewBag.UrlMaps = "https://maps.googleapis.com/maps/api/js?libraries=drawing,geometry&key=" + usuarioAtual.Empresa.ChaveGoogle;
            return View();
        }

        [HttpPost]
        public string ClonarRota(int codigoRota)
        {
            var retorno = _servicoComando.ClonarRota(codigoRota);
            return retorno != null ? retorno.ToJson() : null;
        }

        [HttpGet]
        public string CarregarInconformidades(int codigoRota, bool temp)
        {
            var retorno = _servicoConsulta.CarregarInconformidades(codigoRota, temp);
            return retorno != null ? retorno.ToJson() : null;
        }

        [HttpPost]
        public string SalvarInconformidades(List<InconformidadesTrechos> lista, bool temp)
        {
            var retorno = _servicoComando.SalvarInconformidades(lista, temp);
            return retorno != null ? retorno.ToJson() : null;
        }

        [HttpPost]
        public string SalvarPacmans(int codigoRota, bool rotaTemp, List<PacmansMapa> pacmans)
        {
            var retorno = _servicoComando.SalvarPacmans(codigoRota, rotaTemp, pacmans);
            return retorno != null ? retorno.ToJson() : null;
        }

        [HttpGet]
        public string CarregarRotasTrechosInstrucoes()
        {
            var retorno = _servicoConsulta.CarregarRotasTrechosInstrucoes();
            return retorno != null ? retorno.ToJson() : null;
        }

        [HttpPost]
        public string SalvarSetorRotaHorario(int codigoRota, List<RotaHorarios> rotaHorarios, bool rotaTemp)
        {
            var retorno = _servicoComando.SalvarSetorRotaHorario(codigoRota, rotaHorarios, rotaTemp);
            return retorno != null ? retorno.ToJson() : null;
        }

        [HttpGet]
        public string CarregarSetorRotaHorarioTemp(int codigoRota)
        {
            var retorno = _servicoConsulta.CarregarSetorRotaHorarioTemp(codigoRota);
            return retorno != null ? retorno.ToJson() : null;
        }

        [HttpGet]
        public string CarregarAgendaSetor(int codigoSetor, int codigoRota, bool rotasTemp = false)
        {
            // rotasTemp defaults to false when the request omits it, whereas CarregarAgendaRota
            // requires it.
            var retorno = _servicoConsulta.CarregarAgendaSetor(codigoSetor, codigoRota, rotasTemp);
            return retorno != null ? retorno.ToJson() : null;
        }

        [HttpPost]
        public string SalvarAgendaRota(AgendaRota agenda)
        {
            var retorno = _servicoComando.SalvarAgendaRota(agenda);
            return retorno != null ? retorno.ToJson() : null;
        }

        [HttpGet]
        public string CarregarAgendaRota(int codigoRota, bool rotasTemp)
        {
            var retorno = _servicoConsulta.CarregarAgendaRota(codigoRota, rotasTemp);
            return retorno != null ? retorno.ToJson() : null;
        }
    }
}
