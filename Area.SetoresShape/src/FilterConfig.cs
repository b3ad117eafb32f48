/*
 * Adds HandleErrorAttribute and then HandleFakeAccessAttribute to the global MVC filters, so both
 * apply to every controller action.
 */
using Area.Comum.Filters;
using System.Web.Mvc;

namespace Area.SetoresShape
{
    public class FilterConfig
    {
        public static void RegisterGlobalFilters(GlobalFilterCollection filters)
        {
            filters.Add(new HandleErrorAttribute());
            filters.Add(new HandleFakeAccessAttribute());
        }
    }
}
