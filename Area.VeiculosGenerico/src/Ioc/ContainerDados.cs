/*
 * Returns the given Unity container unchanged, registering nothing in it.
 */
using Unity;

namespace Area.VeiculosGenerico.Ioc
{
    public class ContainerDados
    {
        public static IUnityContainer ConfigurarContainer(IUnityContainer containerAtual)
        {
            return containerAtual;
        }
    }
}
