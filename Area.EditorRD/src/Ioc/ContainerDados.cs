/*
 * Adds no data registrations and hands back the same Unity container it received.
 */
using Unity;

namespace Area.EditorRD.Ioc
{
    public class ContainerDados
    {
        public static IUnityContainer ConfigurarContainer(IUnityContainer containerAtual)
        {
            return containerAtual;
        }
    }
}
