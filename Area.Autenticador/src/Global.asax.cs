using System.Web.Mvc;
using System.Web.Routing;
using System.Web.Http;
using System.Web.Optimization;
using System.Web.Http.WebHost;
using InfraEstrutura.Ioc;
using Newtonsoft.Json.Serialization;

namespace Area.Autenticador
{
	public class MvcApplication : System.Web.HttpApplication
	{
		/// <summary>
		/// Web API routes are registered before the MVC routes, so api/ URLs are not taken by the
		/// catch-all MVC pattern.
		/// </summary>
		protected void Application_Start()
		{
			AreaRegistration.RegisterAllAreas();
			WebApiConfig.Register(GlobalConfiguration.Configuration);
			// As entidades do servidor de dados são [Serializable]: lidas pelas propriedades, como ele as escreve.
			GlobalConfiguration.Configuration.Formatters.JsonFormatter.SerializerSettings.ContractResolver = new DefaultContractResolver { IgnoreSerializableAttribute = true };

			FilterConfig.RegisterGlobalFilters(GlobalFilters.Filters);
			RouteConfig.RegisterRoutes(RouteTable.Routes);
			BundleConfig.RegisterBundles(BundleTable.Bundles);

			// Os controllers recebem os serviços de aplicação pelo container da área.
			var container = AreaContainer.ConfigurarContainer();
			GlobalConfiguration.Configuration.DependencyResolver = new IocContainer(container);
			ControllerBuilder.Current.SetControllerFactory(new UnityControllerFactory(container));
		}
	}
}
