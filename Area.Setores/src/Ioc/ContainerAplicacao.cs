/*
 * Resolves the sector and alarm query services from the container and uses them to create the
 * single cache-recycling task, then returns the container unchanged. A later call keeps the task
 * created first, along with its services.
 */
using Dominio.Setores.Contratos.Aplicacao;
using Unity;
using System.Web;

using Dominio.Setores.Eventos;
using Dominio.Comum.Alarmes.Contrato.Aplicacao;

namespace Area.Setores.Ioc
{
    public class ContainerAplicacao
    {
        public static IUnityContainer ConfigurarContainer(IUnityContainer containerAtual)
        {

            var _servico = containerAtual.Resolve<ISetoresConsultaServico>();
            var _comumServico = containerAtual.Resolve<IAlarmesConsultaServico>();

            Area.Setores.Task.TaskReciclarCacheSetores.CreateInstance(_servico, _comumServico);


            return containerAtual;
        }
    }
}
