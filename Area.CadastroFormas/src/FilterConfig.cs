/*
 * Adds two filters that apply to every MVC action: HandleErrorAttribute and the shared
 * HandleFakeAccessAttribute.
 */
using System.Web;
using System.Web.Mvc;

namespace Area.CadastroFormas
{
    public class FilterConfig
    {
        public static void RegisterGlobalFilters(GlobalFilterCollection filters)
        {
            filters.Add(new HandleErrorAttribute());
            filters.Add(new Area.Comum.Filters.HandleFakeAccessAttribute());
        }
    }

}
