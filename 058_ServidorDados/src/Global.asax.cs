using InfraEstrutura.Geral;
using InfraEstrutura.Geral.Bootstrapper;
using InfraEstrutura.Geral.Bootstrapper.Enumerador;
using InfraEstrutura.Ioc;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Owin;
using ServidorDados.App_Start;
using ServidorDados.Ioc;
using System.Web.Http;
using System.Web.Mvc;
using System.Web.Optimization;
using System.Web.Routing;
using Unity;

namespace ServidorDados
{
    /// <summary>
    /// Carrega os plugins do bin, registra suas rotas, containers, serviços, contextos e
    /// manipuladores de comando, e entrega o container ao Web API e ao MVC.
    /// </summary>
    public class MvcApplication : System.Web.HttpApplication, IContainerAccessor
    {
        private static IUnityContainer _containerAtual;

        public IUnityContainer ContainerAtual
        {
            get { return _containerAtual; }
        }

        protected void Application_Start()
        {
            PluginAreaBootstrapper.Init();
            AreaRegistration.RegisterAllAreas();

            GlobalConfiguration.Configure(BootstrapperGenerico.RegistrarWebApi);
            RouteTable.Routes.MapRoute("Default", "{controller}/{action}/{id}",
                new { controller = "Home", action = "Index", id = UrlParameter.Optional });

            var config = GlobalConfiguration.Configuration;
            config.Formatters.JsonFormatter.SerializerSettings = new JsonSerializerSettings
            {
                PreserveReferencesHandling = PreserveReferencesHandling.All,
                ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                MaxDepth = 50000,
                ContractResolver = new DefaultContractResolver { IgnoreSerializableAttribute = true }
            };

            var container = new UnityContainer();
            BootstrapperGenerico.RegistrarServicos<ActiveClassUnityDados>(container, config);
            BootstrapperGenerico.RegistrarServicos<ActiveClassUnityAplicacao>(container, config);
            PluginAreaBootstrapper.RegistrarContextoBD(container);
            PluginAreaBootstrapper.RegistrarManipuladoresComando<ActiveClassUnityCommandHandler>(container);
            PluginAreaBootstrapper.RegistrarControllers(container);
            container = BootstrapperGenerico.RegistrarConteiner(container, TipoConteinerUnity.ContainerDados);
            container = BootstrapperGenerico.RegistrarConteiner(container, TipoConteinerUnity.ContainerAplicacao);
            _containerAtual = container;

            config.DependencyResolver = new IocContainer(container);
            ControllerBuilder.Current.SetControllerFactory(new UnityControllerFactory(container));

            BootstrapperGenerico.RegistrarStartupsSignal(new AppBuilder());
            BootstrapperGenerico.RegistrarBundler(BundleTable.Bundles);
        }
    }
}
