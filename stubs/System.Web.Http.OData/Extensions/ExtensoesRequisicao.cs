// Stands in for System.Web.Http.OData (OData v3 query options): reads the $-options of a request URI.
using System.Linq;
using System.Net.Http;

namespace System.Web.Http.OData.Extensions
{
    internal static class ExtensoesRequisicao
    {
        /// <summary>
        /// Value of a query option such as "$filter", already decoded; null when the URI lacks it.
        /// </summary>
        internal static string LerOpcao(this HttpRequestMessage request, string nome)
        {
            return request.GetQueryNameValuePairs()
                .Where(par => par.Key == nome)
                .Select(par => par.Value)
                .FirstOrDefault();
        }
    }
}
