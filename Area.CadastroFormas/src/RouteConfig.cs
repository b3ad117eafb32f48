/*
 * Maps MVC URLs as controller/action/id, after excluding requests for .axd handlers. Example: /
 * goes to CadastroFormas.Index, and /Formas/Editar/5 calls Editar on Formas with id 5.
 */
using System.Web.Mvc;
using System.Web.Routing;

namespace Area.CadastroFormas
{
    public class RouteConfig
    {
        public static void RegisterRoutes(RouteCollection routes)
        {
            routes.IgnoreRoute("{resource}.axd/{*pathInfo}");

            routes.MapRoute(
                name: "Default",
                url: "{controller}/{action}/{id}",
                defaults: new { controller = "CadastroFormas", action = "Index", id = UrlParameter.Optional }
                );
        }
    }
}
