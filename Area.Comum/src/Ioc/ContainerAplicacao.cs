/*
 * Resolves the alarm query service from the container and starts the alarm-event cache recycle
 * task with it, then returns the container unchanged.
 */
using System.Web;
using Unity;
using Dominio.Comum.Alarmes.Task;
using Dominio.Comum.Alarmes.Contrato.Aplicacao;

namespace Area.Comum.Ioc
{
    public class ContainerAplicacao
    {
        public static IUnityContainer ConfigurarContainer(IUnityContainer containerAtual)
        {
            //inicializar threads
            var alarmesServico = containerAtual.Resolve<IAlarmesConsultaServico>();
            TaskRecycleCacheHelperAlarmeEvento.CreateInstance(alarmesServico);


            return containerAtual;
        }
    }
}
