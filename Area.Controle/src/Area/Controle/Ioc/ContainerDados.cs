/*
 * Returns the given Unity container unchanged, adding no registrations.
 */
using Unity;

namespace Area.Controle.Ioc
{
    public class ContainerDados
    {
        public static IUnityContainer ConfigurarContainer(IUnityContainer containerAtual)
        {
            return containerAtual;
        }
    }
}
