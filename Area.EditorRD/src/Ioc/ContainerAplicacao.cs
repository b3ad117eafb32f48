/*
 * Adds no registrations and returns the given Unity container exactly as it was passed in.
 */
using Unity;

namespace Area.EditorRD.Ioc
{
    public class ContainerAplicacao
    {

        public static IUnityContainer ConfigurarContainer(IUnityContainer containerAtual)
        {
            return containerAtual;
        }

    }

}
