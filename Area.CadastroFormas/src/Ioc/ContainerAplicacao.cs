/*
 * Hands back the given Unity container unchanged and adds no registrations.
 */
using Unity;

namespace Area.CadastroFormas.Ioc
{
    public class ContainerAplicacao
    {
        public static IUnityContainer ConfigurarContainer(IUnityContainer containerAtual)
        {
            return containerAtual;
        }

    }
}
