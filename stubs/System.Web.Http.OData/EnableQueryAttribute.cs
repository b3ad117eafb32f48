// Stands in for System.Web.Http.OData (OData v3 query options): applies a request's query options to what an action returns.
using System.Collections;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http.Filters;
using System.Web.Http.OData.Query;

namespace System.Web.Http.OData
{
    /// <summary>
    /// After the action runs, applies the request's $filter, $orderby, $skip and $top to the
    /// IQueryable or IEnumerable it returned; a malformed option gives 400 Bad Request.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, Inherited = true, AllowMultiple = false)]
    public class EnableQueryAttribute : ActionFilterAttribute
    {
        public override void OnActionExecuted(HttpActionExecutedContext actionExecutedContext)
        {
            HttpResponseMessage resposta = actionExecutedContext.Response;
            if (resposta == null || !resposta.IsSuccessStatusCode)
                return;

            var conteudo = resposta.Content as ObjectContent;
            if (conteudo == null || conteudo.Value == null || conteudo.Value is string)
                return;

            IQueryable consulta = conteudo.Value as IQueryable;
            if (consulta == null)
            {
                var sequencia = conteudo.Value as IEnumerable;
                if (sequencia == null || AnalisadorExpressao.TipoElemento(sequencia.GetType()) == null)
                    return;
                consulta = sequencia.AsQueryable();
            }

            HttpRequestMessage requisicao = actionExecutedContext.Request;
            var opcoes = new ODataQueryOptions(new ODataQueryContext(consulta.ElementType), requisicao);
            try
            {
                conteudo.Value = opcoes.ApplyTo(consulta);
            }
            catch (FormatException e)
            {
                actionExecutedContext.Response = requisicao.CreateErrorResponse(HttpStatusCode.BadRequest, e.Message);
            }
        }
    }
}
