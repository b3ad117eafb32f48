/*
 * Marker attribute with no data, allowed once per class and inherited by subclasses.
 */
using System;

namespace InfraEstrutura.Geral
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public sealed class ActiveClassUnityContextoDB : Attribute
    {
        public ActiveClassUnityContextoDB()
        {
        }
    }
}
