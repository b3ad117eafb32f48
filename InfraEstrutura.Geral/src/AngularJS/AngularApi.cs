using Unity;
using Unity.Lifetime;
using System;

namespace InfraEstrutura.Geral.AngularJS
{

    /// <summary>
    /// Marks a class to be registered as a web service in the Unity container, and carries the
    /// lifetime manager used for that registration.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public sealed class AngularApi : Attribute
    {
        public SynchronizedLifetimeManager ContainerControlled { get; set; }

        public AngularApi()
        {
            // Defaults to a hierarchical lifetime, one instance per child container, assignable
            // here because both derive from SynchronizedLifetimeManager.
            this.ContainerControlled = new HierarchicalLifetimeManager();
        }
        public AngularApi(ContainerControlledLifetimeManager ContainerControlled)
        {
            this.ContainerControlled = ContainerControlled;
        }

    }
}
