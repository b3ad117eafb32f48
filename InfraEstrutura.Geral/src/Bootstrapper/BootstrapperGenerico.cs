/*
 * Loads plugin assemblies from the application's bin folder into static lists, then finds
 * configuration classes in them by a fragment of their type name and calls their methods by
 * reflection. Inicio loads the names listed in the "Plugins" setting, and InicioArea loads every
 * file matching "*Area*". Both also load the "*Dominio*" assemblies. The lists are static and
 * shared by the whole process. Each Registrar method only walks what was loaded, so one of the
 * Inicio methods must run first. RegistrarServicos maps attribute-marked domain classes to their
 * interfaces in a Unity container.
 */
using InfraEstrutura.Geral.Bootstrapper.Enumerador;
using Unity;
using Unity.Lifetime;
using Owin;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Web;
using System.Linq;
using System.Configuration;
using System.Web.Http;

namespace InfraEstrutura.Geral.Bootstrapper
{
    public class BootstrapperGenerico
    {
        
        
        /// <summary>
        /// Filled by Inicio or InicioArea and read by RegistrarStartupsSignal, RegistrarWebApi,
        /// RegistrarWebApiArea, RegistrarConteiner and RegistrarBundler. Their order sets the order
        /// in which plugin configuration runs.
        /// </summary>
        public static readonly List<Assembly> PluginAssemblies = new List<Assembly>();
        public static readonly List<string> PluginAssembliesName = new List<string>();
        /// <summary>
        /// Assemblies whose file name contains "Dominio". They are the only source
        /// RegistrarServicos scans.
        /// </summary>
        public static readonly List<Assembly> PluginAssembliesDominio = new List<Assembly>();
        /// <summary>
        /// Filled only by Inicio, from files whose name contains "Contexto".
        /// </summary>
        public static readonly List<Assembly> PluginAssembliesContextoDominio = new List<Assembly>();
        public static IGerenciadorServicosAcoes Gerenciador
        {
            get;
            set;
        }

        /// <summary>
        /// Returns the simple names of the loaded plugin assemblies in load order. The list is
        /// empty before Inicio or InicioArea runs.
        /// </summary>
        public static List<string> PluginNames()
        {
           return PluginAssemblies.Select(x => x.GetName().Name).ToList();
        }
        public BootstrapperGenerico()
        {
        }

        /// <summary>
        /// File names without ".dll" that Inicio searches for. Each entry is used as a search
        /// pattern, so "Plugins" = "Area.Vendas,Area.Estoque" gives [Area.Comum, Area.Vendas,
        /// Area.Estoque].
        /// </summary>
        public static List<string> Dlls = new List<string>();
        public static void Inicio()
        {
            // When the setting is missing or blank, Dlls is left as it is and Area.Comum is not
            // added. Split does not trim, so a space after a comma becomes part of the file
            // pattern.
            var appDlls = ConfigurationManager.AppSettings["Plugins"];
            if ( appDlls != null && !string.IsNullOrWhiteSpace(appDlls))
            {
                Dlls.Add("Area.Comum");
                var namesDlls = appDlls.Split(',');
                Dlls.AddRange(namesDlls);
            }
            // Directory.EnumerateFiles throws if this folder does not exist.
            string fullPluginPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "bin");
            Dlls.ForEach(dll =>
            {
                foreach (var pluginPath in Directory.EnumerateFiles(fullPluginPath, dll+".dll") )
                {
                    // The file is loaded to read its assembly name, and the assembly is then
                    // loaded again by that name into the current domain. The second result is the
                    // one stored.
                    PluginAssemblies.Add(AppDomain.CurrentDomain.Load(Assembly.LoadFrom(pluginPath).GetName()));
                }
            });
            // This scan does not depend on the Plugins setting. A file matching both a plugin name
            // and this pattern is added to both lists.
            foreach (var pluginPathDominio in Directory.EnumerateFiles(fullPluginPath, "*Dominio*.dll"))
            {
                PluginAssembliesDominio.Add(AppDomain.CurrentDomain.Load(Assembly.LoadFrom(pluginPathDominio).GetName()));
            }
            foreach (var pluginPathConstextoDominio in Directory.EnumerateFiles(fullPluginPath, "*Contexto*.dll"))
            {
                PluginAssembliesContextoDominio.Add(AppDomain.CurrentDomain.Load(Assembly.LoadFrom(pluginPathConstextoDominio).GetName()));
            }
        }
        /// <summary>
        /// Alternative to Inicio that chooses plugins by the "*Area*" file pattern instead of
        /// configuration. It leaves Dlls and the Contexto list untouched.
        /// </summary>
        public static void InicioArea()
        {
            string fullPluginPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "bin");

            foreach (var pluginPath in Directory.EnumerateFiles(fullPluginPath, "*Area*.dll"))
            {
                PluginAssemblies.Add(AppDomain.CurrentDomain.Load(Assembly.LoadFrom(pluginPath).GetName()));
            }

            foreach (var pluginPathDominio in Directory.EnumerateFiles(fullPluginPath, "*Dominio*.dll"))
            {
                PluginAssembliesDominio.Add(AppDomain.CurrentDomain.Load(Assembly.LoadFrom(pluginPathDominio).GetName()));
            }

        }
        /// <summary>
        /// For each plugin, takes the first type whose full name contains "StartupSignal". That
        /// type needs a parameterless constructor and a single public Configuration method that
        /// accepts the IAppBuilder. Plugins without such a type are skipped.
        /// </summary>
        public static void RegistrarStartupsSignal(IAppBuilder app)
        {
            PluginAssemblies.ForEach(area =>
            {
                // GetTypes throws ReflectionTypeLoadException when a dependency cannot load, and
                // here it propagates unwrapped.
                var classeConfig = area.GetTypes().Where(x => x.FullName.Contains("StartupSignal")).FirstOrDefault();
                if (classeConfig != null)
                {
                    var obj = Activator.CreateInstance(classeConfig);
                    var method  = classeConfig.GetMethod("Configuration");
                    var parms = method.GetParameters();
                    object[] para = {  app};
                    method.Invoke(obj, para);
                }
            });
        }

        /// <summary>
        /// Register is invoked with a null target, so it must be static and take the configuration
        /// object as its only argument. Its return value is discarded.
        /// </summary>
        public static void RegistrarWebApi(object HttpConfiguration)
        {

            PluginAssemblies.ForEach(area =>
            {
                var classeConfig = area.GetTypes().Where(x => x.FullName.Contains("WebApiConfig")).FirstOrDefault();
                if (classeConfig != null)
                {


                    var register = classeConfig.GetMethod("Register");
                    object result = null;
                    var parms = register.GetParameters();

                    object[] para = { HttpConfiguration };
                    result = register.Invoke(null, para);
                }
            });
        }
        /// <summary>
        /// Same as RegistrarWebApi, but limited to assemblies whose full display name contains
        /// areaName. For example, "Vendas" matches "Area.Vendas, Version=…" and also
        /// "Area.VendasOnline".
        /// </summary>
        public static void RegistrarWebApiArea(object HttpConfiguration, string areaName)
        {

            PluginAssemblies.ForEach(area =>
            {
                if (area.FullName.Contains(areaName))
                {
                    var classeConfig = area.GetTypes().Where(x => x.FullName.Contains("WebApiConfig")).FirstOrDefault();
                    if (classeConfig != null)
                    {


                        var register = classeConfig.GetMethod("Register");
                        object result = null;
                        var parms = register.GetParameters();

                        object[] para = { HttpConfiguration };
                        result = register.Invoke(null, para);
                    }
                }
            });
        }

        /// <summary>
        /// Threads the container through each plugin's ConfigurarContainer in list order. Each
        /// return value replaces conteiner, so the next plugin receives what the previous one
        /// returned. It must be a UnityContainer or the cast throws.
        /// </summary>
        public static UnityContainer RegistrarConteiner(UnityContainer conteiner, TipoConteinerUnity tpConteiner)
        {
            PluginAssemblies.ForEach(area =>
            {
                // The type is chosen by whether its full name contains the text returned by
                // tpConteiner.GetEnumDescription().
                var classeConfig = area.GetTypes().Where(x => x.FullName.Contains(tpConteiner.GetEnumDescription())).FirstOrDefault();
                if (classeConfig != null)
                {
                    var result = classeConfig.GetMethod("ConfigurarContainer");
                    var parms = result.GetParameters();
                    var res = Activator.CreateInstance(classeConfig);
                    object[] para = { conteiner };
                    
                    conteiner = (UnityContainer)result.Invoke(res, para);
                }
            });
            return conteiner;
        }
        /// <summary>
        /// An instance is created first, so the BundleConfig type needs a parameterless constructor
        /// even when RegisterBundles is static.
        /// </summary>
        public static void RegistrarBundler(object bundle)
        {

            PluginAssemblies.ForEach(area =>
            {
                var classeConfig = area.GetTypes().Where(x => x.FullName.Contains("BundleConfig")).FirstOrDefault();
                if (classeConfig != null)
                {

                    var ev = classeConfig.GetMethod("RegisterBundles");
                    object result = null;
                    var parms = ev.GetParameters();
                    var config = Activator.CreateInstance(classeConfig);
                    object[] para = { bundle };
                    // RegisterBundles is invoked on the created instance; a static one ignores it.
                    result = ev.Invoke(config, para);
                }

            });
        }
        /// <summary>
        /// T is an attribute type. In each domain assembly, every class marked with T, directly or
        /// by inheritance, is mapped from each of its interfaces, except those whose full name
        /// contains "IDisposable". HierarchicalLifetimeManager gives one instance per container in
        /// a hierarchy.
        /// </summary>
        public static void RegistrarServicos<T>(UnityContainer conteiner, Object HttpConfiguration)
        {
            PluginAssembliesDominio.ForEach(dominio =>
           {

               var classesServico = GetSubClassesAttribute<T>(dominio);

               foreach (Type classe in classesServico)
               {
                   var interfaces = classe.GetInterfaces().Where(x => !x.FullName.Contains("IDisposable"));
                   foreach (var @interface in interfaces)
                   {
                       // The check is on the class as a registration type, not on the interface.
                       // When two classes implement the same interface, the later unnamed
                       // RegisterType replaces the earlier default mapping.
                       if (@interface != null && !conteiner.IsRegistered(classe))
                           conteiner.RegisterType(@interface, classe, new HierarchicalLifetimeManager());
                   }
               }
           });


        }

        #region métodos privados
        /// <summary>
        /// Returns types that derive from T directly or indirectly; T itself is excluded. Loader
        /// errors are rethrown as one Exception whose message joins every loader message with no
        /// separator. Any other exception is rethrown with its message only, so its original type
        /// and stack trace are lost.
        /// </summary>
        public static List<Type> GetSubClasses<T>(Assembly assembly)
        {
            List<Type> types = new List<Type>();

            try
            {
                types = assembly.GetTypes().Where(type =>
                        type.IsSubclassOf(typeof(T))).ToList();
            }
            catch (ReflectionTypeLoadException e)
            {
                var customerError = "";
                foreach (Exception exSub in e.LoaderExceptions)
                {
                    customerError += exSub.Message;
                }
                throw new Exception(customerError);
            }
            catch (Exception exMain)
            {
                throw new Exception(exMain.Message);
            }

            return types;
        }
        /// <summary>
        /// Returns types carrying attribute T, including inherited attributes.
        /// </summary>
        public static IEnumerable<Type> GetSubClassesAttribute<T>(Assembly assembly)
        {
            IEnumerable<Type> types;

            try
            {
                // Where is lazy, so only GetTypes runs inside this try. GetCustomAttributes runs
                // when the caller enumerates, and errors raised then reach the caller unwrapped.
                types = assembly.GetTypes().Where(x => x.GetCustomAttributes(typeof(T), true).Length > 0);

            }
            catch (ReflectionTypeLoadException e)
            {
                var customerError = "";
                foreach (Exception exSub in e.LoaderExceptions)
                {
                    customerError += exSub.Message;
                }
                throw new Exception(customerError);
            }
            catch (Exception exMain)
            {
                throw new Exception(exMain.Message);
            }

            return types;
        }
        #endregion
    }
}
