/*
 * Registers an MVC area whose name comes from the domain configuration, mapping URLs that start
 * with Autenticador to controllers in Area.Autenticador.Controllers, defaulting to the
 * Autenticador controller's Index action with an optional id.
 */
using System.Web.Mvc;
using Dominio.Autenticador.Configuracao;

namespace Area.Autenticador.App_Start
{
    public class AutenticadorAreaRegistration : AreaRegistration
    {
        public override string AreaName => Configuracao.GetDomainName();

        public override void RegisterArea(AreaRegistrationContext context)
        {
            context.MapRoute(
                "Autenticador_default",
                "Autenticador/{controller}/{action}/{id}",
                new { controller = "Autenticador", action = "Index", id = UrlParameter.Optional },
                new[] { "Area.Autenticador.Controllers" }
            );
        }
    }
}
