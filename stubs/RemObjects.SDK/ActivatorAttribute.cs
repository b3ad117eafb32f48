// Stands in for RemObjects SDK's Activator attribute: marks a TypeActivator class.
using System;

namespace RemObjects.SDK
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ActivatorAttribute : Attribute
    {
    }
}
