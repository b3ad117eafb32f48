// Stands in for System.Web.Http.OData (OData v3 query options): builds the ODataQueryOptions of an action from its request.
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http.Controllers;
using System.Web.Http.Metadata;

namespace System.Web.Http.OData.Query
{
    internal class VinculacaoOpcoesConsulta : HttpParameterBinding
    {
        public VinculacaoOpcoesConsulta(HttpParameterDescriptor descriptor)
            : base(descriptor)
        {
        }

        /// <summary>
        /// The element type is the T of ODataQueryOptions&lt;T&gt;, else the element type of the
        /// sequence the action returns.
        /// </summary>
        public override Task ExecuteBindingAsync(ModelMetadataProvider metadataProvider, HttpActionContext actionContext, CancellationToken cancellationToken)
        {
            Type tipoParametro = Descriptor.ParameterType;
            Type tipoElemento = tipoParametro.IsGenericType && tipoParametro.GetGenericTypeDefinition() == typeof(ODataQueryOptions<>)
                ? tipoParametro.GetGenericArguments()[0]
                : AnalisadorExpressao.TipoElemento(actionContext.ActionDescriptor.ReturnType);

            if (tipoElemento == null)
                throw new InvalidOperationException(string.Format("A ação '{0}' não devolve uma sequência, não se sabe a que tipo aplicar as opções OData.",
                    actionContext.ActionDescriptor.ActionName));

            var contexto = new ODataQueryContext(tipoElemento);
            object opcoes = tipoParametro == typeof(ODataQueryOptions)
                ? new ODataQueryOptions(contexto, actionContext.Request)
                : Activator.CreateInstance(tipoParametro, contexto, actionContext.Request);

            SetValue(actionContext, opcoes);
            return Task.FromResult(0);
        }
    }
}
