using System;
using System.Collections.Generic;
using System.Web.Http.Dependencies;
using Unity;

namespace InfraEstrutura.Ioc
{
    /// <summary>
    /// Resolvedor de dependências do Web API sobre o container Unity; cada escopo de requisição
    /// recebe um container filho.
    /// </summary>
    public class IocContainer : IDependencyResolver
    {
        protected IUnityContainer container;

        public IocContainer(IUnityContainer container)
        {
            if (container == null)
                throw new ArgumentNullException("container");
            this.container = container;
        }

        public object GetService(Type serviceType)
        {
            // Tipos abstratos sem registro ficam para os serviços padrão do Web API.
            if (serviceType.IsAbstract && !container.IsRegistered(serviceType))
                return null;
            return container.Resolve(serviceType);
        }

        public IEnumerable<object> GetServices(Type serviceType)
        {
            return container.ResolveAll(serviceType);
        }

        public IDependencyScope BeginScope()
        {
            return new IocContainer(container.CreateChildContainer());
        }

        public void Dispose()
        {
            container.Dispose();
        }
    }
}
