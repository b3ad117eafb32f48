/*
 * Starts the application. It registers areas, Web API routes, global filters, MVC routes and
 * bundles, and sets the Web API JSON settings. It then builds one Unity container, which is used
 * both to resolve Web API dependencies and to create MVC controllers.
 */
using Area.CadastroFormas.Ioc;
using InfraEstrutura.Ioc;
using Unity;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System.Configuration;
using System.Web.Http;
using System.Web.Mvc;
using System.Web.Optimization;
using System.Web.Routing;

namespace Area.CadastroFormas
{
    public class MvcApplication : System.Web.HttpApplication
    {
        protected void Application_Start()
        {
            AreaRegistration.RegisterAllAreas();

            GlobalConfiguration.Configure(WebApiConfig.Register);

            FilterConfig.RegisterGlobalFilters(GlobalFilters.Filters);
            RouteConfig.RegisterRoutes(RouteTable.Routes);
            // local=true makes the bundles read scripts and styles straight from ~/Scripts and
            // ~/Content.
            BundleConfig.RegisterBundlesControle(BundleTable.Bundles, true);

            // PreserveReferencesHandling.All writes $id/$ref markers, so an object reached twice
            // is serialized once. IgnoreSerializableAttribute=true makes [Serializable] types such
            // as HistoricoViewModel serialize by their public properties rather than their private
            // fields.
            GlobalConfiguration.Configuration.Formatters.JsonFormatter.SerializerSettings = new JsonSerializerSettings
            {
                PreserveReferencesHandling = Newtonsoft.Json.PreserveReferencesHandling.All,
                ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                MaxDepth = 50000,
                ContractResolver = new DefaultContractResolver { IgnoreSerializableAttribute = true }
            };

            //Ioc que cadastra os Controllers MVC (Metodo ConfigureApi executa depois do configure das rotas)
            ConfigureApi(GlobalConfiguration.Configuration);
        }

        private void ConfigureApi(HttpConfiguration config)
        {
            // ContainerAplicacao hands the same container back unchanged, so Web API and MVC share
            // one set of registrations.
            IUnityContainer iocAplicacao = AreaContainer.ConfigurarContainer();
            ContainerAplicacao.ConfigurarContainer(iocAplicacao);

            config.DependencyResolver = new IocContainer(iocAplicacao);

            var ioc = new UnityControllerFactory(iocAplicacao);
            ControllerBuilder.Current.SetControllerFactory(ioc);
        }
    }
}
