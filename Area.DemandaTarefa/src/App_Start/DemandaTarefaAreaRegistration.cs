using System.Web.Mvc;

using Dominio.DemandaTarefa.Configuracao;

namespace Area.DemandaTarefa.App_Start
{
    public class DemandaTarefaAreaRegistration : AreaRegistration
    {
        public override string AreaName
        {
            // The area name comes from Configuracao at run time, while the route prefix below is a
            // fixed literal.
            get { return Configuracao.GetDomainName(); }
        }

        public override void RegisterArea(AreaRegistrationContext context)
        {
            // The namespace restriction stops same-named controllers in other areas from matching
            // this route.
            context.MapRoute(
                "DemandaTarefa_default",
                "DemandaTarefa/{controller}/{action}/{id}",
                new { controller = "Demanda", action = "Index", id = UrlParameter.Optional },
                new[] { "Area.DemandaTarefa.Controllers" }
            );
        }
    }
}
