using Area.Autenticador.Tasks;
using Dominio.Autenticador.Contratos.Aplicacao;
using Enterprise.Tests.ServidorDados;
using Enterprise.Tests.Site;
using InfraEstrutura;
using InfraEstrutura.Geral;
using Unity;
using Unity.Injection;
using Xunit;

namespace Enterprise.Tests.Tarefas
{
    [CollectionDefinition("EventosLogin", DisableParallelization = true)]
    public class EventosLogin { }

    /// <summary>
    /// The login summarising task, run once through the application services, which reach the running
    /// data server, on the login events of user 600001. It takes every event not yet summarised, so it runs
    /// apart from the tests that write login events, and after the screens' tests, whose application containers
    /// start the same task once on its timer.
    /// </summary>
    [Collection("EventosLogin")]
    public class SumarizacaoEventosLoginTaskTests
    {
        [Fact]
        public void SumarizacaoEventosLogin_JuntaOsEventosDaSessaoEMarcaOsEventos()
        {
            SiteTeste.Sql("delete from evento_login where codigo_usuario = 600001");
            SiteTeste.Sql("delete from evento_login_sumarizado where codigo_usuario = 600001");
            SiteTeste.Sql("insert into evento_login values (600001, 600001, '/h6/pagina', '2026-01-10 08:00:00', 0)");
            SiteTeste.Sql("insert into evento_login values (600002, 600001, '/h6/pagina', '2026-01-10 08:01:00', 0)");
            var escopo = ServidorDadosTeste.Container.Value.CreateChildContainer();
            escopo.RegisterType<IClienteGenerico, ClienteGenerico>(new InjectionConstructor(SiteTeste.Endereco + "api/"));

            TarefaSemTimer.Criar<SumarizacaoEventosLoginTask>(escopo.Resolve<IAutenticadorConsultaServico>(), escopo.Resolve<IAutenticadorComandoServico>()).run(null);

            Assert.Equal(2L, SiteTeste.Sql("select sum(sumarizado) from evento_login where codigo_usuario = 600001"));
            Assert.Equal("08:00-08:01", SiteTeste.Sql("select lpad(extract(hour from login), 2, '0') || ':' || lpad(extract(minute from login), 2, '0') || '-' || " +
                "lpad(extract(hour from logout), 2, '0') || ':' || lpad(extract(minute from logout), 2, '0') from evento_login_sumarizado where codigo_usuario = 600001"));
        }
    }
}
