using System.Web.Mvc;

namespace Area.Veiculos.App_Start
{
    public class VeiculosAreaRegistration : AreaRegistration
    {
        public override string AreaName
        {
            get { return "Veiculos"; }
        }

        public override void RegisterArea(AreaRegistrationContext context)
        {
            // Controller lookup is limited to Area.Veiculos.Controllers, so same-named controllers
            // in other areas cause no ambiguous-match error.
            context.MapRoute(
                "Veiculos_default",
                "Veiculos/{controller}/{action}/{id}",
                new { controller = "Veiculos", action = "Index", id = UrlParameter.Optional },
                new[] { "Area.Veiculos.Controllers" }
            );
        }
    }
}
