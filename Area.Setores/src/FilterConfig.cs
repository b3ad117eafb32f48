/*
 * Adds two global MVC filters that apply to every controller action: the built-in
 * HandleErrorAttribute and HandleFakeAccessAttribute.
 */
using System.Web;
using System.Web.Mvc;
using Area.Comum.Filters;

namespace Area.Setores
{
    public static class FilterConfig
    {
        public static void RegisterGlobalFilters(GlobalFilterCollection filters)
        {
            filters.Add(new HandleErrorAttribute());
            filters.Add(new HandleFakeAccessAttribute());
        }
    }
}
