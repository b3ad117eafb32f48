/*
 * Marks a class with a Unity lifetime manager, exposed through ContainerControlled. The attribute
 * is allowed once per class and inherited by subclasses.
 */
using System;
using Unity;
using Unity.Lifetime;

namespace InfraEstrutura.Geral
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public sealed class ActiveClassUnityDados : Attribute
    {
        public SynchronizedLifetimeManager ContainerControlled { get; set; }

        public ActiveClassUnityDados()
        {
            // With no argument, a new HierarchicalLifetimeManager is used.
            ContainerControlled = new HierarchicalLifetimeManager();
        }

        public ActiveClassUnityDados(ContainerControlledLifetimeManager ContainerControlled)
        {
            this.ContainerControlled = ContainerControlled;
        }
    }
}
