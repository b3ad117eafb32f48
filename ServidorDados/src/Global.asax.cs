using Dalnolia.Infra.RabbitMQ;
using Dalnolia.Infra.RabbitMQ.interfaces;
using InfraEstrutura;
using InfraEstrutura.Geral;
using InfraEstrutura.BarramentoComando.Contratos;
using InfraEstrutura.Dapper;
using InfraEstrutura.Geral.Bootstrapper;
using InfraEstrutura.Geral.Bootstrapper.Enumerador;
using InfraEstrutura.Ioc;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using ServidorDados.App_Start;
using ServidorDados.Ioc;
using System;
using System.Configuration;
using System.Threading.Tasks;
using System.Web.Http;
using System.Web.Http.Dispatcher;
using System.Web.Mvc;
using System.Web.Optimization;
using System.Web.Routing;
using Unity;
using Unity.Injection;
using Unity.Lifetime;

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
            // A entrada das telas, como o FilterConfig de cada área a dá: o filtro do Area.Comum, plugin sempre carregado.
            GlobalFilters.Filters.Add(Activator.CreateInstance(Type.GetType("Area.Comum.Filters.HandleFakeAccessAttribute, Area.Comum", true)));

            GlobalConfiguration.Configure(BootstrapperGenerico.RegistrarWebApi);
            RouteTable.Routes.MapRoute("Default", "{controller}/{action}/{id}",
                new { controller = "Home", action = "Index", id = UrlParameter.Optional });

            var config = GlobalConfiguration.Configuration;
            config.Services.Replace(typeof(IHttpControllerSelector), new SeletorControllerPorArea(config));
            config.Formatters.JsonFormatter.SerializerSettings = new JsonSerializerSettings
            {
                PreserveReferencesHandling = PreserveReferencesHandling.All,
                ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                MaxDepth = 50000,
                ContractResolver = new DefaultContractResolver { IgnoreSerializableAttribute = true }
            };

            var container = MontarContainer(config);
            _containerAtual = container;

            config.DependencyResolver = new IocContainer(container);
            ControllerBuilder.Current.SetControllerFactory(new UnityControllerFactory(container));

            // Os containers de aplicação das áreas carregam seus caches pelo próprio servidor de dados
            // (UrlServidorDados), que só atende depois desta partida: rodam em segundo plano.
            Task.Run(() => BootstrapperGenerico.RegistrarConteiner(container, TipoConteinerUnity.ContainerAplicacao))
                .ContinueWith(tarefa => Logger.Error(tarefa.Exception), TaskContinuationOptions.OnlyOnFaulted);

            BootstrapperGenerico.RegistrarBundler(BundleTable.Bundles);
        }

        /// <summary>
        /// O container dos plugins carregados: a infraestrutura, os serviços, contextos e
        /// manipuladores de comando dos domínios, os controllers e os containers de dados das áreas.
        /// </summary>
        public static UnityContainer MontarContainer(HttpConfiguration config)
        {
            var container = new UnityContainer();
            container.RegisterType<ICache, CacheGenerico>(new ContainerControlledLifetimeManager());
            container.RegisterType<ICacheRedis, CacheRedis>(new HierarchicalLifetimeManager());
            container.RegisterType<IConnectionRabbitMQ, ConnectionRabbitMQ>(new ContainerControlledLifetimeManager());
            container.RegisterType<IClienteGenerico, ClienteGenerico>(new HierarchicalLifetimeManager(),
                new InjectionConstructor(ConfigurationManager.AppSettings["UrlServidorDados"]));
            container.RegisterType<IBarramentoComando, InfraEstrutura.BarramentoComando.BarramentoComando>(new HierarchicalLifetimeManager());
            container.RegisterType<IRepositoryDapper, RepositoryDapper>(new HierarchicalLifetimeManager(), new InjectionConstructor());
            container.RegisterType<IRepositoryDapperDashboard, RepositoryDapperDashboard>(new HierarchicalLifetimeManager());
            container.RegisterType<IContextoSqlite, ContextoSqlite>(new InjectionConstructor(Elmah.ErrorLog.GetDefault(null).ConnectionString));
            BootstrapperGenerico.RegistrarServicos<ActiveClassUnityDados>(container, config);
            BootstrapperGenerico.RegistrarServicos<ActiveClassUnityAplicacao>(container, config);
            PluginAreaBootstrapper.RegistrarContextoBD(container);
            PluginAreaBootstrapper.RegistrarManipuladoresComando<ActiveClassUnityCommandHandler>(container);
            PluginAreaBootstrapper.RegistrarControllers(container);
            container = BootstrapperGenerico.RegistrarConteiner(container, TipoConteinerUnity.ContainerDados);
            return container;
        }
    }
}
