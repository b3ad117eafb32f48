/*
 * Sets up MVC routing. Requests for .axd handlers bypass routing. Other URLs map to controller,
 * action and an optional id, and an empty path goes to the SetoresShape controller's Index action.
 */
using System.Web.Mvc;
using System.Web.Routing;

namespace Area.SetoresShape
{
    public class RouteConfig
    {
        public static void RegisterRoutes(RouteCollection routes)
        {
            routes.IgnoreRoute("{resource}.axd/{*pathInfo}");

            routes.MapRoute(
                name: "Default",
                url: "{controller}/{action}/{id}",
                defaults: new { controller = "SetoresShape", action = "Index", id = UrlParameter.Optional }
            );
           
        }
    }
}
