/*
 * Exposes the current Unity container to code that needs to resolve from it.
 */
using Unity;

namespace ServidorDados.Ioc
{
    public interface IContainerAccessor
    {
        IUnityContainer ContainerAtual { get; }
    }
}
