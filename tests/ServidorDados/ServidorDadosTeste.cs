using InfraEstrutura.Geral.Bootstrapper;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web.Http;
using Unity;

namespace Enterprise.Tests.ServidorDados
{
    /// <summary>
    /// The plugins a test data server loads (the areas, the domains and the contexts) and its container,
    /// built once as the data server's start builds it.
    /// </summary>
    internal static class ServidorDadosTeste
    {
        public static readonly Lazy<IUnityContainer> Container = new Lazy<IUnityContainer>(() =>
        {
            foreach (var area in Areas)
                BootstrapperGenerico.PluginAssemblies.Add(area);
            // every *Dominio*.dll and *Contexto*.dll beside the tests, as the start takes them from bin/
            foreach (var dll in Directory.EnumerateFiles(AppDomain.CurrentDomain.BaseDirectory, "*Dominio*.dll"))
                BootstrapperGenerico.PluginAssembliesDominio.Add(AppDomain.CurrentDomain.Load(AssemblyName.GetAssemblyName(dll)));
            foreach (var dll in Directory.EnumerateFiles(AppDomain.CurrentDomain.BaseDirectory, "*Contexto*.dll"))
                BootstrapperGenerico.PluginAssembliesContextoDominio.Add(AppDomain.CurrentDomain.Load(AssemblyName.GetAssemblyName(dll)));
            return global::ServidorDados.MvcApplication.MontarContainer(new HttpConfiguration());
        });

        /// <summary>The Area.* plugins, Area.Comum first, as the Plugins setting has them.</summary>
        public static readonly Assembly[] Areas = new[] { typeof(Area.Comum.WebApiConfig), typeof(Area.Autenticador.WebApiConfig),
            typeof(Area.CadastroFormas.WebApiConfig), typeof(Area.DemandaTarefa.WebApiConfig), typeof(Area.EditorLinhas.App_Start.WebApiConfig),
            typeof(Area.EditorRotas.WebApiConfig), typeof(Area.Operacao.Controllers.Api.ConsultaController), typeof(Area.Setores.WebApiConfig),
            typeof(Area.SetoresShape.WebApiConfig), typeof(Area.Veiculos.App_Start.WebApiConfig), typeof(Area.VeiculosGenerico.WebApiConfig),
            typeof(Area.Controle.WebApiConfig), typeof(Area.EditorRD.WebApiConfig), typeof(Area.QuadroConvocacoes.WebApiConfig),
            typeof(Area.Terminais.WebApiConfig) }.Select(t => t.Assembly).ToArray();

    }
}
