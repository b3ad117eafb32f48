/*
 * Serves the second stage of the route editor. Its only action, Index, runs under EtapaFilter and
 * renders the view with a Maps script URL keyed to the logged-in user's company, as the Etapa1 and
 * Etapa3 Index actions do.
 */
using System.Web.Mvc;
using Dominio.EditorRotas.Contratos.Aplicacao;
using InfraEstrutura.Acesso;
using Area.EditorRotas.Filters;

namespace Area.EditorRotas.Controllers
{
    public class Etapa2Controller : Controller
    {
        private readonly IEditorRotasConsultaServico _servicoConsulta;

        public Etapa2Controller(IEditorRotasConsultaServico servicoConsulta)
        {
            _servicoConsulta = servicoConsulta;
        }

        [EtapaFilter]
        public ActionResult Index()
        {
            var usuarioAtual = System.Web.Security.Membership.GetUser() as UsuarioMembership;
            ViewBag.UrlMaps = "https://maps.googleapis.com/maps/api/js?libraries=drawing,geometry&key=" + usuarioAtual.Empresa.ChaveGoogle;
            return View();
        }
    }
}
