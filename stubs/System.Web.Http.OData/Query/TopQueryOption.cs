// Stands in for System.Web.Http.OData (OData v3 query options): the $top option.
using System.Linq;

namespace System.Web.Http.OData.Query
{
    public class TopQueryOption
    {
        /// <summary>
        /// An empty rawValue passes here; the library throws.
        /// </summary>
        public TopQueryOption(string rawValue, ODataQueryContext context)
        {
            if (context == null)
                throw new ArgumentNullException(nameof(context));

            RawValue = rawValue;
            Context = context;
        }

        public string RawValue { get; private set; }

        public ODataQueryContext Context { get; private set; }

        public int Value
        {
            get { return AnalisadorExpressao.LerInteiro(RawValue, "$top"); }
        }

        public IQueryable ApplyTo(IQueryable query, ODataQuerySettings querySettings)
        {
            return AnalisadorExpressao.Paginar(query, "Take", Value);
        }
    }
}
