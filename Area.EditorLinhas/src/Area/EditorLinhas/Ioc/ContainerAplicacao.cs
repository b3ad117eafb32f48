/*
 * Returns the given Unity container unchanged and registers nothing in it.
 */
using Unity;

namespace Area.EditorLinhas.Ioc
{
    public class ContainerAplicacao
    {
        public static IUnityContainer ConfigurarContainer(IUnityContainer containerAtual)
        {
            return containerAtual;
        }
    }
}
