/*
 * Adds one Web API route under the api/Controle prefix, with the area name attached to the matched
 * route data.
 */
using Dominio.Controle.Configuracao;
using System.Web.Http;
using System.Web.Http.Routing;

namespace Area.Controle
{
    public static class WebApiConfig
    {
        public static void Register(HttpConfiguration config)
        {
            var criteria = new HttpRouteValueDictionary();
            // This dictionary is passed as data tokens, not constraints, so it labels matches
            // rather than filtering them.
            criteria.Add("area", Configuracao.GetDomainName());

            var defaults = new HttpRouteValueDictionary();
            defaults.Add("id", RouteParameter.Optional);

            // For example, api/Controle/Usuario/Listar matches with id omitted; the null argument
            // means no constraints.
            var route = config.Routes.CreateRoute("api/Controle/{controller}/{action}/{id}", defaults, null, criteria);
            config.Routes.Add("Controle_DefaultApi", route);
        }
    }
}
