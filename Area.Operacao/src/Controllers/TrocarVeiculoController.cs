/*
 * Index returns the default view with no model or ViewBag data, and the controller has no
 * Authorize attribute.
 */
using System;
using System.Web;
using System.Web.Mvc;

namespace Area.Operacao.Controllers
{
    [HandleError]
    public class TrocarVeiculoController : Controller
    {
        // GET: /TrocarVeiculo/

        public ActionResult Index()
        {
            return View();
        }

    }
}
