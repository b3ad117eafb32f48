/*
 * Registers plugin types in a Unity container by reflection over assembly lists inherited from
 * BootstrapperGenerico. ApiController subclasses are registered as themselves. Types selected by a
 * command attribute are mapped to their first non-IDisposable interface. Database context types
 * are mapped to their first interface, together with four generic read, query, command and context
 * services closed over each context. The Registrar methods take the container as a parameter and
 * keep no state of their own.
 */
using InfraEstrutura;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.Bootstrapper;
using InfraEstrutura.ServidorDados;
using Unity;
using Unity.Lifetime;
using ServidorDados.Ioc;
using System;
using System.Linq;
using System.Reflection;
using System.Web.Http;

namespace ServidorDados.App_Start
{
    public class PluginAreaBootstrapper : BootstrapperGenerico
    {
        /// <summary>
        /// Hides the base Init with new, so a call through PluginAreaBootstrapper runs Inicio,
        /// while a call through BootstrapperGenerico still binds to the base member.
        /// </summary>
        public static new void Init()
        {
            BootstrapperGenerico.Inicio();
        }
        public static void RegistrarControllers(IUnityContainer _containerAtual)
        {            
            PluginAssemblies.ForEach(area =>
                {                    
                    var tiposController = GetSubClasses<ApiController>(area).ToList();
                    foreach (var tipoController in tiposController)
                    {
                        // Hierarchical lifetime keeps one instance per container, so each child
                        // container created from this one gets its own controller, disposed with
                        // that child.
                        _containerAtual.RegisterType(tipoController, new HierarchicalLifetimeManager());
                    }
                }
            );
        }
       
        public static void RegistrarManipuladoresComando<TComando>(IUnityContainer _containerAtual)
        {
            PluginAssembliesDominio.ForEach(dominio => 
            {
                var tiposController = GetSubClassesAttribute<TComando>(dominio).ToList();

                foreach (var tipoController in tiposController)
                {

                    // Only the first interface the type reports besides IDisposable is mapped;
                    // types with several interfaces depend on that order, and types with none are skipped.
                    var interfaceTipo = tipoController.GetInterfaces().FirstOrDefault(i => i != typeof(IDisposable));
                    // IsRegistered looks up the concrete type, not the interface being mapped, so
                    // a later type implementing the same interface replaces the earlier mapping.
                    // PerResolve shares one instance within a single Resolve call and builds a new
                    // one for the next.
                    if (interfaceTipo != null)
                        if (!_containerAtual.IsRegistered(tipoController))
                            _containerAtual.RegisterType(interfaceTipo, tipoController, new PerResolveLifetimeManager());
                }
            }
            );
        }


        public static void RegistrarContextoBD(IUnityContainer containerAtual)
        {
            PluginAssembliesContextoDominio.ForEach(contexto =>
            {
                var tiposContexto = GetSubClassesAttribute<ActiveClassUnityContextoDB>(contexto).ToList();
                foreach (var tipoContexto in tiposContexto)
                {
                    // The first interface is taken with no IDisposable filter, so the order the
                    // type reports alone decides the mapping.
                    var interfaceTipo = tipoContexto.GetInterfaces().FirstOrDefault();
                    if (interfaceTipo != null)
                    {
                        if (!containerAtual.IsRegistered(tipoContexto))
                        {
                            containerAtual.RegisterType(interfaceTipo, tipoContexto, new HierarchicalLifetimeManager());

                            // Each helper is closed over the context type, so a context C yields
                            // ServidorDadosDominioContextoLeitura<C>. It is then mapped to the
                            // interface whose full name contains the given text, and First throws
                            // if none matches.
                            Type genericTypeLeitura = typeof(ServidorDadosDominioContextoLeitura<>).MakeGenericType(tipoContexto);
                            Type genericLeituraInterface = genericTypeLeitura.GetInterfaces().First(i => i.FullName.Contains("IContextoLeituraDominio"));
                            containerAtual.RegisterType(genericLeituraInterface, genericTypeLeitura, new HierarchicalLifetimeManager());

                            Type genericTypeEntidade = typeof(ConsultaEntidadesDominioServico<>).MakeGenericType(tipoContexto);
                            Type genericEntidadeInterface = genericTypeEntidade.GetInterfaces().First(i => i.FullName.Contains("IConsultaEntidadesDominioServico"));
                            containerAtual.RegisterType(genericEntidadeInterface, genericTypeEntidade, new HierarchicalLifetimeManager());

                            Type genericTypeCommandEntidade = typeof(ComandoEntidadesDominioServico<>).MakeGenericType(tipoContexto);
                            Type genericCommandEntidadeInterface = genericTypeCommandEntidade.GetInterfaces().First(i => i.FullName.Contains("IComandoEntidadesDominioServico"));
                            containerAtual.RegisterType(genericCommandEntidadeInterface, genericTypeCommandEntidade, new HierarchicalLifetimeManager());

                            // Only the command context uses PerResolve, so each resolve gets a
                            // fresh one, while the other three live as long as their container.
                            Type genericTypeCommando = typeof(ServidorDadosDominioContextoComando<>).MakeGenericType(tipoContexto);
                            Type genericCommandoInterface = genericTypeCommando.GetInterfaces().First(i => i.FullName.Contains("IContextoComandoDominio"));
                            containerAtual.RegisterType(genericCommandoInterface, genericTypeCommando, new PerResolveLifetimeManager());
                        }
                    }
                }    
            }
            );
        }


    }
}
