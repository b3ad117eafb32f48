/*
 * Adds the Web API route api/CadastroFormas/{controller}/{action}/{id}, with id optional, no
 * constraints, and an area data token set to CadastroFormas. Example:
 * api/CadastroFormas/Formas/Listar selects action Listar on Formas.
 */
using System.Web.Http;
using System.Web.Http.Routing;

namespace Area.CadastroFormas
{
    public static class WebApiConfig
    {
        public static void Register(HttpConfiguration config)
        {
            // Rotas da API da web
            var areas = new HttpRouteValueDictionary();
            areas.Add("area", "CadastroFormas");

            var defaults = new HttpRouteValueDictionary();
            defaults.Add("id", RouteParameter.Optional);

            var rota = config.Routes.CreateRoute("api/CadastroFormas/{controller}/{action}/{id}",defaults,null,areas);
            
            config.Routes.Add("CadastroFormas_DefaultApi", rota);
        }
    }
}
