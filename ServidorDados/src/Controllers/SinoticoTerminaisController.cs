/*
 * Serves the terminal synoptic view and a Reset action that asks the EventBridge singleton to
 * refresh its data-server listeners, then returns the reported handler count as JSON.
 */
using Client.Web.Service;
using InfraEstrutura;
using System.Web.Hosting;
using System.Web.Mvc;

namespace ServidorDados.Controllers
{
    public class SinoticoTerminaisController : Controller
    {
        public ActionResult Index()
        {
            return View();
        }

        public string Reset()
        {
            var total = EventBridge.Instancia.ServidorDadosAtualizarListeners();
            var response = $"Total de Handlers reiniciados: {total}";

            return response.ToJson();
        }
    }
}
