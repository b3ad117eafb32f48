/*
 * Serves images of bus lines. One action downloads a static map image of an encoded route from the
 * Google Static Maps API and stores it through the command service. The other returns the stored
 * screenshot of a line in the signed-in user's company, or a shared default image when there is
 * none.
 */
namespace Area.EditorLinhas.Controllers
{

    #region Bibliotecas
    using System;
    using System.Web.Hosting;
    using System.Web.Mvc;
    using Dominio.EditorLinhas.Contratos.Aplicacao;
    using Dominio.Comum.Contratos.Aplicacao;
    using InfraEstrutura;
    using System.Net;
    using System.Web.Security;
    using InfraEstrutura.Acesso;
    #endregion

    public class SourceController : Controller
    {
        #region Atributos da Classe

        /// <summary>
        /// Shared by all instances and filled by the first constructor that finds it null, so the
        /// default image path is not rebuilt on every request.
        /// </summary>
        private static FilePathResult SCREENSHOT_DEFAULT;
        private readonly IEditorLinhasComandoServico _editorLinhasComando;
        private readonly IEditorLinhasConsultaServico _editorLinhasConsulta;
        private IComumConsultaServico _servico = null;

        #endregion

        #region Construtor da Classe

        public SourceController(IComumConsultaServico servico, IEditorLinhasComandoServico editorLinhasComando, IEditorLinhasConsultaServico editorLinhasConsulta)
        {
            _servico = servico;
            _editorLinhasComando = editorLinhasComando;
            _editorLinhasConsulta = editorLinhasConsulta;
            if (SCREENSHOT_DEFAULT == null) SCREENSHOT_DEFAULT = File(HostingEnvironment.ApplicationPhysicalPath + "/Content/EditorLinhas/images/Map-icon.jpg", "image/jpeg");
        }

        #endregion

        #region Thumbnail Map

        public string GerarScreenshotStaticMap(string polyline, int codigoEmpresa, int codigo)
        {
            try
            {
                // The polyline goes in as the enc: part of the path parameter, drawn 5 pixels wide
                // in blue on a 600x600 JPEG.
                var requestUrl = "https://maps.googleapis.com/maps/api/staticmap?size=600x600&format=jpg"
                                 + "&path=weight:5%7Ccolor:blue%7Cenc:" + polyline + "&sensor=false";

                using (var wc = new WebClient())
                {
                    var result = wc.DownloadData(requestUrl);
                    var retorno = _editorLinhasComando.AtualizaScreenshotLinha(result, codigoEmpresa, codigo);
                }
            }
            catch (Exception exception)
            {
                // Any failure, whether in the download or in the storing, is logged and not
                // rethrown; the method returns an empty string in every case.
                Logger.Error(exception);
            }
            return string.Empty;
        }

        /// <summary>
        /// The response is cached for 2400 seconds, which is 40 minutes.
        /// </summary>
        [OutputCacheAttribute(Duration = 2400)]
        public ActionResult ScreenshotLinha(int codigo)
        {
            // The company code comes from the current membership user cast to UsuarioMembership,
            // so the lookup is made with that user's company code.
            var linha = _editorLinhasConsulta.CarregarLinhaPorCodigo(((UsuarioMembership)Membership.GetUser()).CodigoEmpresa, codigo);

            if (linha != null)
            {
                // A screenshot of one byte or less counts as absent. A stored one is sent as
                // image/png, while the fallback is the JPEG default.
                if (linha.Screenshot != null && linha.Screenshot.Length > 1)
                {
                    var result = linha.Screenshot;
                    return File(result, "image/png");
                }
            }
            return SCREENSHOT_DEFAULT;
        }

        #endregion
    }
}
