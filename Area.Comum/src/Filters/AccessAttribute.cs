using System;
using System.Web.Mvc;
using System.Security.Principal;
using System.Web.Routing;
using System.Web.Security;
using InfraEstrutura;
using InfraEstrutura.Acesso;
using InfraEstrutura.Geral;

namespace Area.Comum.Filters
{
    /// <summary>
    /// Actions or controllers marked AllowAnonymous pass with no check. Otherwise a request with no
    /// membership user is sent to Login in the Autenticador area, with its path and query kept as
    /// returnUrl.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public sealed class HandleAccessAttribute : AuthorizeAttribute
    {
        public HandleAccessAttribute() { }

        public override void OnAuthorization(AuthorizationContext filterContext)
        {
            var anonimo = filterContext.ActionDescriptor.IsDefined(typeof(AllowAnonymousAttribute), true) ||
                                  filterContext.ActionDescriptor.ControllerDescriptor.IsDefined(typeof(AllowAnonymousAttribute), true);

            if (anonimo) { }
            else
            {
                // Requests to the Account controller are exempt so that the login page itself is
                // not redirected again.
                if (Membership.GetUser() == null && !filterContext.RequestContext.RouteData.Values["Controller"].Equals("Account"))
                {
                    filterContext.Result = new RedirectToRouteResult(new RouteValueDictionary(new { 
                        action = "Login", 
                        controller = "Account", 
                        area = "Autenticador",
                        returnUrl = filterContext.HttpContext.Request.Url.GetComponents(UriComponents.PathAndQuery, UriFormat.SafeUnescaped)}
                   ));
                }
                else
                {
                    // The standard AuthorizeAttribute check still applies, including any Users and
                    // Roles set on the attribute.
                    base.OnAuthorization(filterContext);
                }
            }
        }
    }

    public class HandleErrorLoggerAttribute : HandleErrorAttribute
    {
        public override void OnException(ExceptionContext context)
        {
            // The base call must come first because it decides and sets ExceptionHandled.
            // Exceptions it leaves unhandled are not logged here.
            base.OnException(context);

            if (!context.ExceptionHandled)
                return;

            InfraEstrutura.Logger.Error(context.Exception);
        }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public sealed class HandleFakeAccessAttribute : AuthorizeAttribute
    {
        public HandleFakeAccessAttribute() { }

        public override void OnAuthorization(AuthorizationContext filterContext)
        {
            // Setting HttpContext.User makes the current request see the SUPORTE identity. The
            // login cookie only takes effect on later requests.
            if (!filterContext.HttpContext.User.Identity.IsAuthenticated || Membership.GetUser() == null)
            {
                WebMatrix.WebData.WebSecurity.Login("SUPORTE", "<password>", true);
                filterContext.HttpContext.User = new GenericPrincipal(new GenericIdentity("SUPORTE", "Forms"), new string[0]);
            }
            else
                base.OnAuthorization(filterContext);
        }
    }
}
