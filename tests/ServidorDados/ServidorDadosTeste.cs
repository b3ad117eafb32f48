using InfraEstrutura.Geral.Bootstrapper;
using System;
using System.Linq;
using System.Reflection;
using System.Web.Http;
using Unity;

namespace Enterprise.Tests.ServidorDados
{
    /// <summary>
    /// The plugins a test data server loads (the domains and the contexts) and its container,
    /// built once as the data server's start builds it.
    /// </summary>
    internal static class ServidorDadosTeste
    {
        public static readonly Lazy<IUnityContainer> Container = new Lazy<IUnityContainer>(() =>
        {
            foreach (var dominio in ContainerTests.Dominios().Select(d => (Assembly)d[0]))
                BootstrapperGenerico.PluginAssembliesDominio.Add(dominio);
            foreach (var contexto in new[] { typeof(global::Contexto.Comum.DB.ContextoComum), typeof(global::Contexto.CadastroFormas.DB.ContextoCadastroFormas),
                typeof(global::Contexto.ChatWeb.DB.ContextoChatWeb), typeof(global::Contexto.Controle.DB.ContextoControle), typeof(global::Contexto.EditorLinhas.DB.ContextoEditorLinhas),
                typeof(global::Contexto.Operacao.DB.ContextoOperacao), typeof(global::Contexto.Motoristas.DB.ContextoMotoristas), typeof(global::Contexto.SetoresShape.DB.ContextoSetoresShape),
                typeof(global::Contexto.DemandaTarefa.DB.ContextoDemandaTarefa), typeof(global::Contexto.RD.DB.ContextoRD), typeof(global::Contexto.EditorRotas.DB.ContextoEditorRotas),
                typeof(global::Contexto.Setores.DB.ContextoSetores), typeof(global::Contexto.Terminais.DB.ContextoTerminais),
                typeof(global::Contexto.Veiculos.DB.ContextoVeiculos), typeof(global::Contexto.VeiculosGenerico.DB.ContextoVeiculosGenerico) })
                BootstrapperGenerico.PluginAssembliesContextoDominio.Add(contexto.Assembly);
            return global::ServidorDados.MvcApplication.MontarContainer(new HttpConfiguration());
        });

    }
}
