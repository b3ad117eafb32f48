/*
 * Adds HandleErrorAttribute as a global filter, applying it to every MVC action.
 */
using System.Web;
using System.Web.Mvc;

namespace Area.Autenticador {
	public class FilterConfig {
		public static void RegisterGlobalFilters(GlobalFilterCollection filters) {
			filters.Add(new HandleErrorAttribute());
		}
	}
}
