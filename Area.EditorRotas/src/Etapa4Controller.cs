/*
 * Exposes the fourth step of the route editor as MVC actions. Each action forwards its parameters
 * to the query service for reads or the command service for writes, and returns the service's
 * response serialized with ToJson. The two services arrive through the constructor and are the
 * only state the actions share. The current user is read from Membership where company and user
 * codes or the company's map key are needed. When a service returns null, its action returns null
 * instead of JSON.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using System.Web.Script.Serialization;
using System.Web.Security;
using Area.EditorRotas.Filters;
using Contexto.Comum;
using Contexto.EditorRotas.Entidades;
using Dominio.EditorRotas.Contratos.Aplicacao;
using Dominio.EditorRotas.Enumeradores;
using Dominio.EditorRotas.ObjetoValor;
using InfraEstrutura;
using InfraEstrutura.Acesso;
using InfraEstrutura.Geral;

namespace Area.EditorRotas.Controllers
{
    public class Etapa4Controller : Controller
    {
        private readonly IEditorRotasComandoServico   _servicoComando;
        private readonly IEditorRotasConsultaServico _servicoConsulta;

        public Etapa4Controller(IEditorRotasConsultaServico servicoConsulta, IEditorRotasComandoServico servicoComando)
        {
            _servicoComando  = servicoComando;
            _servicoConsulta = servicoConsulta;
        }

        [HttpPost]
        public string AtivarSetorRota(int codigoRota, bool rotaTemp, DateTime? dataAgendamento = null)
        {
            // The check compares against midnight today, so any time on the current day passes.
            // With now at 15:00, a value of 09:00 today is accepted, while 23:59 yesterday is
            // rejected and never reaches the service. A null date skips the check and is passed on
            // as null.
            if (dataAgendamento != null && dataAgendamento < DateTime.Now.Date)
            {
                var message = new RespostaComando
                {
                    Sucesso      = false,
                    MensagemErro = "A data de agendamento não pode ser menor que a data atual."
                };

                return message.ToJson();
            }

            // The company and user codes sent to the command come from the logged-in user, not
            // from the request.
            var usuarioMembership = Membership.GetUser() as UsuarioMembership;

            var resposta = _servicoComando.AtivarSetorRota(codigoRota, rotaTemp, dataAgendamento, usuarioMembership.CodigoEmpresa, usuarioMembership.CodigoUsuario);

            if (resposta != null)
            {
                // The informative message cookie is written only when the service succeeded and
                // its Objeto equals the string Ativa. Any other value, or a failed response, still
                // returns JSON but sets no cookie.
                if (resposta.Sucesso && resposta.Objeto.Equals("Ativa"))
                {
                    // The cookie value is a JSON object with Tipo and Mensagem, carrying the
                    // service's success message for client code that reads mensagem_servidor.
                    Response.SetCookie(new HttpCookie("mensagem_servidor",
                        new JavaScriptSerializer().Serialize(new
                        {
                            Tipo     = ETipoMensagemServidor.Informativo,
                            Mensagem = resposta.MensagemSucesso
                        })));
                }

                // The JSON body is returned in both the success and failure cases; the cookie is
                // sent in addition to it.
                return resposta.ToJson();
            }

            return null;
        }

        /// <summary>
        /// Only Index carries EtapaFilter; the JSON actions in this controller run without it.
        /// </summary>
        [EtapaFilter]
        public ActionResult Index()
        {
            var usuarioMembership = Membership.GetUser() as UsuarioMembership;

            // The Maps JavaScript URL, loading the drawing and geometry libraries, is built on
            // each request from the company's stored key and handed to the view through ViewBag.
            ViewBag.UrlMaps = "https://maps.googleapis.com/maps/api/js?libraries=drawing,geometry&key=" + usuarioMembership.Empresa.ChaveGoogle;

            return View();
        }

        [HttpPost]
        public string ClonarRota(int codigoRota)
        {
            var resposta = _servicoComando.ClonarRota(codigoRota);

            if (resposta != null)
            {
                return resposta.ToJson();
            }

            return null;
        }

        [HttpGet]
        public string CarregarInconformidades(int codigoRota, bool temp)
        {
            var resposta = _servicoConsulta.CarregarInconformidades(codigoRota, temp);

            if (resposta != null)
            {
                return resposta.ToJson();
            }

            return null;
        }

        [HttpPost]
        public string SalvarInconformidades(List<InconformidadesTrechos> lista, bool temp)
        {
            // The list comes from model binding on the request and is handed to the service
            // unchanged, together with the temp flag.
            var resposta = _servicoComando.SalvarInconformidades(lista, temp);

            if (resposta != null)
            {
                return resposta.ToJson();
            }

            return null;
        }

        [HttpPost]
        public string SalvarPacmans(int codigoRota, bool rotaTemp, List<PacmansMapa> pacmans)
        {
            var resposta = _servicoComando.SalvarPacmans(codigoRota, rotaTemp,  pacmans);

            if (resposta != null)
            {
                return resposta.ToJson();
            }

            return null;
        }

        [HttpGet]
        public string CarregarRotasTrechosInstrucoes()
        {
            var resposta = _servicoConsulta.CarregarRotasTrechosInstrucoes();

            if (resposta != null)
            {
                return resposta.ToJson();
            }

            return null;
        }

        [HttpPost]
        public string SalvarSetorRotaHorario(int codigoRota, List<RotaHorarios> rotaHorarios, bool rotaTemp)
        {
            var resposta = _servicoComando.SalvarSetorRotaHorario( codigoRota, rotaHorarios, rotaTemp);

            if (resposta != null)
            {
                return resposta.ToJson();
            }

            return null;
        }

        [HttpGet]
        public string CarregarSetorRotaHorarioTemp(int codigoRota)
        {
            var resposta = _servicoConsulta.CarregarSetorRotaHorarioTemp(codigoRota);

             if (resposta != null)
            {
                return resposta.ToJson();
            }

            return null;
        }

        [HttpGet]
        public string CarregarAgendaSetor(int codigoSetor, int codigoRota)
        {
            // Always passes false as the third argument, so callers of this action cannot set that
            // flag from the request.
            var resposta = _servicoConsulta.CarregarAgendaSetor(codigoSetor, codigoRota, false);

            if (resposta != null)
            {
                return resposta.ToJson();
            }

            return null;
        }
    }
}
