/*
 * Resolves the motorista command data service and passes it to
 * TaskProcessoConvocacao.CreateInstance, then returns the same container so setup calls can be
 * chained.
 */
using Unity;
using Dominio.Motoristas.Contratos.Dados;
using Dominio.Motoristas.Tasks;

namespace Area.QuadroConvocacoes.Ioc
{
    public class ContainerDados
    {
        public static IUnityContainer ConfigurarContainer(IUnityContainer containerAtual)
        {
            //inicializar threads
            var motoristaComandoServicoDados = containerAtual.Resolve<IMotoristaComandoServicoDados>();
            TaskProcessoConvocacao.CreateInstance(motoristaComandoServicoDados);

            return containerAtual;
        }
    }
}
