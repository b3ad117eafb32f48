/*
 * Returns the locked and unlocked padlock SVG icons as file results, mapping each app-relative
 * content path to a physical server path and sending it as image/svg+xml.
 */
namespace Area.Autenticador.Controllers
{
    #region Using

    using System.Web.Mvc;

    #endregion

    public class SourceAutenticadorController : Controller
    {
        public FileResult BuscarIconeUserLocked()
        {
            return File(Server.MapPath(Url.Content("~/Content/Autenticador/img/svg/padlock.svg")), "image/svg+xml");
        }

        public FileResult BuscarIconeUserUnlocked()
        {
            return File(Server.MapPath(Url.Content("~/Content/Autenticador/img/svg/padlock-unlock.svg")), "image/svg+xml");
        }
    }
}
