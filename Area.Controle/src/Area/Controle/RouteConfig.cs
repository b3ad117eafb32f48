/*
 * Sets up MVC routing for the site: it skips .axd handler requests and maps other URLs to
 * controller, action and optional id.
 */
using System.Web.Mvc;
using System.Web.Routing;

namespace Area.Controle
{
    public class RouteConfig
    {
        public static void RegisterRoutes(RouteCollection routes)
        {
            // Requests for .axd resources bypass MVC routing, so their own handlers still serve
            // them.
            routes.IgnoreRoute("{resource}.axd/{*pathInfo}");

            // An empty URL goes to Configuracao/Index, and "Configuracao/Editar" matches with no
            // id.
            routes.MapRoute(
                "Default", // Route name
                "{controller}/{action}/{id}", // URL with parameters
                new
                {
                    controller = "Configuracao",
                    action = "Index",
                    id = UrlParameter.Optional
                } // Parameter defaults
            );
        }
    }
}
