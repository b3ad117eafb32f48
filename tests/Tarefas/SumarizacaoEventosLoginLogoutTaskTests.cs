using Area.Autenticador.Tasks;
using Dominio.Autenticador.Contratos.Aplicacao;
using Enterprise.Tests.ServidorDados;
using Enterprise.Tests.Site;
using InfraEstrutura;
using InfraEstrutura.Geral;
using System;
using Unity;
using Unity.Injection;
using Xunit;

namespace Enterprise.Tests.Tarefas
{
    /// <summary>
    /// TZ and the time zone cache are process-wide, so no other test may run while these tests
    /// change them.
    /// </summary>
    [CollectionDefinition("Madrugada", DisableParallelization = true)]
    public class Madrugada { }

    /// <summary>
    /// The nightly task that turns the day's summarised sessions into one access record per user and day,
    /// run once at a local hour of its window (the test's process is put, alone, in a time zone where it is
    /// 02:xx now).
    /// </summary>
    [Collection("Madrugada")]
    public class SumarizacaoEventosLoginLogoutTaskTests
    {
        [Fact]
        public void SumarizacaoEventosLoginLogout_FazUmAcessoPorDiaDoPrimeiroLoginAoUltimoLogout()
        {
            SiteTeste.Sql("delete from evento_login_sumarizado where codigo_usuario = 600003");
            SiteTeste.Sql("delete from usuarios_acesso where codigo_usuario = 600003");
            SiteTeste.Sql("insert into evento_login_sumarizado values (600031, 600003, 'H6', '/h6', '2026-01-12 09:00:00', '2026-01-12 09:00:00', '2026-01-12 09:10:00', 0)");
            SiteTeste.Sql("insert into evento_login_sumarizado values (600032, 600003, 'H6', '/h6', '2026-01-12 17:00:00', '2026-01-12 17:00:00', '2026-01-12 17:45:00', 0)");
            var escopo = ServidorDadosTeste.Container.Value.CreateChildContainer();
            escopo.RegisterType<IClienteGenerico, ClienteGenerico>(new InjectionConstructor(SiteTeste.Endereco + "api/"));
            var tarefa = TarefaSemTimer.Criar<SumarizacaoEventosLoginLogoutTask>(escopo.Resolve<IAutenticadorConsultaServico>(), escopo.Resolve<IAutenticadorComandoServico>());

            var fuso = Environment.GetEnvironmentVariable("TZ");
            // Offset in -12..11 that makes the local hour 02: at 14:xx UTC it is (2-14+36)%24-12 =
            // -12, at 20:xx UTC it is 6.
            var horas = (2 - DateTime.UtcNow.Hour + 36) % 24 - 12;
            try
            {
                // Etc/GMT signs are inverted, so an offset of +6 hours is written Etc/GMT-6.
                Environment.SetEnvironmentVariable("TZ", "Etc/GMT" + (horas > 0 ? "-" : "+") + Math.Abs(horas));
                // Without clearing, DateTime.Now keeps using the zone read before TZ changed.
                TimeZoneInfo.ClearCachedData();
                Assert.Equal(2, DateTime.Now.Hour);
                tarefa.run(null);
            }
            finally
            {
                // Restored even when the run fails; a null value removes TZ.
                Environment.SetEnvironmentVariable("TZ", fuso);
                TimeZoneInfo.ClearCachedData();
            }

            // Both sessions end flagged as summarised.
            Assert.Equal(2L, SiteTeste.Sql("select sum(sumarizado) from evento_login_sumarizado where codigo_usuario = 600003"));
            Assert.Equal("09:00-17:45", SiteTeste.Sql("select lpad(extract(hour from datahora_login), 2, '0') || ':' || lpad(extract(minute from datahora_login), 2, '0') || '-' || " +
                "lpad(extract(hour from datahora_logout), 2, '0') || ':' || lpad(extract(minute from datahora_logout), 2, '0') from usuarios_acesso where codigo_usuario = 600003"));
        }
    }
}
