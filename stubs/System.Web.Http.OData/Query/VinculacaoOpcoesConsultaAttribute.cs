// Stands in for System.Web.Http.OData (OData v3 query options): binds ODataQueryOptions parameters from the request URI.
using System.Web.Http.Controllers;

namespace System.Web.Http.OData.Query
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Parameter, Inherited = true, AllowMultiple = false)]
    internal sealed class VinculacaoOpcoesConsultaAttribute : ParameterBindingAttribute
    {
        public override HttpParameterBinding GetBinding(HttpParameterDescriptor parameter)
        {
            return new VinculacaoOpcoesConsulta(parameter);
        }
    }
}
