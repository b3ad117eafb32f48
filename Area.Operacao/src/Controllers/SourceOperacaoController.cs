/*
 * Serves vehicle icons as images and fetches remote resources for browser scripts, for
 * authenticated callers only. Each icon action asks the injected query service for the stored icon
 * bytes of a vehicle or vehicle type and picks one variant by the numeric tipo. It keeps the raw
 * bytes in the process-wide MemoryCache for 20 minutes and falls back to a bundled default PNG
 * when no icon is found. Proxy downloads an allowed absolute URL and returns it as a base64 data
 * URI wrapped in a JSONP callback.
 */
using InfraEstrutura.Utils;
using System;
using System.Linq;
using System.Web;
using System.Web.Routing;
using System.Web.Mvc;
using System.IO;
using Area.Comum.Filters;
using Area.Comum.Models;
using Dominio.Operacao.Contratos.Aplicacao;
using System.Net.Mime;
using System.Web.UI;

using System.Net;
using System.Net.Security;
using System.Web.Security;
using System.Web.Script.Serialization;

namespace Area.Operacao.Controllers
{
    [HandleAccess,Authorize]
    public class SourceOperacaoController : Controller
    {
        /// <summary>
        /// Query service that supplies vehicle and vehicle-type records. It is set only by the
        /// constructor and shared by every action.
        /// </summary>
        private IOperacaoConsultaServico _servico = null;

        public SourceOperacaoController(IOperacaoConsultaServico servico)
        {
            _servico = servico;
        }


        /// <summary>
        /// Icons are looked up by vehicle code, and cache keys include both codigo and tipo. A
        /// codigo of zero or less skips the lookup and returns the default image.
        /// </summary>
        public ActionResult VeiculoImgSource(int codigo, int tipo)
        {
            String path;

            if (codigo > 0)
            {
                System.Runtime.Caching.MemoryCache myCache = System.Runtime.Caching.MemoryCache.Default;
                string key = string.Format("VeiculoImgSource[{0}][{1}]", codigo, tipo);
                // A cache hit is always sent as image/jpeg, whatever format the stored bytes have.
                if (myCache.Contains(key))
                {                    
                    Response.ContentType = "image/jpeg";
                    return File((byte[])myCache[key], "image/jpeg");
                }
                else
                {
                    var veiculo = _servico.CarregarVeiculoPorCodigo(codigo);
                    byte[] bt = null;
                    if (veiculo != null && veiculo.Tipo != null && veiculo.Tipo.IconeDeslocamento != null && veiculo.Tipo.IconeDeslocamento != null && veiculo.Tipo.IconeDeslocamento != null)
                    {
                        // The tipo values pick the icon: 2 gives the moving icon, 3 the stopped
                        // icon, and any other value the plain icon.
                        if (tipo == 2)
                        {
                            bt = veiculo.Tipo.IconeDeslocamento;
                        }
                        else if (tipo == 3)
                        {
                            bt = veiculo.Tipo.IconeParado;
                        }
                        else
                        {
                            bt = veiculo.Tipo.Icone;
                        }
                        // A missing variant is not cached, so the next request for it queries the
                        // service again.
                        if (bt != null)
                        {
                            // DateTime converts to an absolute expiration, so the entry expires 20
                            // minutes after it was stored, even if it is read often.
                            myCache.Set(key, bt, DateTime.Now.AddMinutes(20));
                            Response.ContentType = "image/jpeg";
                            return File(bt, "image/jpeg");
                        }
                    }
                }
            }

            path = string.Empty;
            Response.ContentType = "image/png";
            // With tipo 3 the stopped default is used, and otherwise the plain default. The third
            // File argument sets a download file name on the response.
            if (tipo.Equals(3))
                path = Server.MapPath(Url.Content(PATH_IMG_PADRAO_PARADO));
            else
                path = Server.MapPath(Url.Content(PATH_IMG_PADRAO));
            return File(path, "image/png", "imgSrc");
        }

        /// <summary>
        /// App-relative paths of the fallback images, resolved to disk paths with Server.MapPath on
        /// each use.
        /// </summary>
        private static string PATH_IMG_PADRAO = "~/Content/Operacao/Images/padrao.png";
        private static string PATH_IMG_PADRAO_PARADO = "~/Content/Operacao/Images/padraoParado.png";

        /// <summary>
        /// The rendered response is output-cached for 1200 seconds, which matches the 20-minute
        /// memory cache below.
        /// </summary>
        [OutputCache(Duration = 1200)]
        public ActionResult VeiculoImgSourcePorTipo(int codigo, int tipo, int? porcentagem)
        {
            try
            {
                System.Runtime.Caching.MemoryCache myCache = System.Runtime.Caching.MemoryCache.Default;
                // A missing percentage means full size, 100.
                porcentagem = porcentagem ?? 100;

                // The cache holds the unresized icon, so requests that differ only in porcentagem
                // share one entry and each resizes it again.
                string key = string.Format("VeiculoImgSourcePorTipo[{0}][{1}]", codigo, tipo);
                if (myCache.Contains(key))
                {
                    Response.ContentType = "image/png";
                    return File(Area.Comum.Helpers.HelperSources.resizeImage((byte[])myCache[key], porcentagem.Value), "image/png");
                }
                else
                {
                    var tipos = _servico.CarregarTiposVeiculosPorCodigo(codigo);
                    byte[] bt = null;
                    // Here the lookup is by vehicle-type code, not by vehicle code.
                    if (tipos != null && tipos.IconeDeslocamento != null && tipos.IconeDeslocamento != null && tipos.IconeDeslocamento != null)
                    {
                        if (tipo == 2)
                        {
                            bt = tipos.IconeDeslocamento;
                        }
                        else if (tipo == 3)
                        {
                            bt = tipos.IconeParado;
                        }
                        else if (tipo == 4) {
                            bt = Area.Comum.Helpers.HelperSources.Escurecer(tipos.IconeDeslocamento);
                        }
                        else
                        {
                            bt = tipos.Icone;
                        }
                        // The entry is stored without first checking that the chosen variant is
                        // non-null.
                        myCache.Set(key, bt, DateTime.Now.AddMinutes(20));
                        Response.ContentType = "image/png";

                        return File(Area.Comum.Helpers.HelperSources.resizeImage(bt, porcentagem.Value), "image/png");
                    }
                }

                String path = String.Empty;
                Response.ContentType = "image/png";
                if (tipo.Equals(3))
                    path = Server.MapPath(Url.Content(PATH_IMG_PADRAO_PARADO));
                else
                    path = Server.MapPath(Url.Content(PATH_IMG_PADRAO));
                return File(path, "image/png", "imgSrc");
            }
            catch
            {
                String path = String.Empty;
                Response.ContentType = "image/png";
                if (tipo.Equals(3))
                    path = Server.MapPath(Url.Content(PATH_IMG_PADRAO_PARADO));
                else
                    path = Server.MapPath(Url.Content(PATH_IMG_PADRAO));
                return File(path, "image/png", "imgSrc");
            }
        }

        public ActionResult VeiculoImgSourcePorTipoComBackground(int codigo, int tipo, int? porcentagem)
        {
            String background = Server.MapPath(Url.Content("~/Content/Operacao/Images/pin_tr2.png"));
            System.Runtime.Caching.MemoryCache myCache = System.Runtime.Caching.MemoryCache.Default;
            porcentagem = porcentagem ?? 100;

            // The key has the same format as in VeiculoImgSourcePorTipo, so entries written here
            // are the ones that action reads. This action writes to the cache but never reads from
            // it.
            string key = string.Format("VeiculoImgSourcePorTipo[{0}][{1}]", codigo, tipo);

            var tipos = _servico.CarregarTiposVeiculosPorCodigo(codigo);
            byte[] bt = null;
            if (tipos != null && tipos.IconeDeslocamento != null && tipos.IconeDeslocamento != null && tipos.IconeDeslocamento != null)
            {
                // Only tipo 2 and 3 are special here; tipo 4 gets the plain icon.
                if (tipo == 2)
                {
                    bt = tipos.IconeDeslocamento;
                }
                else if (tipo == 3)
                {
                    bt = tipos.IconeParado;
                }
                else
                {
                    bt = tipos.Icone;
                }
                if (bt != null)
                {
                    myCache.Set(key, bt, DateTime.Now.AddMinutes(20));
                    Response.ContentType = "image/png";

                    // The icon is resized and drawn over the pin_tr2.png background before it is
                    // returned.
                    return File(Area.Comum.Helpers.HelperSources.resizeImageWithBackground(bt, porcentagem.Value, background), "image/png");
                }
            }

            String path = String.Empty;
            Response.ContentType = "image/png";
            if (tipo.Equals(3))
                path = Server.MapPath(Url.Content(PATH_IMG_PADRAO_PARADO));
            else
                path = Server.MapPath(Url.Content(PATH_IMG_PADRAO));
            return File(path, "image/png", "imgSrc");
        }
        /// <summary>
        /// Faz a requisição de imagem para evitar o erro do cross domain
        /// </summary>
        /// <param name="url">Url da imagem</param>
        /// <param name="callback">Função que será chamada ao retornar os dados</param>
        /// <returns>A imagem em Base64</returns>
        public string Proxy(string url, string callback)
        {
            var response = Response;
            string qs = Uri.UnescapeDataString(Request.QueryString.ToString());

            // An empty query string is refused with 403 before url is looked at.
            if (string.IsNullOrWhiteSpace(qs))
            {
                response.StatusCode = (int)HttpStatusCode.Forbidden;
                response.End();
                return string.Empty;
            }

            Uri destino;
            // The destination must parse as an absolute URI and pass
            // Ferramentas.EnderecoPermitido; otherwise the reply is 403.
            if (!Uri.TryCreate(url, UriKind.Absolute, out destino) || !Ferramentas.EnderecoPermitido(destino))
            {
                response.StatusCode = (int)HttpStatusCode.Forbidden;
                response.End();
                return string.Empty;
            }

            HttpWebRequest request = WebRequest.Create(destino) as HttpWebRequest;
            // Redirects are not followed, so only the checked destination is contacted. The
            // incoming HTTP method is reused for the outgoing request.
            request.AllowAutoRedirect = false;
            request.Method = Request.HttpMethod;
            request.UserAgent = "Mozilla/5.0 (Windows NT 6.1; WOW64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/31.0.1650.63 Safari/537.36";

            WebResponse webResponse = null;

            try
            {
                webResponse = request.GetResponse();
            }
            catch (System.Net.WebException webEx)
            {
                // A failed fetch becomes a 500 reply whose status description is the name of the
                // WebException status.
                response.StatusCode = (int)HttpStatusCode.InternalServerError;
                response.StatusDescription = webEx.Status.ToString();
                response.Write(webEx.Response);
                response.End();
                return string.Empty;
            }

            if (webResponse == null)
            {
                response.End();
                return string.Empty;
            }
            
            Stream s = webResponse.GetResponseStream();
            byte[] buffer = new byte[1024];
            int read = 0;
            bool keepGoing = true;
            MemoryStream mso = new MemoryStream();
            
            // Reads the body in 1024-byte chunks until Read returns 0. For example, a 2500-byte
            // body is read as 1024, 1024 and 452 bytes.
            do {
                read = s.Read(buffer, 0, buffer.Length);
                if (read > 0)
                    mso.Write(buffer, 0, read);
                else
                    keepGoing = false;

                buffer = new byte[1024];
            } while (keepGoing);

            // The upstream content type is kept for the data URI before the response is closed.
            string type = webResponse.ContentType;

            webResponse.Close();
            s.Close();

            byte[] ret = new byte[mso.Length];

            read = 0;
            int offset = 0;
            mso.Position = 0;

            // Copies the buffered body into an array of its exact length, chunk by chunk. For an
            // empty body the first pass copies nothing and the loop ends at offset 0.
            do {
                read = mso.Read(buffer, 0, buffer.Length);
                Array.Copy(buffer, 0, ret, offset, read);
                offset += read;
            } while (offset < mso.Length);

            response.ContentType = "application/javascript";

            JavaScriptSerializer js = new JavaScriptSerializer();

            string baseStr64 = System.Convert.ToBase64String(ret);
            // Produces JSONP such as cb("data:image/png;base64,..."). The serializer quotes and
            // escapes the data URI, but the callback text is inserted exactly as received.
            return callback + "(" + js.Serialize("data:" + type + ";base64," + baseStr64) + ")";
        }
    }
}
