using InfraEstrutura.Geral;
using InfraEstrutura.Geral.Bootstrapper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web.Http;
using Unity;
using Xunit;

namespace Enterprise.Tests.ServidorDados
{
    /// <summary>
    /// The data server's container, built the way its start builds it, must give every service
    /// and command handler that the domains mark for it.
    /// </summary>
    public class ContainerTests
    {
        /// <summary>
        /// Each domain assembly is reached through one type it contains. A domain that has no line
        /// here is never checked.
        /// </summary>
        public static IEnumerable<object[]> Dominios()
        {
            yield return new object[] { typeof(Dominio.Autenticador.Servicos.Dados.AutenticadorComandoServicoDados).Assembly };
            yield return new object[] { typeof(Dominio.CadastroFormas.Servicos.Dados.CadastroFormasConsultaServicoDados).Assembly };
            yield return new object[] { typeof(Dominio.ChatWeb.Servicos.Dados.ChatWebConsultaServicoDados).Assembly };
            yield return new object[] { typeof(Dominio.Comum.Alarmes.Servico.Dados.AlarmesConsultaServicoDados).Assembly };
            yield return new object[] { typeof(Dominio.Controle.Servicos.Dados.ControleComandoServicoDados).Assembly };
            yield return new object[] { typeof(Dominio.EditorLinhas.Servicos.Dados.EditorLinhasComandoServicoDados).Assembly };
            yield return new object[] { typeof(Dominio.GestaoFrota.Servicos.Dados.GestaoFrotaComandoServicoDados).Assembly };
            yield return new object[] { typeof(Dominio.ListaExclusao.Servicos.Dados.ListaExclusaoComandoServicoDados).Assembly };
            yield return new object[] { typeof(Dominio.Motoristas.Log.LogMotorista).Assembly };
            yield return new object[] { typeof(Dominio.SetoresShape.Servicos.Dados.SetoresShapeComandoServicoDados).Assembly };
            yield return new object[] { typeof(Dominio.DemandaTarefa.Servicos.Dados.DemandaTarefaComandoServicoDados).Assembly };
            yield return new object[] { typeof(Dominio.EditorRD.Servicos.Dados.EditorRDComandoServicoDados).Assembly };
            yield return new object[] { typeof(Dominio.EditorRotas.Servicos.Dados.EditorRotasComandoServicoDados).Assembly };
            yield return new object[] { typeof(Dominio.Setores.Servicos.Dados.SetoresComandoServicoDadosEventos).Assembly };
            yield return new object[] { typeof(Dominio.Terminais.Servicos.Dados.TerminaisConsultaServicoTerminais).Assembly };
            yield return new object[] { typeof(Dominio.Veiculos.Servicos.Dados.VeiculosComandoServicoDados).Assembly };
            yield return new object[] { typeof(Dominio.VeiculosGenerico.Servicos.Dados.VeiculosGenericoComandoServicoDados).Assembly };
        }

        [Theory]
        [MemberData(nameof(Dominios))]
        public void MontarContainer_ResolveOsServicosEManipuladoresDoDominio(Assembly dominio)
        {
            // Only concrete classes carrying one of the three attributes are checked. Inherited
            // attributes count as well.
            var marcados = dominio.GetTypes().Where(t => t.IsClass && !t.IsAbstract && (
                t.IsDefined(typeof(ActiveClassUnityDados), true) || t.IsDefined(typeof(ActiveClassUnityAplicacao), true)
                || t.IsDefined(typeof(ActiveClassUnityCommandHandler), true)));
            var falhas = new List<string>();
            foreach (var tipo in marcados)
            {
                // The first interface other than IDisposable is taken as the contract. A class
                // with no other interface is skipped.
                var contrato = tipo.GetInterfaces().FirstOrDefault(i => i != typeof(IDisposable));
                if (contrato == null)
                    continue;
                // Each resolve runs in its own child container, disposed afterwards, so what one
                // resolve builds stays out of the shared container.
                using (var escopo = ServidorDadosTeste.Container.Value.CreateChildContainer())
                {
                    try
                    {
                        Assert.NotNull(escopo.Resolve(contrato));
                    }
                    catch (ResolutionFailedException e)
                    {
                        // Failures are collected instead of asserted at once, so a single run
                        // lists every type that fails, each with its innermost message. Other
                        // exception types end the test immediately.
                        falhas.Add(tipo.Name + ": " + e.GetBaseException().Message);
                    }
                }
            }
            Assert.True(falhas.Count == 0, string.Join("\n", falhas));
        }
    }
}
