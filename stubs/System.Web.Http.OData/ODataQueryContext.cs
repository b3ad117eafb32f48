// Stands in for System.Web.Http.OData (OData v3 query options): the element type the options of a request refer to.
using System;

namespace System.Web.Http.OData
{
    public class ODataQueryContext
    {
        public ODataQueryContext(Type elementClrType)
        {
            if (elementClrType == null)
                throw new ArgumentNullException(nameof(elementClrType));

            ElementClrType = elementClrType;
        }

        public Type ElementClrType { get; private set; }
    }
}
