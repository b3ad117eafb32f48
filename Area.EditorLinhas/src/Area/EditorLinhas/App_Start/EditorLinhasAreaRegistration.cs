/*
 * Registers the "EditorLinhas" MVC area with a single route, so a bare EditorLinhas/ URL resolves
 * to the EditorLinhas controller's Index action.
 */
using System.Web.Mvc;

namespace Area.EditorLinhas.App_Start
{
    public class EditorLinhasAreaRegistration : AreaRegistration 
    {
        public override string AreaName 
        {
            get 
            {
                return "EditorLinhas";
            }
        }

        public override void RegisterArea(AreaRegistrationContext context) 
        {
            // The namespace array limits controller lookup to Area.EditorLinhas.Controllers, so a
            // controller of the same name in another namespace is not matched, and id may be left
            // out.
            context.MapRoute(
                "EditorLinhas_default",
                "EditorLinhas/{controller}/{action}/{id}",
                new { controller = "EditorLinhas", action = "Index", id = UrlParameter.Optional },
                new[] { "Area.EditorLinhas.Controllers" }
            );
        }
    }
}
