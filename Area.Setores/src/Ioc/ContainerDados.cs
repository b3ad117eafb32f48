/*
 * Resolves the sector data service and calls CarregarSetoresAreasECoordenadas(true) on a new
 * thread. It returns the container right away, without waiting for that call to finish.
 */
using Dominio.Setores.Contratos.Dados;
using Unity;
using System.Threading;
using System.Web;

namespace Area.Setores.Ioc
{
    public class ContainerDados
    {
        public static IUnityContainer ConfigurarContainer(IUnityContainer containerAtual)
        {
            var _setoresServico = containerAtual.Resolve<ISetoresConsultaServicoDados>();

            Thread thSetoresServico = new Thread(() => _setoresServico.CarregarSetoresAreasECoordenadas(true));
            thSetoresServico.Start();

            return containerAtual;
        }
    }
}
