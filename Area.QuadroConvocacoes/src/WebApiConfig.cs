using System.Web.Http;

namespace Area.QuadroConvocacoes
{
    public static class WebApiConfig
    {
        public static void Register(HttpConfiguration config)
        {
            // Web API routes
            var constraints = new System.Web.Http.Routing.HttpRouteValueDictionary();
            // Routes match only when the "area" value equals QuadroConvocacoes. Only id is
            // optional, so controller and action must appear in the URL.
            constraints.Add("area", "QuadroConvocacoes");
            var defaults = new System.Web.Http.Routing.HttpRouteValueDictionary();
            defaults.Add("id", System.Web.Http.RouteParameter.Optional);
            var route = config.Routes.CreateRoute("api/QuadroConvocacoes/{controller}/{action}/{id}", defaults, null, constraints);
            config.Routes.Add("QuadroConvocacoes_DefaultApi", route);
        }
    }
}
