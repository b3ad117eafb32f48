using System;
using System.IO;
using System.Reflection;

namespace Enterprise.Tests.Jobs
{
    /// <summary>
    /// On Mono, once the areas touch System.Web (GlobalConfiguration, RouteTable), its WebConfigurationManager
    /// takes over ConfigurationManager and reads the application root's configuration: outside a hosted
    /// AppDomain that root is unset and the file it reads there is named after the entry program
    /// (xunit.console.exe.config), so the settings came out empty. The test's AppDomain gets its bin as
    /// that root and the test's App.config under that name.
    /// </summary>
    internal static class ConfiguracaoTeste
    {
        /// <summary>Runs once, when the test assembly loads, before any test touches System.Web.</summary>
        [System.Runtime.CompilerServices.ModuleInitializer]
        public static void ManterAppConfig()
        {
            var dominio = AppDomain.CurrentDomain;
            File.Copy(dominio.SetupInformation.ConfigurationFile, Path.Combine(dominio.BaseDirectory, "Web.config"), true);
            dominio.SetData(".:!MonoAspNetHostedApp!:.", "yes");
            dominio.SetData(".appPath", dominio.BaseDirectory.TrimEnd('/') + "/");
            dominio.SetData(".appVPath", "/");
        }
    }
}

namespace System.Runtime.CompilerServices
{
    /// <summary>The compiler's marker for a module initializer, which net48 does not declare.</summary>
    [AttributeUsage(AttributeTargets.Method, Inherited = false)]
    internal sealed class ModuleInitializerAttribute : Attribute
    {
    }
}
