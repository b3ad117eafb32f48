/*
 * Application start-up for the area. It registers MVC areas, Web API routes, global filters and
 * MVC routes, sets the JSON serializer options, then builds the Unity container and hands it to
 * both Web API and MVC. The resolver set here is the one SetoresPersistentConnection and
 * StartupSignal later read through GlobalConfiguration.
 */
using System.Linq;
using System.Web;
using System.Web.Http;
using Area.Setores.SignalR;
using InfraEstrutura;
using InfraEstrutura.Acesso;
using System.Security.Claims;
using System.Web.Routing;
using Microsoft.AspNet.SignalR;
using Owin;
using InfraEstrutura.SignalR;
using InfraEstrutura.Ioc;
using System.Web.Http.Dependencies;
using System.Web.Http.OData.Extensions;
using System.Web.Mvc;
using Unity;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Area.Setores
{
    public class WebApiApplication : System.Web.HttpApplication
    {
        protected void Application_Start()
        {
            AreaRegistration.RegisterAllAreas();

            //Configura o Web api
            GlobalConfiguration.Configure(WebApiConfig.Register);

            FilterConfig.RegisterGlobalFilters(GlobalFilters.Filters);
            RouteConfig.RegisterRoutes(RouteTable.Routes);
            var jsonFormatter = GlobalConfiguration.Configuration.Formatters.JsonFormatter;

            #region Json_Referencia
            // Every object and array is written with $id markers, and repeated references become
            // $ref links. Types marked [Serializable] are written by their public members instead
            // of their fields.
            jsonFormatter.SerializerSettings = new JsonSerializerSettings()
            {
                PreserveReferencesHandling = PreserveReferencesHandling.All,
                ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                MaxDepth = 50000,
                ContractResolver = new DefaultContractResolver()
                {
                    IgnoreSerializableAttribute = true
                }
            };
            #endregion

            ConfigureApi(GlobalConfiguration.Configuration);            
        }

        private void ConfigureApi(HttpConfiguration config)
        {

            // Registra os containser da solução do serviço em questão
            IUnityContainer container = AreaContainer.ConfigurarContainer();
            // StartupSignal subscribes the sector observer to RabbitMQ through this connection.
            container.RegisterType<Dalnolia.Infra.RabbitMQ.interfaces.IConnectionRabbitMQ, Dalnolia.Infra.RabbitMQ.ConnectionRabbitMQ>(new Unity.Lifetime.ContainerControlledLifetimeManager());

            // From here on, Web API controllers and GlobalConfiguration lookups resolve through
            // this container.
            config.DependencyResolver = new IocContainer(container);

            UnityControllerFactory controllerFactory = new UnityControllerFactory(container);
            // MVC controllers are also created from the container, so their constructor
            // dependencies come from the same registrations.
            ControllerBuilder.Current.SetControllerFactory(controllerFactory);

        }
    }
}
