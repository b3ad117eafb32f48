/*
 * Adds the Web API route SetoresShape_DefaultApi with template
 * api/SetoresShape/{controller}/{action}/{id}. The id is optional, and the area value is
 * constrained to the domain name from Configuracao.
 */
using System.Web.Http;
using System.Web.Http.Routing;
using Dominio.SetoresShape.Configuracao;

namespace Area.SetoresShape
{
    public class WebApiConfig
    {
        public static void Register(HttpConfiguration config)
        {
            var constraintsAreaTemp = new HttpRouteValueDictionary();
            // Web API treats a string constraint as a regular expression matched
            // case-insensitively against the whole area value.
            constraintsAreaTemp.Add("area", Configuracao.GetDomainName());
            var defaultValues = new HttpRouteValueDictionary();
            defaultValues.Add("id", RouteParameter.Optional);
            var route = config.Routes.CreateRoute("api/SetoresShape/{controller}/{action}/{id}", defaultValues, null, constraintsAreaTemp);
            // Adding a second route under this name throws ArgumentException, so Register must run
            // only once.
            config.Routes.Add("SetoresShape_DefaultApi", route);

          
        }
    }
}
