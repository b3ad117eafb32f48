/*
 * Extension methods that let an MVC area registration add Web API routes. The shorter overloads
 * pass null defaults and constraints to the four-argument form. That form maps the route into the
 * context's route table and tags it with the area name.
 */
namespace Area.Comum.WebApi
{
    using System.Web.Http;
    using System.Web.Mvc;
    using System.Web.Routing;
    public static class AreaRegistrationContextExtensions
    {
        public static Route MapHttpRoute(this AreaRegistrationContext context, string name, string routeTemplate)
        {
            return context.MapHttpRoute(name, routeTemplate, null /* defaults */, null /* constraints */);
        }

        public static Route MapHttpRoute(this AreaRegistrationContext context, string name, string routeTemplate, object defaults)
        {
            return context.MapHttpRoute(name, routeTemplate, defaults, null /* constraints */);
        }

        public static Route MapHttpRoute(this AreaRegistrationContext context, string name, string routeTemplate, object defaults, object constraints)
        {
            Route route = context.Routes.MapHttpRoute(name, routeTemplate, defaults, constraints);
            // DataTokens is created when it is null so the area tag can be added.
            if (route.DataTokens == null)
            {
                route.DataTokens = new RouteValueDictionary();
            }

            // Dictionary Add throws if the route already carries an "area" token.
            route.DataTokens.Add("area", context.AreaName);
            return route;
        }
    }
}
