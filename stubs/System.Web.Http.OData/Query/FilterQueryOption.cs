// Stands in for System.Web.Http.OData (OData v3 query options): the $filter option.
using System.Linq;

namespace System.Web.Http.OData.Query
{
    public class FilterQueryOption
    {
        public FilterQueryOption(string rawValue, ODataQueryContext context)
        {
            if (context == null)
                throw new ArgumentNullException(nameof(context));

            RawValue = rawValue;
            Context = context;
        }

        public string RawValue { get; private set; }

        public ODataQueryContext Context { get; private set; }

        /// <summary>
        /// Filters the query by the expression, bound to the query's own element type.
        /// </summary>
        public IQueryable ApplyTo(IQueryable query, ODataQuerySettings querySettings)
        {
            return AnalisadorExpressao.Filtrar(query, RawValue);
        }
    }
}
