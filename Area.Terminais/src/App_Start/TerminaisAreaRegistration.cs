using System.Web.Mvc;

namespace Area.Terminais.App_Start
{
    public class TerminaisAreaRegistration : AreaRegistration
    {
        public override string AreaName
        {
            get { return "Terminais"; }
        }

        public override void RegisterArea(AreaRegistrationContext context)
        {
            // Paineis is the default controller. The namespace list limits controller lookup to
            // Area.Terminais.Controllers, so same-named controllers elsewhere don't collide.
            context.MapRoute(
                "Terminais_default",
                "Terminais/{controller}/{action}/{id}",
                new { controller = "Paineis", action = "Index", id = UrlParameter.Optional },
                new[] { "Area.Terminais.Controllers" }
                );
        }
    }
}
