using System.Web.Http;
using System.Web.Http.Routing;
using Dominio.VeiculosGenerico.Configuracao;

namespace Area.VeiculosGenerico
{
    /// <summary>
    /// Rotas da API da área: api/VeiculosGenerico/Consulta e Comando.
    /// </summary>
    public static class WebApiConfig
    {
        public static void Register(HttpConfiguration config)
        {
            // id is optional, so a URL ending at {action} also matches. No constraints are given,
            // and the area token holds the domain name.
            var defaultRoute = config.Routes.CreateRoute("api/VeiculosGenerico/{controller}/{action}/{id}",
            new HttpRouteValueDictionary { { "id", RouteParameter.Optional } },
            null, new HttpRouteValueDictionary { { "area", Configuracao.GetDomainName() } });

            // Route names must be unique in the table, so registering this twice throws.
            config.Routes.Add("VeiculosGenerico_DefaultApi", defaultRoute);
        }
    }
}
