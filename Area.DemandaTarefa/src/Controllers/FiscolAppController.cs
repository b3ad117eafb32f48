/*
 * Serves the one Android package kept in the folder named by the PathApkUltimaVersao app setting.
 * Index shows the page. A POST to Download streams the file when the folder holds exactly one
 * entry. Otherwise Download renders its view with ContemArquivo false and a message. Any exception
 * is logged and sends the user to Index.
 */
using System;
using System.IO;
using System.Linq;
using System.Web;
using System.Text.RegularExpressions;
using System.Web.Mvc;
using InfraEstrutura;
using System.Configuration;


namespace Area.DemandaTarefa.Controllers
{
    public class FiscolAppController : Controller
    {
        /// <summary>
        /// Group 1 captures the text between ")-" and the trailing "apk". For example,
        /// "Fiscolapp(3)-42.apk" gives "42".
        /// </summary>
        private static Regex regex = new Regex("Fiscolapp\\([0-9]*.*\\)\\-(.*).apk");
        // GET: /FiscolApp/

        public ActionResult Index()
        {
            return View();
        }

        [HttpPost]
        public ActionResult Download()
        {
            Logger.Info("entrou no download", TipoInfoLogger.Depuracao);
            try
            {
                var pathApk = ConfigurationManager.AppSettings["PathApkUltimaVersao"];
                if (!String.IsNullOrEmpty(pathApk))
                {
                    var files = Directory.GetFiles(pathApk);
                    // Zero files and several files both count as not found. No attempt is made to
                    // choose among several.
                    if (files.Count() == 1) //Se só tem 1 presume que é o último
                    {
                        var ultimo = files.First();
                        var match = regex.Match(ultimo);
                        // If the name does not match or group 1 is not an integer, Convert.ToInt32
                        // throws and the catch redirects to Index.
                        int versao = Convert.ToInt32(match.Groups[1].ToString());
                        FileStream fs = new FileStream(ultimo, FileMode.Open, FileAccess.Read);
                        return File(fs, "application/vnd.android.package-archive");
                    }
                    else
                    {
                        ViewBag.ContemArquivo = false;
                        ViewBag.Mensagem = "Arquivo não encontrado";
                        Logger.Info("nao encontrou para download", TipoInfoLogger.Depuracao);
                        return View();
                    }
                }
                else
                {
                    ViewBag.ContemArquivo = false;
                    ViewBag.Mensagem = "Chave Apresentação PathApkUltimaVersao não configurada";
                    Logger.Info("nao configurado no web config PathApkUltimaVersao", TipoInfoLogger.Depuracao);
                    return View();
                }
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return RedirectToAction("Index", "FiscolApp");
            }
        }

    }
}
