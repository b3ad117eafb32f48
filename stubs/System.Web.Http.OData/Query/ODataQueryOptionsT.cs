// Stands in for System.Web.Http.OData (OData v3 query options): the options of a request for TEntity.
using System.Net.Http;

namespace System.Web.Http.OData.Query
{
    [VinculacaoOpcoesConsulta]
    public class ODataQueryOptions<TEntity> : ODataQueryOptions
    {
        public ODataQueryOptions(ODataQueryContext context, HttpRequestMessage request)
            : base(context, request)
        {
        }
    }
}
