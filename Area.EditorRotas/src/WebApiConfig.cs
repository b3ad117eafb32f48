using System.Web.Http;
using System.Web.Http.Routing;

namespace Area.EditorRotas
{
    public static class WebApiConfig
    {
        public static void Register(HttpConfiguration config)
        {
            // The "area" data token tags matches with EditorRotas; {id} is optional, so
            // api/EditorRotas/{controller}/{action} also matches.
            var route = config.Routes.CreateRoute("api/EditorRotas/{controller}/{action}/{id}",
                new HttpRouteValueDictionary { { "id", RouteParameter.Optional } },
                null,
                new HttpRouteValueDictionary { { "area", "EditorRotas" } });

            config.Routes.Add("EditorRotas_DefaultApi", route);
        }
    }
}
