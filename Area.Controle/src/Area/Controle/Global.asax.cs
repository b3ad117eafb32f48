/*
 * Starts the Controle web application. It registers areas, filters, routes and bundles, then
 * configures the Web API JSON formatter. It then builds the Unity container and installs it for
 * both Web API and MVC controller creation. The bundles are registered with local true, so scripts
 * and styles come straight from ~/Scripts and ~/Content.
 */
using Area.Comum.Facade;
using Area.Controle.Ioc;
using System.Linq.Expressions;
using System.Web;
using System.Web.Http;
using System.Web.Http.Dependencies;
using System.Web.Http.Filters;
using System.Web.Http.Routing;
using System.Web.Mvc;
using System.Web.Routing;
using Unity;
using InfraEstrutura.Geral.CQRS.Interceptor;
using Dominio.Controle.Contratos.Aplicacao;
using InfraEstrutura.Ioc;
using System.Web.Optimization;
using InfraEstrutura.Cache;


namespace Area.Controle
{
    public class WebApiApplication : System.Web.HttpApplication
    {
        protected void Application_Start()
        {
            AreaRegistration.RegisterAllAreas();

            FilterConfig.RegisterGlobalFilters(GlobalFilters.Filters);
            RouteConfig.RegisterRoutes(RouteTable.Routes);
            BundleConfig.RegisterBundlesControle(BundleTable.Bundles, true);

            var jsonFormatter = System.Web.Http.GlobalConfiguration.Configuration.Formatters.JsonFormatter;
            jsonFormatter.SerializerSettings = new Newtonsoft.Json.JsonSerializerSettings();
            // PreserveReferencesHandling.All writes $id and $ref, so shared or cyclic references
            // in entity graphs are emitted as references instead of being repeated.
            jsonFormatter.SerializerSettings.PreserveReferencesHandling = Newtonsoft.Json.PreserveReferencesHandling.All;
            jsonFormatter.SerializerSettings.ReferenceLoopHandling = Newtonsoft.Json.ReferenceLoopHandling.Serialize;
            jsonFormatter.SerializerSettings.MaxDepth = 50000;
            jsonFormatter.SerializerSettings.ContractResolver = new Newtonsoft.Json.Serialization.DefaultContractResolver
            {
                IgnoreSerializableAttribute = true
            };
            ConfigureApi(GlobalConfiguration.Configuration);
        }

        private void ConfigureApi(HttpConfiguration config)
        {
            var containerDominio = InfraEstrutura.Ioc.AreaContainer.ConfigurarContainer();
            // ContainerAplicacao hands back the domain container unchanged, so the Web API
            // resolver and the MVC factory both use that same container.
            var container = ContainerAplicacao.ConfigurarContainer(containerDominio);
            config.DependencyResolver = new IocContainer(container);


            var factory = new UnityControllerFactory(container);
            ControllerBuilder.Current.SetControllerFactory(factory);
        }
    }
}
