// Stands in for System.Web.Http.OData (OData v3 query options): settings used when options are applied.
namespace System.Web.Http.OData.Query
{
    public class ODataQuerySettings
    {
        public ODataQuerySettings()
        {
            EnsureStableOrdering = true;
        }

        /// <summary>
        /// With $skip or $top and no $orderby, a database query that is not ordered yet gets ordered
        /// by its keys, since Entity Framework only pages ordered input.
        /// </summary>
        public bool EnsureStableOrdering { get; set; }
    }
}
