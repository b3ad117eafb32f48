/*
 * Starts the web application. It registers areas, global filters, MVC routes and bundles, then
 * sets the Web API JSON serializer. Finally it wires one Unity container into both Web API and MVC
 * controller creation.
 */
using Area.Comum.Definicao.Controle;
using Area.EditorRD.Ioc;
using InfraEstrutura.Ioc;
using System.Web;
using System.Web.Handlers;
using System.Web.Http;
using System.Web.Mvc;
using System.Web.Routing;

namespace Area.EditorRD
{

    public class WebApiApplication : HttpApplication
    {

        protected void Application_Start()
        {
            AreaRegistration.RegisterAllAreas();

            FilterConfig.RegisterGlobalFilters(GlobalFilters.Filters);
            RouteConfig.RegisterRoutes(RouteTable.Routes);
            // Passes local true, so bundles read from ~/Scripts and ~/Content directly, without
            // the EditorRD subfolder.
            BundleConfig.RegisterBundlesControle(System.Web.Optimization.BundleTable.Bundles, true);

            // Replaces the JSON settings outright. Every object gets $id/$ref reference metadata
            // and reference loops are skipped, while [Serializable] types are serialized by their
            // members rather than their fields.
            GlobalConfiguration.Configuration.Formatters.JsonFormatter.SerializerSettings = new Newtonsoft.Json.JsonSerializerSettings { PreserveReferencesHandling = Newtonsoft.Json.PreserveReferencesHandling.All, ReferenceLoopHandling = Newtonsoft.Json.ReferenceLoopHandling.Ignore, MaxDepth = 50000, ContractResolver = new Newtonsoft.Json.Serialization.DefaultContractResolver { IgnoreSerializableAttribute = true } };

            ConfigureApi(GlobalConfiguration.Configuration);
        }

        private void ConfigureApi(HttpConfiguration config)
        {
            // ContainerAplicacao adds nothing and its return value is ignored, so this one
            // instance backs both resolvers.
            Unity.IUnityContainer container = InfraEstrutura.Ioc.AreaContainer.ConfigurarContainer();
            ContainerAplicacao.ConfigurarContainer(container);

            // Configurando container
            config.DependencyResolver = new IocContainer(container);

            // Configurando ControllerFactory
            var controllerFactory = new UnityControllerFactory(container);
            ControllerBuilder.Current.SetControllerFactory(controllerFactory);
        }

    }


}
