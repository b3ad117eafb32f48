/*
 * Marks a class with a Unity lifetime manager, exposed through ContainerControlled. The attribute
 * may appear once per class and is inherited by subclasses.
 */
using System;
using Unity;
using Unity.Lifetime;

namespace InfraEstrutura.Geral
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public sealed class ActiveClassUnityCommandHandler : Attribute
    {
        public SynchronizedLifetimeManager ContainerControlled { get; set; }

        public ActiveClassUnityCommandHandler()
        {
            // With no argument, a new HierarchicalLifetimeManager is used.
            ContainerControlled = new HierarchicalLifetimeManager();
        }

        public ActiveClassUnityCommandHandler(ContainerControlledLifetimeManager ContainerControlled)
        {
            this.ContainerControlled = ContainerControlled;
        }
    }
}
