using System;
using System.IO.Compression;
using System.Web;
using System.Web.Mvc;

namespace Area.Comum.Filters
{
    /// <summary>
    /// Compacta a resposta da ação com gzip ou deflate, conforme o Accept-Encoding do pedido.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public sealed class CompressFilterAttribute : ActionFilterAttribute
    {
        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            HttpRequestBase request = filterContext.HttpContext.Request;
            string acceptEncoding = request.Headers["Accept-Encoding"];

            // With no Accept-Encoding header, the response is left uncompressed.
            if (string.IsNullOrEmpty(acceptEncoding))
                return;

            // Upper-casing makes the token match case-insensitive. The match is a plain substring
            // test, and gzip wins when both encodings are listed.
            acceptEncoding = acceptEncoding.ToUpperInvariant();
            HttpResponseBase response = filterContext.HttpContext.Response;

            if (acceptEncoding.Contains("GZIP"))
            {
                response.AppendHeader("Content-Encoding", "gzip");
                // Vary keeps shared caches from serving the compressed body to clients that did
                // not ask for it.
                response.AppendHeader("Vary", "Accept-Encoding");
                // Wrapping Filter compresses everything written to the response after this point,
                // including the action's output.
                response.Filter = new GZipStream(response.Filter, CompressionMode.Compress);
            }
            else if (acceptEncoding.Contains("DEFLATE"))
            {
                response.AppendHeader("Content-Encoding", "deflate");
                response.AppendHeader("Vary", "Accept-Encoding");
                response.Filter = new DeflateStream(response.Filter, CompressionMode.Compress);
            }
        }
    }
}
