/*
 * Adds the area's Web API route api/EditorRD/{controller}/{action}/{id} with an optional id,
 * carrying area=EditorRD as a data token. For example, api/EditorRD/Grid/Listar resolves to
 * controller Grid, action Listar.
 */
using Area.EditorRD.Ioc;
using InfraEstrutura.Ioc;
using System.Net.Http.Formatting;
using System.Web.Http;
using System.Web.Http.Routing;

namespace Area.EditorRD
{
    public static class WebApiConfig
    {
        public static void Register(HttpConfiguration config)
        {
            // Service and Controller
            var template = new HttpRouteValueDictionary();
            template.Add("area", "EditorRD");

            var defaults = new HttpRouteValueDictionary();
            defaults.Add("id", RouteParameter.Optional);

            var route = config.Routes.CreateRoute("api/EditorRD/{controller}/{action}/{id}", defaults, null, template);

            // Route names must be unique in the collection, so registering this twice throws
            // ArgumentException.
            config.Routes.Add("EditorRD_DefaultApi", route);
        }

    }
}
