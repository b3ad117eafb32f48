/*
 * Starts the web application. It registers areas, the Web API route, MVC filters and routes, and
 * script bundles, then sets the JSON output options. Last, it installs one Unity container as both
 * the Web API dependency resolver and the MVC controller factory.
 */
using Area.SetoresShape.Ioc;
using InfraEstrutura.Ioc;
using Newtonsoft.Json;
using System.Web;
using System.Web.Mvc;
using System.Web.Optimization;
using System.Web.Routing;

namespace Area.SetoresShape
{
    public class WebApiApplication : HttpApplication
    {
        protected void Application_Start()
        {
            AreaRegistration.RegisterAllAreas();
            // The Web API route goes into the shared route table before the MVC Default route, so
            // api/SetoresShape URLs are tried against it first.
            System.Web.Http.GlobalConfiguration.Configure(Area.SetoresShape.WebApiConfig.Register);

            FilterConfig.RegisterGlobalFilters(GlobalFilters.Filters);
            RouteConfig.RegisterRoutes(System.Web.Routing.RouteTable.Routes);

            // Passing true drops the /SetoresShape folder segment from every bundle include path.
            BundleConfig.RegisterBundlesControle(System.Web.Optimization.BundleTable.Bundles, true);


            var config = System.Web.Http.GlobalConfiguration.Configuration;

            // A repeated object is written once with an $id and afterwards as a $ref, and
            // reference loops are skipped, so clients must resolve these references when reading.
            config.Formatters.JsonFormatter.SerializerSettings.PreserveReferencesHandling = PreserveReferencesHandling.Objects;
            config.Formatters.JsonFormatter.SerializerSettings.ReferenceLoopHandling = ReferenceLoopHandling.Ignore;
            config.Formatters.JsonFormatter.SerializerSettings.MaxDepth = 50000;
            // With this set, [Serializable] types such as HistoricoViewModel are serialized by
            // public properties rather than fields.
            config.Formatters.JsonFormatter.SerializerSettings.ContractResolver = new Newtonsoft.Json.Serialization.DefaultContractResolver { IgnoreSerializableAttribute = true };

            ConfigureApi(System.Web.Http.GlobalConfiguration.Configuration);
        }

        private void ConfigureApi(System.Web.Http.HttpConfiguration config)
        {
            var containerAtual = InfraEstrutura.Ioc.AreaContainer.ConfigurarContainer();
            // One container backs both Web API and MVC, so the registrations made by AreaContainer
            // serve both kinds of controller.
            config.DependencyResolver = new IocContainer(containerAtual);
            var controllerFactory = new UnityControllerFactory(containerAtual);
            ControllerBuilder.Current.SetControllerFactory(controllerFactory);
        }
    }
}
