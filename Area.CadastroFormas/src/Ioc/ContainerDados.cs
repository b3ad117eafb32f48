/*
 * Returns the given Unity container as it is, without registering anything.
 */
using Unity;

namespace Area.CadastroFormas.Ioc
{
    public class ContainerDados
    {
        public static IUnityContainer ConfigurarContainer(IUnityContainer containerAtual)
        {
            return containerAtual;
        }
    }
}
