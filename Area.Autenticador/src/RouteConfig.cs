/*
 * Routes MVC requests by controller, action and optional id, so a bare root URL reaches
 * Autenticador's Index action; .axd handler requests skip routing.
 */
using System.Web.Mvc;
using System.Web.Routing;

namespace Area.Autenticador {
	public class RouteConfig {
		public static void RegisterRoutes(RouteCollection routes) {
			routes.IgnoreRoute("{resource}.axd/{*pathInfo}");

			routes.MapRoute(
				"Default", // Route name
				"{controller}/{action}/{id}", // URL with parameters
				new { controller = "Autenticador", action = "Index", id = UrlParameter.Optional }
			);
		}
	}
}
