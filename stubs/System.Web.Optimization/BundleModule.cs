// Stands in for System.Web.Optimization: answers a request for a registered bundle's path with its joined files.
using System.Web;
using System.Web.Optimization;

[assembly: PreApplicationStartMethod(typeof(BundleModule), "Registrar")]

namespace System.Web.Optimization
{
    /// <summary>
    /// Registrado antes do início da aplicação, atende no BeginRequest o caminho de um bundle com o conteúdo
    /// dos seus arquivos e o ContentType do bundle (text/javascript ou text/css).
    /// </summary>
    public class BundleModule : IHttpModule
    {
        private HttpApplication aplicacao;

        public static void Registrar()
        {
            HttpApplication.RegisterModule(typeof(BundleModule));
        }

        public void Init(HttpApplication context)
        {
            aplicacao = context;
            aplicacao.BeginRequest += ResponderBundle;
        }

        private static void ResponderBundle(object sender, EventArgs e)
        {
            var atual = (HttpApplication)sender;
            HttpRequest pedido = atual.Request;
            Bundle bundle = BundleTable.Bundles.GetBundleFor(pedido.AppRelativeCurrentExecutionFilePath + pedido.PathInfo);
            if (bundle == null)
                return;

            atual.Response.ContentType = bundle.ContentType;
            atual.Response.Write(bundle.GerarResposta().Conteudo);
            atual.CompleteRequest();
        }

        public void Dispose()
        {
            aplicacao.BeginRequest -= ResponderBundle;
        }
    }
}
