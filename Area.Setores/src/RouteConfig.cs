/*
 * Sets up MVC routing. Requests for .axd handlers bypass routing, and other URLs map to
 * controller/action/id, so "/" reaches SetoresController.Index with no id.
 */
using System;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;

namespace Area.Setores
{
    public static class RouteConfig
    {
        public static void RegisterRoutes(RouteCollection routes)
        {
            routes.IgnoreRoute("{resource}.axd/{*pathInfo}");

            routes.MapRoute(
                name: "Default",
                url: "{controller}/{action}/{id}",
                defaults: new { controller = "Setores", action = "Index", id = UrlParameter.Optional }
            );
           
        }
    }
}
