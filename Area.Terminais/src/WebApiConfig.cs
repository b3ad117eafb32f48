using System.Web.Http;
using System.Web.Http.Routing;

namespace Area.Terminais
{
    /// <summary>
    /// Web API routing for this area: api/Terminais/Consulta, Comando and Service.
    /// </summary>
    public static class WebApiConfig
    {
        public static void Register(HttpConfiguration config)
        {
            var areas = new HttpRouteValueDictionary();
            areas.Add("area", "Terminais");

            var defaults = new HttpRouteValueDictionary();
            defaults.Add("id", RouteParameter.Optional);

            // The area name is passed as a data token, not a route default, so it is never read
            // from the URL; there are no constraints and id is optional.
            var rota = config.Routes.CreateRoute("api/Terminais/{controller}/{action}/{id}", defaults, null, areas);

            config.Routes.Add("Terminais_DefaultApi", rota);
        }
    }
}
