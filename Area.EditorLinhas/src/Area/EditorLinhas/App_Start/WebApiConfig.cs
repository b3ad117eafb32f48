using System.Web.Http;
using System.Web.Http.Routing;

namespace Area.EditorLinhas.App_Start
{
    public static class WebApiConfig
    {
        public static void Register(HttpConfiguration config)
        {
            // The action is part of the URL, so methods are reached by name, and the id may be
            // omitted.
            var route = config.Routes.CreateRoute("api/EditorLinhas/{controller}/{action}/{id}",
                new HttpRouteValueDictionary { { "id", RouteParameter.Optional } },
                null,
                new HttpRouteValueDictionary { { "area", "EditorLinhas" } });

            // Adding this route name a second time throws.
            config.Routes.Add("EditorLinhas_DefaultApi", route);
        }
    }
}
