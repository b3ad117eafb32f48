/*
 * Renders the error view, handing the current version and the two message strings from the request
 * to it through ViewBag.
 */
#region Bibliotecas

using System.Web.Mvc;
using Area.Comum.Helpers;

#endregion

namespace Area.Setores.Controllers {
    public class ErrorController : Controller {
        /// <summary>
        /// Both strings are bound from the request and are null when not supplied.
        /// </summary>
        public ActionResult Index(string subMessage, string message) {
            ViewBag.Versao = HelperAdmin.getVersaoAtual().VersaoAtual;
            ViewBag.SubMessage = subMessage;
            ViewBag.Message = message;
            return View();
        }
    }
}
