using System.Web.Mvc;
using Dominio.VeiculosGenerico.Configuracao;

namespace Area.VeiculosGenerico.App_Start
{
    public class VeiculosGenericoAreaRegistration : AreaRegistration
    {
        public override string AreaName
        {
            // The area name is read from configuration at run time rather than fixed in code.
            get { return Configuracao.GetDomainName(); }
        }

        public override void RegisterArea(AreaRegistrationContext context)
        {
            // The URL prefix and default controller are fixed as VeiculosGenerico, and only
            // controllers in the listed namespace are matched.
            context.MapRoute(
                "VeiculosGenerico_default",
                "VeiculosGenerico/{controller}/{action}/{id}",
                new { controller = "VeiculosGenerico", action = "Index", id = UrlParameter.Optional },
                new[] { "Area.VeiculosGenerico.Controllers" }
            );
        }
    }
}
