/*
 * Registers two filters that run on every MVC action: the built-in error handler and
 * HandleFakeAccessAttribute.
 */
using Area.Comum.Filters;
using System.Web;
using System.Web.Mvc;

namespace Area.Controle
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
