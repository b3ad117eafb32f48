/*
 * Registers the area's global MVC filters: standard error handling plus the shared
 * HandleFakeAccessAttribute.
 */
using Area.Comum.Filters;
using System.Web;
using System.Web.Mvc;

namespace Area.EditorRD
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
