// Stands in for System.Web.Http.OData (OData v3 query options): the $filter, $orderby, $skip and $top of a request.
using System.Linq;
using System.Net.Http;
using System.Web.Http.OData.Extensions;

namespace System.Web.Http.OData.Query
{
    /// <summary>
    /// As an action parameter it is bound from the request URI; options missing from the URI stay null.
    /// </summary>
    [VinculacaoOpcoesConsulta]
    public class ODataQueryOptions
    {
        public ODataQueryOptions(ODataQueryContext context, HttpRequestMessage request)
        {
            if (context == null)
                throw new ArgumentNullException(nameof(context));
            if (request == null)
                throw new ArgumentNullException(nameof(request));

            Context = context;
            Request = request;

            // Only $filter, $orderby, $skip and $top are read; the library also reads
            // $inlinecount, $select and $expand.
            string valor = request.LerOpcao("$filter");
            if (!string.IsNullOrWhiteSpace(valor))
                Filter = new FilterQueryOption(valor, context);

            valor = request.LerOpcao("$orderby");
            if (!string.IsNullOrWhiteSpace(valor))
                OrderBy = new OrderByQueryOption(valor, context);

            valor = request.LerOpcao("$skip");
            if (!string.IsNullOrWhiteSpace(valor))
                Skip = new SkipQueryOption(valor, context);

            valor = request.LerOpcao("$top");
            if (!string.IsNullOrWhiteSpace(valor))
                Top = new TopQueryOption(valor, context);
        }

        public ODataQueryContext Context { get; private set; }

        public HttpRequestMessage Request { get; private set; }

        public FilterQueryOption Filter { get; private set; }

        public OrderByQueryOption OrderBy { get; private set; }

        public SkipQueryOption Skip { get; private set; }

        public TopQueryOption Top { get; private set; }

        public virtual IQueryable ApplyTo(IQueryable query)
        {
            return ApplyTo(query, new ODataQuerySettings());
        }

        /// <summary>
        /// Applies $filter, then $orderby, then $skip and $top.
        /// </summary>
        public virtual IQueryable ApplyTo(IQueryable query, ODataQuerySettings querySettings)
        {
            if (query == null)
                throw new ArgumentNullException(nameof(query));

            if (Filter != null)
                query = Filter.ApplyTo(query, querySettings);

            if (OrderBy != null)
                query = OrderBy.ApplyTo(query);
            else if ((Skip != null || Top != null) && querySettings.EnsureStableOrdering)
                query = AnalisadorExpressao.OrdenarPorChaves(query);

            if (Skip != null)
                query = Skip.ApplyTo(query, querySettings);

            if (Top != null)
                query = Top.ApplyTo(query, querySettings);

            return query;
        }
    }
}
