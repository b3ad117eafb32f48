/*
 * Sets up routing for the Operacao area: an MVC route for its page controllers and two Web API
 * routes under api/Operacao whose data tokens carry the area name.
 */
using System.Web.Http;
using System.Web.Http.Routing;
using System.Web.Mvc;

namespace Area.Operacao.App_Start
{
    public class OperacaoAreaRegistration : AreaRegistration 
    {
        public override string AreaName 
        {
            get 
            {
                return "Operacao";
            }
        }

        public override void RegisterArea(AreaRegistrationContext context) 
        {
            // Missing segments fall back to TempoReal/Index, and controller lookup is limited to
            // the two listed namespaces so same-named controllers elsewhere are not matched.
            context.MapRoute(
                "Operacao_default",
                "Operacao/{controller}/{action}/{id}",
                new { controller = "TempoReal", action = "Index", id = UrlParameter.Optional },
                new string[] { "Area.Operacao.Controllers", "Area.Operacao.Controllers.ListaExclusao" }
            );
        }
    }

    public class WebApiConfig
    {
        public static void Register(HttpConfiguration config)
        {
            config.Routes.Add("Operacao_DefaultApi", config.Routes.CreateRoute(
                "api/Operacao/{controller}/{action}/{id}",
                new HttpRouteValueDictionary { { "id", RouteParameter.Optional } },
                null,
                new HttpRouteValueDictionary { { "area", "Operacao" } }
            ));

            // Routes are tried in order; a URL such as api/Operacao/Integracao/POS/ABC/1/2 has too
            // many segments for the route above, so only this one matches and binds veiculo,
            // dtInicio and dtFim.
            config.Routes.Add("Integracao_Rest_v1_Api", config.Routes.CreateRoute(
                "api/Operacao/{controller}/{action}/{veiculo}/{dtInicio}/{dtFim}",
                new HttpRouteValueDictionary { { "veiculo", RouteParameter.Optional }, { "dtInicio", RouteParameter.Optional }, { "dtFim", RouteParameter.Optional } },
                null,
                new HttpRouteValueDictionary { { "area", "Operacao" } }
            ));
        }
    }
}
