// Stand-in for the OWIN startup interface (package Owin, not served here): the builder that a
// StartupSignal class receives in its Configuration method.
using System;
using System.Collections.Generic;

namespace Owin
{
    public interface IAppBuilder
    {
        IDictionary<string, object> Properties { get; }

        IAppBuilder Use(object middleware, params object[] args);

        object Build(Type returnType);

        IAppBuilder New();
    }
}
