/*
 * Before each action runs, this filter checks whether the request counts as mobile. If so, it
 * redirects to the same controller's action with "Mobile" appended to its name, carrying every
 * query-string value as a route value.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using InfraEstrutura.Mobile;

namespace Area.Operacao.Filters
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, Inherited = true, AllowMultiple = false)]
    public sealed class ActionMobileAttribute : ActionFilterAttribute
    {
        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            // The check runs only while the session value is null, so it is computed about once
            // per session.
            if (filterContext.HttpContext.Session["UserRequestIsMobile"] == null)
                filterContext.HttpContext.Session["UserRequestIsMobile"] = BusMobile.ValidaMobileRequest(filterContext.HttpContext.Request);

            // A missing debugRequisicaoMobile setting converts to false; the UserMobileReq flag
            // forces the redirect independently.
            if ((filterContext.HttpContext.Session["UserRequestIsMobile"].Equals(true) || Convert.ToBoolean(ConfigurationManager.AppSettings["debugRequisicaoMobile"])) ||
                (filterContext.HttpContext.Session["UserMobileReq"] != null && filterContext.HttpContext.Session["UserMobileReq"].Equals(true)))
            {
                var routeDictionary = new RouteValueDictionary();
                // For example, action Index becomes IndexMobile.
                routeDictionary.Add("action", filterContext.RequestContext.RouteData.Values["Action"] + "Mobile");
                routeDictionary.Add("controller", filterContext.RequestContext.RouteData.Values["Controller"]);

                foreach (string param in filterContext.HttpContext.Request.QueryString.Keys)
                    routeDictionary[param] = filterContext.HttpContext.Request.QueryString[param].ToString();

                // Setting Result stops the original action from running.
                filterContext.Result = new RedirectToRouteResult(routeDictionary);
            }

            base.OnActionExecuting(filterContext);
        }
    }
}
