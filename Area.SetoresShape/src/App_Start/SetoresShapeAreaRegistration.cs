/*
 * Registers this MVC area under a name read from Configuracao.GetDomainName and maps its single
 * default route.
 */
using Dominio.SetoresShape.Configuracao;
using System.Web.Mvc;

namespace Area.SetoresShape.App_Start
{
	public class SetoresShapeAreaRegistration : AreaRegistration
	{
		public override string AreaName
		{
			get
			{
				return Configuracao.GetDomainName();
			}
		}

		public override void RegisterArea(AreaRegistrationContext context)
		{
			// An empty path after SetoresShape/ goes to SetoresShape's Index, id may be omitted,
			// and controllers are looked up only in Area.SetoresShape.Controllers.
			context.MapRoute(
				"SetoresShape_default",
				"SetoresShape/{controller}/{action}/{id}",
				new { controller = "SetoresShape", action = "Index", id = UrlParameter.Optional },
				new[] { "Area.SetoresShape.Controllers" }
				);
		}
	}
}
