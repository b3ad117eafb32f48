/*
 * Decides whether a request is mobile from the browser capabilities or, failing that,
 * Validacoes.BrowserMobile on the User-Agent header.
 */
using System.Web;

namespace InfraEstrutura.Mobile
{
    public class BusMobile
    {
        public static bool ValidaMobileRequest(HttpRequestBase request)
        {
            return request.Browser.IsMobileDevice || Validacoes.BrowserMobile(request.ServerVariables["HTTP_USER_AGENT"]);
        }
    }
}
