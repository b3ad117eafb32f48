/*
 * Registers an MVC area named by the domain configuration and maps its default route under the
 * "CadastroFormas/" prefix, looking up controllers in Area.CadastroFormas.Controllers.
 */
using System.Web.Mvc;
using Dominio.CadastroFormas.Configuracao;

namespace Area.CadastroFormas.App_Start
{
    public class CadastroFormasAreaRegistration : AreaRegistration
    {
        public override string AreaName
        {
            get { return Configuracao.GetDomainName(); }
        }

        public override void RegisterArea(AreaRegistrationContext context)
        {
            // Example: "CadastroFormas/X/Edit/5" routes to controller X, action Edit, id 5, while
            // a bare "CadastroFormas" falls back to CadastroFormas/Index with no id.
            context.MapRoute(
                "CadastroFormas_default",
                "CadastroFormas/{controller}/{action}/{id}",
                new {controller = "CadastroFormas", action = "Index", id = UrlParameter.Optional},
                new[] {"Area.CadastroFormas.Controllers"}
                );
        }
    }
}
