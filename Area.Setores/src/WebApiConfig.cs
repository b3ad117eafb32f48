/*
 * Registers one Web API route, api/Setores/{controller}/{action}/{id}, with an optional id and
 * tagged with the area name. For example, "api/Setores/Veiculos/Listar/5" reaches action Listar on
 * Veiculos with id 5.
 */
using System.Web.Http;
using System.Web.Http.Routing;
using Dominio.Setores.Configuracao;

namespace Area.Setores
{
    public static class WebApiConfig
    {
        public static void Register(HttpConfiguration config)
        {
            // Rotas da API da Web
            var defaultRoute = config.Routes.CreateRoute("api/Setores/{controller}/{action}/{id}",
            new HttpRouteValueDictionary { { "id", RouteParameter.Optional } },
            null, new HttpRouteValueDictionary { { "area", Configuracao.GetDomainName() } });

            config.Routes.Add("Setores_DefaultApi", defaultRoute);
        }
    }
}
