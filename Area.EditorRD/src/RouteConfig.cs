/*
 * Sets up MVC routing: .axd handler requests skip routing, and other paths map to
 * controller/action/id. For example, "/" resolves to EditorRD/Index with no id.
 */
using System;
using System.Web.Mvc;
using System.Web.Routing;

namespace Area.EditorRD
{
    public class RouteConfig
    {
        public static void RegisterRoutes(RouteCollection routes)
        {
            routes.IgnoreRoute("{resource}.axd/{*pathInfo}");

            routes.MapRoute(
                name: "Default",
                url: "{controller}/{action}/{id}",
                defaults: new { controller = "EditorRD", action = "Index", id = UrlParameter.Optional }
            );
        }
    }
}
