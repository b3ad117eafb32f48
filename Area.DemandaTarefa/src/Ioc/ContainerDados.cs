/*
 * Wires data-layer services already registered in a Unity container into static singletons: it
 * resolves four services, hands them to the cache task, the event manager and the reverse-geocode
 * task, and returns the same container.
 */
using Dominio.Comum.Contratos.Dados;
using Dominio.DemandaTarefa.Contratos.Dados;
using Dominio.DemandaTarefa.Contratos.Rest;
using Dominio.DemandaTarefa.Eventos;
using Dominio.DemandaTarefa.Tasks;
using InfraEstrutura.Ioc;
using Unity;

namespace Area.DemandaTarefa.Ioc
{
    public class ContainerDados
    {
        #region Singleton Unity Container

        public static IUnityContainer ConfigurarContainer(IUnityContainer containerAtual)
        {
            // All four are resolved before any singleton is set, so an unregistered interface
            // makes Resolve throw before anything is configured.
            var ServicoConsultaDemandaTarefa = containerAtual.Resolve<IDemandaTarefaConsultaServicoDados>();
            var ServicoComandoDemandaTarefa = containerAtual.Resolve<IDemandaTarefaComandoServicoDados>();
            var ServicoDemandaTarefaRest = containerAtual.Resolve<IDemandaTarefaServicoRest>();
            var ServicoComumConsultaDados = containerAtual.Resolve<IComumConsultaServicoDados>();

            TaskRecycleCacheDemandaTarefa.CreateInstance(ServicoConsultaDemandaTarefa, ServicoComandoDemandaTarefa);


            GestaoEventosGCMFiscolApp.Instance.Servico = ServicoConsultaDemandaTarefa;
            GestaoEventosGCMFiscolApp.Instance.ServicoComando = ServicoComandoDemandaTarefa;

            Tasks.BuscarReverseGeocodeDemandaTarefaTask.CreateInstance(ServicoDemandaTarefaRest, ServicoComumConsultaDados);

            return containerAtual;

        }
        #endregion
    }
}
