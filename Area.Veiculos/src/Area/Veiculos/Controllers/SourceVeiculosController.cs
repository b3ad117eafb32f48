/*
 * Serves vehicle marker images to authorized users and relays remote content as JSONP.
 * VeiculoImgSourcePorTipo and MarkerColor load a TipoVeiculo through the injected service, build
 * PNG bytes from its stored icons and keep them in MemoryCache.Default for 20 minutes. When a type
 * or icon is missing, they fall back to default image files. MarkerSVG recolors a location icon on
 * every request without the memory cache. Proxy fetches an absolute URL accepted by
 * Ferramentas.EnderecoPermitido and wraps the body in a base64 data URI passed to a named
 * callback.
 */
using InfraEstrutura.Utils;
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Runtime.Caching;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Mvc;
using System.Web.Script.Serialization;
using Area.Comum.Helpers;
using Area.Veiculos.Resource;
using Contexto.Veiculos.Entidades;
using Dominio.Veiculos.Contratos.Aplicacao;
using InfraEstrutura;
using Resources;

namespace Area.Veiculos.Controllers
{
    [Authorize]
    public class SourceVeiculosController : Controller
    {
        /// <summary>
        /// Every image action uses this service to load a TipoVeiculo by code; the constructor
        /// assigns it.
        /// </summary>
        IVeiculosConsultaServico _servico = null;

        public SourceVeiculosController(IVeiculosConsultaServico servico)
        {
            this._servico = servico;
        }

        /// <summary>
        /// Resolved once when the class is initialized; each request turns the path into a disk
        /// path with Url.Content and Server.MapPath.
        /// </summary>
        private static string PATH_IMG_PADRAO = ImageResource.GetImg(VeiculosImagens.Padrao);
        private static string PATH_IMG_PADRAO_PARADO = ImageResource.GetImg(VeiculosImagens.PadraoParado);
        

        /// <summary>
        /// The output cache keeps responses for 1200 seconds, the same 20 minutes as the memory
        /// cache entries, so repeated calls with the same arguments may not reach this body.
        /// </summary>
        [OutputCache(Duration = 1200)]
        public ActionResult VeiculoImgSourcePorTipo(int codigo, int tipo, int? porcentagem)
        {            
            try
            {
                MemoryCache cache = MemoryCache.Default;
                // A null value becomes 100 for resizeImage. The cache key leaves porcentagem out,
                // so the cache holds unscaled bytes and each hit is resized again.
                porcentagem = porcentagem ?? 100;
                // For example, codigo 7 and tipo 3 give the key "VeiculoImgSourcePorTipo[7][3]".
                string key = string.Format("VeiculoImgSourcePorTipo[{0}][{1}]", codigo, tipo);
                if (cache.Contains(key))
                {
                    this.Response.ContentType = "image/png";
                    return File(HelperSources.resizeImage((byte[])cache[key], porcentagem.Value), "image/png");
                }
                TipoVeiculo tipoVeiculo = this._servico.CarregarTiposVeiculosPorCodigo(codigo);
                byte[] img = null;
                if (tipoVeiculo != null && tipoVeiculo.IconeDeslocamento != null && tipoVeiculo.IconeDeslocamento != null && tipoVeiculo.IconeDeslocamento != null)
                {
                    // tipo 2 picks the moving icon, 3 the stopped icon, 4 a darkened copy of the
                    // moving icon from Escurecer, and any other value the general Icone.
                    if (tipo == 2)
                    {
                        img = tipoVeiculo.IconeDeslocamento;
                    }
                    else if (tipo == 3)
                    {
                        img = tipoVeiculo.IconeParado;
                    }
                    else if (tipo == 4)
                    {
                        img = HelperSources.Escurecer(tipoVeiculo.IconeDeslocamento);
                    }
                    else
                    {
                        img = tipoVeiculo.Icone;
                    }
                    // Uses an absolute expiry 20 minutes from now. The bytes are stored before
                    // resizing, so every porcentagem shares one entry.
                    cache.Set(key, img, DateTime.Now.AddMinutes(20));
                    this.Response.ContentType = "image/png";
                    return File(HelperSources.resizeImage(img, porcentagem.Value), "image/png");
                }
                else
                {
                    // The fallback reads a file from disk and skips both resizing and caching;
                    // tipo 3 gets the stopped default and every other tipo the moving default.
                    string path = string.Empty;
                    this.Response.ContentType = "image/png";
                    if (tipo.Equals(3))
                    {
                        path = this.Server.MapPath(Url.Content(PATH_IMG_PADRAO_PARADO));
                    }
                    else
                    {
                        path = this.Server.MapPath(Url.Content(PATH_IMG_PADRAO));
                    }
                    
                    
                    return File(path, "image/png", "imgSrc");
                }
            }
            catch
            {
                // Any exception in the block above, whether from the service, the cache or
                // resizing, ends in the same default file as the fallback branch.
                string path = string.Empty;
                this.Response.ContentType = "image/png";
                if (tipo.Equals(3))
                {
                    path = this.Server.MapPath(Url.Content(PATH_IMG_PADRAO_PARADO));
                }
                else
                {
                    path = this.Server.MapPath(Url.Content(PATH_IMG_PADRAO));
                }                
                return File(path, "image/png", "imgSrc");
            }
        }

        [OutputCache(Duration = 1200)]
        public ActionResult MarkerColor(string colorHex, int codigoTipo, bool hasSinalizador, bool? hasInconformidade)
        {
            MemoryCache cache = MemoryCache.Default;
            // All four arguments go into the key; a null hasInconformidade formats as empty, so
            // code 5, colorHex "FF0000", true and null give "VeiculoImgSource[5][FF0000][True][]".
            string key = string.Format("VeiculoImgSource[{0}][{1}][{2}][{3}]", codigoTipo, colorHex, hasSinalizador, hasInconformidade);
            if (cache.Contains(key))
            {
                this.Response.ContentType = "image/png";
                return File((byte[])cache[key], "image/png");
            }
            TipoVeiculo tipoVeiculo = this._servico.CarregarTiposVeiculosPorCodigo(codigoTipo);
            byte[] img = null;
            // A null, empty or one-byte stopped icon counts as missing and takes the default path.
            if (tipoVeiculo != null && tipoVeiculo.IconeParado != null && tipoVeiculo.IconeParado.Length > 1) // Foi alterado pois icones estao sendo salvos como Parado e Deslocamento
            {
                img = tipoVeiculo.IconeParado;
                // CreateByHex combines the FormaIcon shape file, the requested color, the icon
                // bytes and the two flags into the marker.
                img = HelperSources.CreateByHex(colorHex, Server.MapPath(Url.Content(ImageResource.GetImg(VeiculosImagens.FormaIcon))), img, hasSinalizador, hasInconformidade);
                cache.Set(key, img, DateTime.Now.AddMinutes(20));
            }
            else
            {
                // The using block disposes the Image once its bytes are copied out.
                using (Image Padrao = Image.FromFile(Server.MapPath(Url.Content(PATH_IMG_PADRAO_PARADO))))
                {
                    img = HelperSources.GetByteFromImage(Padrao);
                }
                
                img = HelperSources.CreateByHex(colorHex, Server.MapPath(Url.Content(ImageResource.GetImg(VeiculosImagens.FormaIcon))), img, hasSinalizador, hasInconformidade);
                // The default composition is cached under the same key, so types without an icon
                // are cached too.
                cache.Set(key, img, DateTime.Now.AddMinutes(20));
            }
            return File(img, "image/png");
        }

        /// <summary>
        /// Returns JSONP text; every early exit sets a status code, ends the response and returns
        /// an empty string.
        /// </summary>
        public string Proxy(string url, string callback)
        {
            HttpResponseBase outResponse = this.Response;
            string queryString = Uri.UnescapeDataString(this.Request.QueryString.ToString());
            // A request with an empty query string is refused with 403.
            if (string.IsNullOrWhiteSpace(queryString))
            {
                outResponse.StatusCode = 403;
                outResponse.End();
                return string.Empty;
            }

            // callback must be a dotted chain of identifiers made of letters, digits, underscore
            // or dollar, not starting with a digit, such as "app.cb1"; a value like "alert(1)"
            // gets 400.
            if (callback == null || !Regex.IsMatch(callback, @"^[A-Za-z_$][A-Za-z0-9_$]*(\.[A-Za-z_$][A-Za-z0-9_$]*)*$"))
            {
                outResponse.StatusCode = 400;
                outResponse.End();
                return string.Empty;
            }

            Uri destino;
            // url must parse as absolute and pass EnderecoPermitido, otherwise 403.
            if (!Uri.TryCreate(url, UriKind.Absolute, out destino) || !Ferramentas.EnderecoPermitido(destino))
            {
                outResponse.StatusCode = 403;
                outResponse.End();
                return string.Empty;
            }

            var webReq = WebRequest.Create(destino) as HttpWebRequest;
            // Redirects are not followed, so only the checked destination is contacted; the HTTP
            // method is copied from the incoming request.
            webReq.AllowAutoRedirect = false;
            webReq.Method = this.Request.HttpMethod;
            webReq.UserAgent = "Mozilla/5.0 (Windows NT 6.1; WOW64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/31.0.1650.63 Safari/537.36";

            WebResponse inResp = null;
            try
            {
                inResp = webReq.GetResponse();
            }
            catch (WebException wex)
            {
                // On a failed fetch the client gets 500, with the WebExceptionStatus name as the
                // status description.
                outResponse.StatusCode = 500;
                outResponse.StatusDescription = wex.Status.ToString();
                outResponse.Write(wex.Response);
                outResponse.End();
                return string.Empty;
            }

            if (inResp == null)
            {
                outResponse.End();
                return string.Empty;
            }

            Stream inputResps = inResp.GetResponseStream();

            // Reads the remote body in 1024-byte chunks into memory until Read returns 0.
            byte[] buffer = new byte[1024];
            int bytesReaded = 0;
            bool turn = true;
            MemoryStream memoryStream = new MemoryStream();
            do
            {
                bytesReaded = inputResps.Read(buffer, 0, buffer.Length);
                if (bytesReaded > 0)
                    memoryStream.Write(buffer, 0, bytesReaded);
                else turn = false;
                buffer = new byte[1024];
            }
            while (turn);

            // The content type is read before the response is closed, because it is needed for the
            // data URI.
            string contentType = inResp.ContentType;
            inResp.Close();
            inputResps.Close();

            // Copies the buffered stream into one array sized to its length, chunk by chunk from
            // position 0.
            byte[] data = new byte[memoryStream.Length];

            bytesReaded = 0;
            int totalBytesReaded = 0;
            memoryStream.Position = 0;
            do
            {
                bytesReaded = memoryStream.Read(buffer, 0, buffer.Length);
                Array.Copy(buffer, 0, data, totalBytesReaded, bytesReaded);
                totalBytesReaded += bytesReaded;
            }
            while (totalBytesReaded < memoryStream.Length);

            outResponse.ContentType = "application/javascript";

            var jss = new JavaScriptSerializer();
            var val = Convert.ToBase64String(data);
            // With callback "cb" and type image/png, the output is cb("data:image/png;base64,...")
            // with the URI as a JSON string literal.
            return callback + "(" + jss.Serialize("data:" + contentType + ";base64," + val) + ")";
        }

        [OutputCache(Duration = 1200)]
        public ActionResult MarkerSVG(string colorHex, int codigoTipo, bool hasSinalizador, bool? hasInconformidade, float? porcentagem) 
        {
            // Unlike MarkerColor there is no memory cache here, only the output cache; porcentagem
            // defaults to 0.63.
            TipoVeiculo tipoVeiculo = this._servico.CarregarTiposVeiculosPorCodigo(codigoTipo);
            byte[] img = null;
            if (tipoVeiculo != null && tipoVeiculo.IconeParado != null && tipoVeiculo.IconeParado.Length > 1) // Foi alterado pois icones estao sendo salvos como Parado e Deslocamento
            {
                img = tipoVeiculo.IconeParado;
                try
                {
                    return File(HelperSources.TrocarCorSVG(Server.MapPath(Url.Content(ImageResource.GetImg(VeiculosImagens.IconLocation))), colorHex, img, hasSinalizador, hasInconformidade, porcentagem.HasValue ? porcentagem.Value : 0.63f), "image/png");
                }
                catch (Exception ex)
                {
                    // If recoloring with the stored icon throws, the error is logged and a plain
                    // recolored location marker is returned, with no icon and both flags false.
                    Logger.Error(ex);
                    return File(HelperSources.TrocarCorSVG(Server.MapPath(Url.Content(ImageResource.GetImg(VeiculosImagens.IconLocation))), colorHex, null, false, false, porcentagem.HasValue ? porcentagem.Value : 0.63f), "image/png");
                }
            }
            else
            {
                // Types without a usable stopped icon get the same plain marker as the failure
                // path.
                return File(HelperSources.TrocarCorSVG(Server.MapPath(Url.Content(ImageResource.GetImg(VeiculosImagens.IconLocation))), colorHex, null, false, false, porcentagem.HasValue ? porcentagem.Value : 0.63f), "image/png");
            }
        }
    }
}
