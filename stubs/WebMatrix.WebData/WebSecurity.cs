// Stands in for WebMatrix.WebData: signs a user in through the configured membership provider and the forms-authentication cookie.
using System.Web.Security;

namespace WebMatrix.WebData
{
    public static class WebSecurity
    {
        /// <summary>
        /// Validates the user with the membership provider and, when valid, issues the
        /// forms-authentication cookie (persistent if asked).
        /// </summary>
        public static bool Login(string userName, string password, bool persistCookie = false)
        {
            if (!Membership.ValidateUser(userName, password))
                return false;

            FormsAuthentication.SetAuthCookie(userName, persistCookie);
            return true;
        }
    }
}
