/*
 * OWIN start-up for the area, found through the OwinStartup attribute. It maps the sector
 * persistent connection at /TunelSetores. It then initialises the DBClientMQObservable and
 * DBClientMQCacheObserver singletons with the sector and alarm services taken from the Web API
 * dependency resolver. The observable also receives the RabbitMQ connection registered in
 * WebApiApplication, so that resolver has to be configured before this runs.
 */
using Area.Setores.SignalR;
using Microsoft.Owin;
using Owin;
using System.Web.Http;
using Dominio.Setores.Eventos;

[assembly: OwinStartup(typeof(Area.Setores.StartupSignal))]

namespace Area.Setores
{
    public class StartupSignal
    {
        public void Configuration(IAppBuilder app)
        {
           app.MapSignalR<SetoresPersistentConnection>("/TunelSetores");
           DBClientMQObservable.Instance(GlobalConfiguration.Configuration.DependencyResolver.GetService(typeof(Dominio.Setores.Contratos.Aplicacao.ISetoresConsultaServico)) as Dominio.Setores.Contratos.Aplicacao.ISetoresConsultaServico, 
                                         GlobalConfiguration.Configuration.DependencyResolver.GetService(typeof(Dominio.Comum.Alarmes.Contrato.Aplicacao.IAlarmesConsultaServico)) as Dominio.Comum.Alarmes.Contrato.Aplicacao.IAlarmesConsultaServico,
            GlobalConfiguration.Configuration.DependencyResolver.GetService(typeof(Dalnolia.Infra.RabbitMQ.interfaces.IConnectionRabbitMQ)) as Dalnolia.Infra.RabbitMQ.interfaces.IConnectionRabbitMQ);

            DBClientMQCacheObserver.CreateInstance(GlobalConfiguration.Configuration.DependencyResolver.GetService(typeof(Dominio.Setores.Contratos.Aplicacao.ISetoresConsultaServico)) as Dominio.Setores.Contratos.Aplicacao.ISetoresConsultaServico,
                                         GlobalConfiguration.Configuration.DependencyResolver.GetService(typeof(Dominio.Comum.Alarmes.Contrato.Aplicacao.IAlarmesConsultaServico)) as Dominio.Comum.Alarmes.Contrato.Aplicacao.IAlarmesConsultaServico);
        }
    }
}
