/*
 * Registers one Web API route, api/Autenticador/{controller}/{action}/{id}, under the name
 * Autenticador_DefaultApi.
 */
using System.Web.Http;

using Dominio.Autenticador.Configuracao;

namespace Area.Autenticador
{
	public static class WebApiConfig
	{
		public static void Register(HttpConfiguration config)
		{
			// Web API reads a string constraint as a regular expression, so the area route value
			// must match the text from Configuracao.GetDomainName().
			var constraints = new System.Web.Http.Routing.HttpRouteValueDictionary {{"area", Configuracao.GetDomainName()}};

			// id is optional, so api/Autenticador/Usuario/Listar also matches.
			var defaults = new System.Web.Http.Routing.HttpRouteValueDictionary {{"id", RouteParameter.Optional}};

			var routeDefault = config.Routes.CreateRoute("api/Autenticador/{controller}/{action}/{id}", defaults, null,
								 constraints);

			config.Routes.Add("Autenticador_DefaultApi", routeDefault);
		}
	}
}
