/*
 * Hands back the Unity container it receives, registering nothing.
 */
using Unity;

namespace Area.Controle.Ioc
{
    public class ContainerAplicacao
    {
        public static IUnityContainer ConfigurarContainer(IUnityContainer containerAtual)
        {
            return containerAtual;
        }
    }
}
