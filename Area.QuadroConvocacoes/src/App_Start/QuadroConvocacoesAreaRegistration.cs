using System.Web.Mvc;

namespace Area.QuadroConvocacoes.App_Start
{
    public class QuadroConvocacoesAreaRegistration : AreaRegistration
    {
        public override string AreaName => "QuadroConvocacoes";

        public override void RegisterArea(AreaRegistrationContext context)
        {
            // Defaults to QuadroConvocacoes/Index. The namespace list limits controller lookup to
            // this area's controllers.
            context.MapRoute(
                "QuadroConvocacoes_default",
                "QuadroConvocacoes/{controller}/{action}/{id}",
                new { controller = "QuadroConvocacoes", action = "Index", id = UrlParameter.Optional },
                new[] { "Area.QuadroConvocacoes.Controllers" }
            );
        }
    }
}
