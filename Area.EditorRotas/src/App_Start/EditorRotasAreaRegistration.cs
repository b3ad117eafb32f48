using System.Web.Mvc;

namespace Area.EditorRotas.App_Start
{
    public class EditorRotasAreaRegistration : AreaRegistration
    {
        public override string AreaName
        {
            get
            {
                return "EditorRotas";
            }
        }

        /// <summary>
        /// Controller lookup is limited to Area.EditorRotas.Controllers, so same-named controllers
        /// in other namespaces do not clash with these routes.
        /// </summary>
        public override void RegisterArea(AreaRegistrationContext context)
        {
            context.MapRoute(
                "EditorRotas_default",
                "EditorRotas/{controller}/{action}/{id}",
                new { controller = "Etapa1", action = "Index", id = UrlParameter.Optional },
                new[] { "Area.EditorRotas.Controllers" }
            );
        }
    }
}
