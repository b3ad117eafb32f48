/*
 * OWIN start-up for the area. It maps the persistent connection at /TunelSetoresShape, then
 * creates the two DBClientMQ singletons, each given the ISetoresShapeConsultaServico resolved from
 * the Web API dependency resolver.
 */
using Area.SetoresShape.SignalR;
using Dominio.SetoresShape.Contratos.Aplicacao;
using Dominio.SetoresShape.Eventos;
using InfraEstrutura;
using Microsoft.AspNet.SignalR;
using Owin;
using System.Web.Http;

namespace Area.SetoresShape
{
    public class StartupSignal
    {
        public void Configuration(IAppBuilder app)
        {
            app.MapSignalR<SetoresShapePersistentConnection>("/TunelSetoresShape");
            // Web API's GetService returns null for an unregistered type, and the cast passes that
            // null on to CreateInstance.
            DBClientMQObservable.CreateInstance((ISetoresShapeConsultaServico)GlobalConfiguration.Configuration.DependencyResolver.GetService(typeof(ISetoresShapeConsultaServico)));
            DBClientMQCacheObserver.CreateInstance((ISetoresShapeConsultaServico)GlobalConfiguration.Configuration.DependencyResolver.GetService(typeof(ISetoresShapeConsultaServico)));
        }
    }
}
