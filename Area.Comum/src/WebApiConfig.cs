/*
 * Registers one Web API route named Comum_DefaultApi for api/Comum/{controller}/{action}/{id},
 * with id optional and an "area" constraint of "Comum".
 */
using System.Web.Http;

namespace Area.Comum
{
    public static class WebApiConfig
    {
        public static void Register(HttpConfiguration config)
        {
            // Web API routes
            var constraints = new System.Web.Http.Routing.HttpRouteValueDictionary();
            constraints.Add("area", "Comum");
            var defaults = new System.Web.Http.Routing.HttpRouteValueDictionary();
            defaults.Add("id", System.Web.Http.RouteParameter.Optional);
            var route = config.Routes.CreateRoute("api/Comum/{controller}/{action}/{id}", defaults, null, constraints);
            // Adding a second route with the same name throws, so Register is meant to run once
            // per configuration.
            config.Routes.Add("Comum_DefaultApi", route);
        }
    }
}
