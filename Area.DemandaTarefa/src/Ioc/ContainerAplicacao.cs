/*
 * Takes an already-populated Unity container, resolves the application-level query service from it
 * and hands it to TaskRecycleCacheDemandaTarefa, then returns the same container so calls can be
 * chained.
 */
using InfraEstrutura;
using InfraEstrutura.Ioc;
using InfraEstrutura.Acesso;

using Unity;

using Dominio.DemandaTarefa.Contratos.Aplicacao;
using Dominio.DemandaTarefa.Tasks;

namespace Area.DemandaTarefa.Ioc
{
    public class ContainerAplicacao
    {
        #region Singleton Unity Container

        public static IUnityContainer ConfigurarContainer(IUnityContainer containerAtual)
        {

            var ServicoConsultaDemandaTarefa = containerAtual.Resolve<IDemandaTarefaConsultaServico>();
            TaskRecycleCacheDemandaTarefa.CreateInstance(ServicoConsultaDemandaTarefa);
            return containerAtual;
        }

        #endregion
    }
}
