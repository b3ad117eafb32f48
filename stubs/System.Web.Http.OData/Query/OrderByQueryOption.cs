// Stands in for System.Web.Http.OData (OData v3 query options): the $orderby option.
using System.Linq;

namespace System.Web.Http.OData.Query
{
    public class OrderByQueryOption
    {
        public OrderByQueryOption(string rawValue, ODataQueryContext context)
        {
            if (context == null)
                throw new ArgumentNullException(nameof(context));

            RawValue = rawValue;
            Context = context;
        }

        public string RawValue { get; private set; }

        public ODataQueryContext Context { get; private set; }

        /// <summary>
        /// Orders by each comma-separated key ("Nome desc,Setor/Codigo"); the first key replaces any
        /// earlier ordering of the query.
        /// </summary>
        public IQueryable ApplyTo(IQueryable query)
        {
            return AnalisadorExpressao.Ordenar(query, RawValue);
        }
    }
}
