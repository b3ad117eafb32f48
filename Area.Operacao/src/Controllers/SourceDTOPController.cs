/*
 * Serves fixed images over HTTP. Each image action passes a key from Resources.ImgResources to
 * ImageResource.GetImg to get a URL, resolves it to a disk path, reads the whole file into memory
 * and returns it as image/png. Actions share no state, and any exception is logged and ends in a
 * null result.
 */
using Area.Operacao.Resource;
using InfraEstrutura;
using System;
using System.IO;
using System.Web;
using System.Web.Mvc;
using System.Web.UI;

namespace Area.Operacao.Controllers
{
    public class SourceDTOPController : Controller
    {
        //
        // GET: /SourceDTOP/
        public ActionResult Index()
        {
            return View();
        }

        /// <summary>
        /// Duration is in seconds, so 86400 is one day, and VaryByParam "*" keys the cache entry on
        /// every query-string and form value.
        /// </summary>
        [OutputCache(NoStore = true, Duration = 86400, Location = OutputCacheLocation.Client, VaryByParam = "*")]
        public ActionResult BusStopWait()
        {
            try
            {
                // Url.Content expands a leading "~" to the application root before MapPath turns
                // it into a disk path; a failure here or in the read below lands in the catch.
                var img = Server.MapPath(Url.Content(ImageResource.GetImg(Resources.ImgResources.BusStopWait)));
                if (!String.IsNullOrEmpty(img))
                {
                    byte[] bt = System.IO.File.ReadAllBytes(img);
                    // The type is declared as PNG whatever the file holds.
                    return File(bt, "image/png");
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            // Reached on an empty path or after a logged error; MVC turns a null result into an
            // empty response, so the client gets no image bytes.
            return null;
        }

        [OutputCache(NoStore = true, Duration = 86400, Location = OutputCacheLocation.Client, VaryByParam = "*")]
        public ActionResult BusStopOk()
        {
            try
            {
                var img = Server.MapPath(Url.Content(ImageResource.GetImg(Resources.ImgResources.BusStopOk)));
                if (!String.IsNullOrEmpty(img))
                {
                    byte[] bt = System.IO.File.ReadAllBytes(img);
                    return File(bt, "image/png");
                }
            }
            catch(Exception ex)
            {
                Logger.Error(ex);
            }
            return null;
        }

        /// <summary>
        /// Same steps as BusStopWait with a different resource key.
        /// </summary>
        [OutputCache(NoStore = true, Duration = 86400, Location = OutputCacheLocation.Client, VaryByParam = "*")]
        public ActionResult BusStopRed()
        {
            try
            {
                var img = Server.MapPath(Url.Content(ImageResource.GetImg(Resources.ImgResources.BusStopRed)));
                if (!String.IsNullOrEmpty(img))
                {
                    byte[] bt = System.IO.File.ReadAllBytes(img);
                    return File(bt, "image/png");
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            return null;
        }

        /// <summary>
        /// Same steps again; only the resource key passed to GetImg differs.
        /// </summary>
        [OutputCache(NoStore = true, Duration = 86400, Location = OutputCacheLocation.Client, VaryByParam = "*")]
        public ActionResult AjaxLoaderLarge()
        {
            try
            {
                var img = Server.MapPath(Url.Content(ImageResource.GetImg(Resources.ImgResources.AjaxLoaderLarge)));
                if (!String.IsNullOrEmpty(img))
                {
                    byte[] bt = System.IO.File.ReadAllBytes(img);
                    return File(bt, "image/png");
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            return null;
        }
	}
}
