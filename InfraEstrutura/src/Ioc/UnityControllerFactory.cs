using System;
using System.Web.Mvc;
using System.Web.Routing;
using Unity;

namespace InfraEstrutura.Ioc
{
    /// <summary>
    /// Fábrica de controllers MVC que cria cada controller pelo container Unity.
    /// </summary>
    public class UnityControllerFactory : DefaultControllerFactory
    {
        private readonly IUnityContainer _container;

        public UnityControllerFactory(IUnityContainer container)
        {
            _container = container;
        }

        protected override IController GetControllerInstance(RequestContext requestContext, Type controllerType)
        {
            // A null type means no controller matched the route, so the base class handles it and
            // raises its usual 404 instead of asking the container.
            if (controllerType == null)
                return base.GetControllerInstance(requestContext, controllerType);
            // The container builds the controller and its dependencies; "as" gives null if the
            // resolved object is not an IController.
            return _container.Resolve(controllerType) as IController;
        }
    }
}
