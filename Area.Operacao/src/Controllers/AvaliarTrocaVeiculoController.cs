/*
 * Loads the vehicle-exchange terminal for the given fcv through the injected query service. It
 * also reads the logged-in user's company map key. It passes the terminal to the view as the model
 * and as JSON in ViewBag.
 */
using System.Web.Mvc;
using Area.Operacao.Filters;
using InfraEstrutura.Acesso;
using Dominio.Operacao.Contratos.Aplicacao;
using Newtonsoft.Json;
using System.Web.Security;

namespace Area.Operacao.Controllers
{

    [HandleError]
    public class AvaliarTrocaVeiculoController : Controller
    {
        private readonly IOperacaoConsultaServico _servico;

        public AvaliarTrocaVeiculoController(IOperacaoConsultaServico servico)
        { 
            _servico = servico;
        }

        public ActionResult Index(int fcv)
        {
            // Assumes the current user is a UsuarioMembership; otherwise usuario is null and the next
            // line throws.
            UsuarioMembership usuario = Membership.GetUser() as UsuarioMembership;
            ViewBag.KeyMap = usuario.Empresa.ChaveGoogle;

            var terminalTroca = _servico.CarregarTerminalTrocaPorFCV(fcv);

            // The same object reaches the view twice: serialized here and as the typed model
            // below.
            ViewBag.DadosAvaliarTroca = JsonConvert.SerializeObject(terminalTroca);

            return View(terminalTroca);

        }

    }
}
