using System.Web.Http;
using System.Web.Http.Routing;

namespace Area.Veiculos.App_Start
{
    /// <summary>
    /// Rotas da API da área: api/Veiculos/Consulta e api/Veiculos/Comando, que os serviços de
    /// aplicação de Dominio.Veiculos chamam no servidor de dados.
    /// </summary>
    public static class WebApiConfig
    {
        public static void Register(HttpConfiguration config)
        {
            var route = config.Routes.CreateRoute("api/Veiculos/{controller}/{action}/{id}",
                new HttpRouteValueDictionary { { "id", RouteParameter.Optional } },
                null,
                new HttpRouteValueDictionary { { "area", "Veiculos" } });

            config.Routes.Add("Veiculos_DefaultApi", route);
        }
    }
}
