using InfraEstrutura.Geral;
using InfraEstrutura.Geral.Bootstrapper;
using System.Configuration;
using System.Web.Http;
using Unity;
using Unity.Injection;
using Unity.Lifetime;

namespace InfraEstrutura.Ioc
{
    /// <summary>
    /// Container de uma área que roda como aplicação própria: os serviços de aplicação dos domínios
    /// do bin, que chegam aos dados pelo servidor de dados (configuração UrlServidorDados).
    /// </summary>
    public static class AreaContainer
    {
        public static IUnityContainer ConfigurarContainer()
        {
            if (BootstrapperGenerico.PluginAssembliesDominio.Count == 0)
                BootstrapperGenerico.InicioArea();

            var container = new UnityContainer();
            container.RegisterType<ICache, CacheGenerico>(new ContainerControlledLifetimeManager());
            container.RegisterType<ICacheRedis, CacheRedis>(new HierarchicalLifetimeManager());
            container.RegisterType<IClienteGenerico, ClienteGenerico>(new HierarchicalLifetimeManager(),
                new InjectionConstructor(ConfigurationManager.AppSettings["UrlServidorDados"]));
            BootstrapperGenerico.RegistrarServicos<ActiveClassUnityAplicacao>(container, GlobalConfiguration.Configuration);
            return container;
        }
    }
}
