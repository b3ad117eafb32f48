/*
 * Returns the incoming Unity container as it is, with no registrations added.
 */
using Unity;

namespace Area.SetoresShape.Ioc
{
    public class ContainerDados
    {
        public static IUnityContainer ConfigurarContainer(IUnityContainer containerAtual)
        {
            return containerAtual;

        }
    }
}
