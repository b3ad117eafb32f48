/*
 * Registers an MVC area named by Configuracao.GetDomainName() and routes "Setores/…" URLs only to
 * controllers in the Area.Setores.Controllers namespace.
 */
using System.Web.Mvc;

using Dominio.Setores.Configuracao;

namespace Area.Setores.App_Start
{
    public class SetoresAreaRegistration : AreaRegistration
    {
        public override string AreaName
        {
            get { return Configuracao.GetDomainName(); }
        }

        public override void RegisterArea(AreaRegistrationContext context)
        {
            // A bare "Setores/" URL resolves to SetoresController.Index, because id is optional.
            context.MapRoute(
                "Setores_default",
                "Setores/{controller}/{action}/{id}",
                new { controller = "Setores", action = "Index", id = UrlParameter.Optional },
                new[] { "Area.Setores.Controllers" }
            );
        }
    }
}
