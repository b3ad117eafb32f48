/*
 * Serves vehicle map icons as PNG and proxies remote images as JSONP for authenticated users. Each
 * image action loads a vehicle type through the injected consultation service and picks or builds
 * an icon from its stored bytes. When the type or icon is missing, it falls back to default image
 * files mapped from ImageResource paths. VeiculoImgSourcePorTipo and MarkerColor also keep icon
 * bytes in the process-wide MemoryCache for 20 minutes, alongside the 1200-second OutputCache on
 * the same actions. Proxy checks the target URL, its resolved addresses and the callback name
 * through two private checks. Only then does it fetch the body and wrap it as a base64 data URI
 * inside a callback call.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Caching;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Mvc;
using System.Web.Script.Serialization;
using Area.Comum.Helpers;
using Area.VeiculosGenerico.Resource;
using Contexto.VeiculosGenerico.Entidades;
using Dominio.VeiculosGenerico.Contratos.Aplicacao;
using Dominio.VeiculosGenerico.Enumeradores;
using InfraEstrutura;
using Resources;

namespace Area.VeiculosGenerico.Controllers
{
    [Authorize]
    public class SourceGenericoController : Controller
    {
        /// <summary>
        /// Default icon paths are resolved once, when the type is first used, and shared by all
        /// requests. The parked variant serves the ParadoCor fallbacks and the MarkerColor
        /// fallback; the other serves the remaining fallbacks.
        /// </summary>
        private static string PATH_IMG_PADRAO = ImageResource.GetImg(VeiculosGenericoImagens.Padrao);
        private static string PATH_IMG_PADRAO_PARADO = ImageResource.GetImg(VeiculosGenericoImagens.PadraoParado);
        private IVeiculosGenericoConsultaServico _servico = null;

        public SourceGenericoController(IVeiculosGenericoConsultaServico servico)
        {
            _servico = servico;
        }

        /// <summary>
        /// 1200 seconds is 20 minutes, the same span as the MemoryCache entries set below.
        /// </summary>
        [OutputCache(Duration = 1200)]
        public ActionResult VeiculoImgSourcePorTipo(int codigo, int tipo, int? porcentagem)
        {
            try
            {
                // A missing percentage means full size. Resizing runs on every response, including
                // cache hits.
                porcentagem = porcentagem ?? 100;

                var cache = MemoryCache.Default; // Your cache instance
                // The key holds only codigo and tipo, not porcentagem, because the unscaled bytes
                // are cached and scaled afterwards. So codigo 5 with tipo 2 at 50 and at 100 share
                // one entry.
                var cacheKey = string.Format("VeiculoImgSourcePorTipo[{0}][{1}]", codigo, tipo); // The cache key              

                //Verificar se o Cache existe
                if (cache.Contains(cacheKey))
                {
                    Response.ContentType = "image/png";

                    return File(HelperSources.resizeImage((byte[])cache[cacheKey], porcentagem.Value), "image/png");
                }

                //Caso não exista continua preenchendo com o método já usado Antes.
                TipoVeiculo tipoVeiculo = _servico.CarregarTiposVeiculosPorCodigo(codigo);
                byte[] imagemTipoVeiculo = null;
                // A chosen icon requires a type with IconeDeslocamento present. Otherwise control
                // drops to the default files below.
                if (tipoVeiculo != null && tipoVeiculo.IconeDeslocamento != null && tipoVeiculo.IconeDeslocamento != null && tipoVeiculo.IconeDeslocamento != null)
                {
                    //Verifica se a busca é pra veiculo Parado ou não.
                    if (tipo == ((int)TiposEnumeradorImagem.Parado))
                    {
                        imagemTipoVeiculo = tipoVeiculo.IconeDeslocamento;
                    }
                    else if (tipo == ((int)TiposEnumeradorImagem.ParadoCor))
                    {
                        imagemTipoVeiculo = tipoVeiculo.IconeParado;
                    }
                    else if (tipo == ((int)TiposEnumeradorImagem.ParadoAntigo))
                    {
                        imagemTipoVeiculo = HelperSources.Escurecer(tipoVeiculo.IconeDeslocamento);
                    }
                    else
                    {
                        imagemTipoVeiculo = tipoVeiculo.Icone;
                    }

                    //Salva um cacheKey para caso a imagem venha errada então eu altero o metodo de busca.                                    
                    cache.Set(cacheKey, imagemTipoVeiculo, DateTime.Now.AddMinutes(20));

                    Response.ContentType = "image/png";
                    return File(HelperSources.resizeImage(imagemTipoVeiculo, porcentagem.Value), "image/png");
                }

                string imagePath = string.Empty;

                Response.ContentType = "image/png";

                // Without a usable type, ParadoCor gets the parked default file and every other
                // tipo gets the general default. These file results are not put in MemoryCache.
                if (tipo.Equals((int)TiposEnumeradorImagem.ParadoCor))
                {
                    imagePath = Server.MapPath(Url.Content(PATH_IMG_PADRAO_PARADO));
                }
                else
                {
                    imagePath = Server.MapPath(Url.Content(PATH_IMG_PADRAO));
                }

                // The third argument makes MVC send the file with a download name of imgSrc.
                return File(imagePath, "image/png", "imgSrc");
            }
            catch
            {
                //Object NULL alcançado no try acima.
                string imagePath = string.Empty;

                // Any exception thrown in the try block, from the service, the helpers or the
                // cast, ends here. It makes the same default-file choice as the no-type path
                // above.
                Response.ContentType = "image/png";

                if (tipo.Equals((int)TiposEnumeradorImagem.ParadoCor))
                {
                    imagePath = Server.MapPath(Url.Content(PATH_IMG_PADRAO_PARADO));
                }
                else
                {
                    imagePath = Server.MapPath(Url.Content(PATH_IMG_PADRAO));
                }

                return File(imagePath, "image/png", "imgSrc");
            }
        }

        [OutputCache(Duration = 1200)]
        public ActionResult MarkerColor(string colorHex, int codigoTipo, bool hasSinalizador, bool? hasInconformidade)
        {
            var cache = MemoryCache.Default; // Your cache instance
            // The key combines type, color text and both flags, so each marker variant is built at
            // most once per 20 minutes. A null hasInconformidade formats as an empty slot, which
            // differs from False.
            var cacheKey = string.Format("VeiculoImgSource[{0}][{1}][{2}][{3}]",
                codigoTipo, colorHex, hasSinalizador, hasInconformidade); // The cache key              

            //Verificar se o Cache existe
            if (cache.Contains(cacheKey))
            {
                Response.ContentType = "image/png";
                return File((byte[])cache[cacheKey], "image/png");
            }

            //Caso não exista continua preenchendo com o método já usado Antes.
            TipoVeiculo tipoVeiculo = _servico.CarregarTiposVeiculosPorCodigo(codigoTipo);

            byte[] result = null;

            // The stored parked icon is used only if it has more than one byte. Otherwise the
            // default parked image is loaded from disk below.
            if (tipoVeiculo != null && tipoVeiculo.IconeParado != null && tipoVeiculo.IconeParado.Length > 1)
            {
                result = tipoVeiculo.IconeParado;

                // CreateByHex takes the color, the mapped FormaIcon file path, the base icon bytes
                // and both flags. Its output replaces the raw icon and is what gets cached.
                result = HelperSources.CreateByHex(
                    colorHex,
                    Server.MapPath(Url.Content(ImageResource.GetImg(VeiculosGenericoImagens.FormaIcon))),
                    result,
                    hasSinalizador,
                    hasInconformidade);

                //Salva um cacheKey para caso a imagem venha errada então eu altero o metodo de busca.                                    
                cache.Set(cacheKey, result, DateTime.Now.AddMinutes(20));
            }
            else
            {
                // The using block disposes the Image as soon as its bytes are copied, which
                // releases the file before the marker is built.
                using (Image img = Image.FromFile(Server.MapPath(Url.Content(PATH_IMG_PADRAO_PARADO))))
                {
                    result = HelperSources.GetByteFromImage(img);
                }

                result = HelperSources.CreateByHex(
                    colorHex,
                    Server.MapPath(Url.Content(ImageResource.GetImg(VeiculosGenericoImagens.FormaIcon))),
                    result,
                    hasSinalizador,
                    hasInconformidade);

                //Salva um cacheKey para caso a imagem venha errada então eu altero o metodo de busca.                                    
                cache.Set(cacheKey, result, DateTime.Now.AddMinutes(20));
            }

            return File(result, "image/png");
        }

        /// <summary>
        /// Returns the JSONP text. On error it returns an empty string after ending the response
        /// with a status code.
        /// </summary>
        public string Proxy(string url, string callback)
        {
            HttpResponseBase response = this.Response;

            // The whole unescaped query string must be non-empty. A request without one ends with
            // 403 before url is examined.
            string queryString = Uri.UnescapeDataString(Request.QueryString.ToString());

            if (string.IsNullOrWhiteSpace(queryString))
            {
                response.StatusCode = 403; //forbidden!
                response.End();
                return string.Empty;
            }

            Uri destino;
            // Responds 400 in any of these cases: url is not absolute, its scheme is neither http
            // nor https, EnderecoInterno flags its host, or the callback is not a dotted
            // identifier.
            if (!Uri.TryCreate(url, UriKind.Absolute, out destino)
                || (destino.Scheme != Uri.UriSchemeHttp && destino.Scheme != Uri.UriSchemeHttps)
                || EnderecoInterno(destino)
                || !NomeCallbackValido(callback))
            {
                response.StatusCode = 400;
                response.End();
                return string.Empty;
            }

            HttpWebRequest request = WebRequest.Create(destino) as HttpWebRequest;
            // The outbound call reuses the incoming HTTP method.
            request.Method = Request.HttpMethod;
            // Redirect responses are returned rather than followed, so no request goes to a host
            // that EnderecoInterno has not checked.
            request.AllowAutoRedirect = false;
            request.UserAgent = "Mozilla/5.0 (Windows NT 6.1; WOW64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/31.0.1650.63 Safari/537.36";

            WebResponse httpResponse = null;
            try
            {
                httpResponse = request.GetResponse();
            }
            catch (WebException we)
            {
                // A failed fetch becomes a 500 whose status description is the name of the
                // WebException status.
                response.StatusCode = 500;
                response.StatusDescription = we.Status.ToString();

                response.Write(we.Response);
                response.End();
                return string.Empty;
            }

            if (httpResponse == null)
            {
                response.End();
                return string.Empty;
            }

            Stream responseStream = httpResponse.GetResponseStream();

            // The body's length is not known in advance, so it is copied into a MemoryStream in
            // 1024-byte chunks until Read returns 0.
            byte[] responseBuffer = new byte[1024];
            int read = 0;
            bool reading = true;

            MemoryStream ms = new System.IO.MemoryStream();
            do
            {
                read = responseStream.Read(responseBuffer, 0, responseBuffer.Length);
                if (read > 0)
                    ms.Write(responseBuffer, 0, read);
                else
                    reading = false;

                responseBuffer = new byte[1024];

            } while (reading);

            // The content type is read before the response is closed, because it becomes the data
            // URI prefix.
            string contentType = httpResponse.ContentType;

            httpResponse.Close();
            responseStream.Close();

            // Copies the buffered body into an array of exactly ms.Length bytes. An empty body
            // runs the loop once, reads 0 bytes and leaves an empty array.
            Byte[] imageBytes = new byte[ms.Length];
            read = 0;
            int totalBytesRead = 0;
            ms.Position = 0;
            do
            {
                read = ms.Read(responseBuffer, 0, responseBuffer.Length);
                Array.Copy(responseBuffer, 0, imageBytes, totalBytesRead, read);
                totalBytesRead += read;
            } while (totalBytesRead < ms.Length);

            response.ContentType = "application/javascript";

            JavaScriptSerializer serializer = new JavaScriptSerializer();

            string imageBase64 = Convert.ToBase64String(imageBytes);
            // With callback cb and type image/png, this produces cb("data:image/png;base64,...").
            // The serializer quotes and escapes the data URI as a JavaScript string. An empty
            // callback leaves only the parenthesised string.
            return callback + "(" + serializer.Serialize("data:" + contentType + ";base64," + imageBase64) + ")";
        }

        /// <summary>
        /// A null or empty callback is accepted. Otherwise it must be identifiers joined by dots,
        /// each starting with a letter, underscore or dollar sign: app.cb_1 passes, while a.1b and
        /// cb() fail.
        /// </summary>
        private static bool NomeCallbackValido(string callback)
        {
            return string.IsNullOrEmpty(callback)
                || Regex.IsMatch(callback, @"^[A-Za-z_$][0-9A-Za-z_$]*(\.[A-Za-z_$][0-9A-Za-z_$]*)*$");
        }

        /// <summary>
        /// Returns true, which makes Proxy refuse the URL, in any of these cases: DNS lookup
        /// throws, it finds no addresses, or any one resolved address is in a listed local, private
        /// or reserved range. A single such address rejects the whole host.
        /// </summary>
        private static bool EnderecoInterno(Uri destino)
        {
            IPAddress[] enderecos;
            try
            {
                enderecos = Dns.GetHostAddresses(destino.DnsSafeHost);
            }
            catch (Exception)
            {
                return true;
            }

            if (enderecos.Length == 0)
                return true;

            foreach (IPAddress ip in enderecos)
            {
                IPAddress endereco = ip.IsIPv4MappedToIPv6 ? ip.MapToIPv4() : ip;
                byte[] b = endereco.GetAddressBytes();

                if (IPAddress.IsLoopback(endereco) || endereco.IsIPv6LinkLocal || endereco.IsIPv6SiteLocal || endereco.IsIPv6Multicast)
                    return true;

                if (endereco.AddressFamily == AddressFamily.InterNetworkV6)
                {
                    // (b[0] & 0xFE) == 0xFC matches first bytes 0xFC and 0xFD, the fc00::/7 range,
                    // and all-zero bytes mean ::. Any other IPv6 address goes on to the next
                    // address.
                    if ((b[0] & 0xFE) == 0xFC || b.All(x => x == 0))
                        return true;
                    continue;
                }

                // The IPv4 blocks are 0/8, 10/8, 127/8, everything from 224 up, 169.254/16,
                // 172.16/12, 192.168/16 and 100.64/10. Tracing the masks: for 172.20, 20 & 0xF0 =
                // 16, so it is rejected; for 172.32, 32 & 0xF0 = 32, so it is allowed; for
                // 100.100, 100 & 0xC0 = 64, so it is rejected.
                if (b[0] == 0 || b[0] == 10 || b[0] == 127 || b[0] >= 224
                    || (b[0] == 169 && b[1] == 254)
                    || (b[0] == 172 && (b[1] & 0xF0) == 16)
                    || (b[0] == 192 && b[1] == 168)
                    || (b[0] == 100 && (b[1] & 0xC0) == 64))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Builds the marker with HelperSources.TrocarCorSVG from the IconLocation file, and a
        /// missing porcentagem becomes 0.63. If embedding the parked icon throws, the error is
        /// logged and the marker is rebuilt with no icon and both flags false. A type without a
        /// usable icon gets that same result.
        /// </summary>
        [OutputCache(Duration = 1200)]
        public ActionResult MarkerSVG(string colorHex, int codigoTipo, bool hasSinalizador, bool? hasInconformidade, float? porcentagem)
        {
            var tipoVeiculo = _servico.CarregarTiposVeiculosPorCodigo(codigoTipo);

            byte[] icone = null;
            if (tipoVeiculo != null && tipoVeiculo.IconeParado != null && tipoVeiculo.IconeParado.Length > 1)
            {
                icone = tipoVeiculo.IconeParado;
                try
                {
                    return File(HelperSources.TrocarCorSVG(Server.MapPath(Url.Content(ImageResource.GetImg(VeiculosGenericoImagens.IconLocation))),
                                                        colorHex, icone, hasSinalizador, hasInconformidade, porcentagem.HasValue ? porcentagem.Value : 0.63f), "image/png");
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);

                    return File(HelperSources.TrocarCorSVG(Server.MapPath(Url.Content(ImageResource.GetImg(VeiculosGenericoImagens.IconLocation))),
                                                           colorHex, null, false, false, porcentagem.HasValue ? porcentagem.Value : 0.63f), "image/png");
                }
            }
            else
            {
                return File(HelperSources.TrocarCorSVG(Server.MapPath(Url.Content(ImageResource.GetImg(VeiculosGenericoImagens.IconLocation))),
                   colorHex, null, false, false, porcentagem.HasValue ? porcentagem.Value : 0.63f), "image/png");
            }
        }

        /// <summary>
        /// Like MarkerSVG, but the type is looked up by vehicle code, both flags are always false
        /// and the scale is fixed at 0.63. A failure is logged and falls through to the icon-less
        /// marker at the end.
        /// </summary>
        [OutputCache(Duration = 1200)]
        public ActionResult MarkerSVGSimples(string colorHex, int codigoVeiculo)
        {
            var tipoVeiculo = _servico.CarregarTipoVeiculosPorCodigoVeiculo(codigoVeiculo);

            byte[] icone = null;
            if (tipoVeiculo != null && tipoVeiculo.IconeParado != null && tipoVeiculo.IconeParado.Length > 1)
            {
                try
                {
                    icone = tipoVeiculo.IconeParado;
                    return File(HelperSources.TrocarCorSVG(Server.MapPath(Url.Content(ImageResource.GetImg(VeiculosGenericoImagens.IconLocation))),
                                                        colorHex, icone, false, false, 0.63f), "image/png");
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }

            }

            return File(HelperSources.TrocarCorSVG(Server.MapPath(Url.Content(ImageResource.GetImg(VeiculosGenericoImagens.IconLocation))),
                      colorHex, null, false, false, 0.63f), "image/png");

        }

        /// <summary>
        /// Caches only on the client, for 86400 seconds (one day), varying by every parameter, with
        /// NoStore also set.
        /// </summary>
        [OutputCache(NoStore = true, Duration = 86400, Location = System.Web.UI.OutputCacheLocation.Client, VaryByParam = "*")]
        public ActionResult ImagemTipoReferencia(int codigoTipoReferencia, int tipoReferencia)
        {
            // The integer tipoReferencia is cast straight to TipoReferencia. When no shape is
            // found, the fixed vehicle icon file is served.
            var tipoReferenciaForma = _servico.CarregarTipoReferenciaFormaPorCodigoDoTipo(codigoTipoReferencia, (TipoReferencia)tipoReferencia);
            if (tipoReferenciaForma != null)
            {
                Response.ContentType = "image/png";
                return File(tipoReferenciaForma.Icone, "image/png");
            }
            else
                return File(Server.MapPath(Url.Content("~/Content/Images/icone_veiculo.png")), "image/png");
        }
    }
}
