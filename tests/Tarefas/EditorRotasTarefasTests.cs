using Contexto.EditorRotas.DB;
using Dominio.EditorRotas.Comandos;
using Dominio.EditorRotas.Contratos.Dados;
using Dominio.EditorRotas.ObjetoValor;
using Dominio.EditorRotas.Task;
using Enterprise.Tests.ServidorDados;
using Enterprise.Tests.Site;
using InfraEstrutura.BarramentoComando.Contratos;
using InfraEstrutura.Geral.CQRS.Comando;
using System;
using Unity;
using Xunit;

namespace Enterprise.Tests.Tarefas
{
    /// <summary>
    /// The route editor's tasks, run once on rows of codes 600001 and 600002 through the data server's
    /// services.
    /// </summary>
    [Collection("BarramentoDados")]
    public class EditorRotasTarefasTests
    {
        /// <summary>
        /// The macrosector goes in before the sector that refers to it; both belong to company 2.
        /// </summary>
        private static void Setor()
        {
            SiteTeste.Sql("delete from macrosetores where codigo = 600001");
            SiteTeste.Sql("delete from setores where codigo = 600001");
            SiteTeste.Sql("insert into macrosetores (codigo, codigoempresa, descricao, apelido, apagado) values (600001, 2, 'Macro H6', 'MH6', 'F')");
            SiteTeste.Sql("insert into setores (codigo, codigomacrosetor, codigotipo, descricao, apelido, apagado) values (600001, 600001, 1, 'Setor H6', 'SH6', 'F')");
        }

        [Fact]
        public void CriacaoPacmans_CriaOPacmanNoMeioDoTrechoEMarcaARota()
        {
            Setor();
            // Earlier pacmans, sections, points and the route are cleared so that sequence 1 is
            // the only pacman read below.
            SiteTeste.Sql("delete from setores_rotas_pacman where codigorota = 600001");
            SiteTeste.Sql("delete from rotas_trechos_tmp where codigo_rota_tmp = 600001");
            SiteTeste.Sql("delete from rotas_pontos_tmp where codigo_rota_tmp = 600001");
            SiteTeste.Sql("delete from rotas_temp where codigo = 600001");
            // Point i sits 100 units further south-west per step. Example: i=3 gives latitude
            // -23550300, longitude -46630300, order 3.
            for (var i = 1; i <= 5; i++)
                SiteTeste.Sql("insert into rotas_pontos_tmp values (@p0, 600001, @p1, @p2, @p3)", 600000 + i, -23550000 - 100 * i, -46630000 - 100 * i, i);
            // One section from point 1 to point 5 with pacman on, so its middle point is point 3.
            SiteTeste.Sql("insert into rotas_trechos_tmp (codigo, codigo_rota_tmp, transversal_inicio, transversal_fim, rua, tipo, distancia, sequencia, pt_inicio, pt_fim, pacman_ativo, dentro_setor) " +
                "values (600001, 600001, 'Rua A', 'Rua B', 'Rua H6', 'c', 100, 1, 1, 5, 'T', 'T')");
            SiteTeste.Sql("insert into rotas_temp (codigo, codigosetor, descricao, apelido, apagado, estado, processando_geocode, aguardando_processamento, pacman_seletivo, codigo_nova_rota, pacmans_criados, codigo_setor_temp) " +
                "values (600001, 600001, 'Rota H6', 'H6', 'F', 'I', 'F', 'F', 'F', 600001, 'F', 600001)");
            var container = ServidorDadosTeste.Container.Value;

            TarefaSemTimer.Criar<CriacaoPacmansTask>(container.Resolve<RepositorioComandoDominioGenerico<ContextoEditorRotas>>(), container.Resolve<IEditorRotasConsultaServicoDados>()).run(null);

            // -23550300 is the latitude of point 3, the middle of the section.
            Assert.Equal(-23550300, SiteTeste.Sql("select latitude from setores_rotas_pacman where codigorota = 600001 and sequencia = 1"));
            // The cast returns the flag as a one-character string to compare with "T".
            Assert.Equal("T", SiteTeste.Sql("select cast(pacmans_criados as varchar(1)) from rotas_temp where codigo = 600001"));
        }

        [Fact]
        public void AtivacaoRota_AtivaARotaQueOEditorAgendouParaHoje()
        {
            Setor();
            SiteTeste.Sql("delete from rotas_pontos_tmp where codigo_rota_tmp = 600002");
            SiteTeste.Sql("delete from rotas_trechos_tmp where codigo_rota_tmp = 600002");
            SiteTeste.Sql("delete from rotas_temp where codigo = 600002");
            SiteTeste.Sql("delete from setores_rotas where codigosetor = 600001");
            SiteTeste.Sql("insert into rotas_temp (codigo, codigosetor, descricao, apelido, apagado, estado, ultimoponto) values (600002, 600001, 'Rota H6 agendada', 'H6A', 'F', 'T', 1)");
            var container = ServidorDadosTeste.Container.Value;
            var barramento = container.Resolve<IBarramentoComando>();
            var pontos = new[] {
                new PontosTrecho { Latitude = -23550000, Longitude = -46630000 },
                new PontosTrecho { Latitude = -23551000, Longitude = -46631000, Trecho = 1, Distancia = 150 } };
            // The route is saved and moved through the editor's steps through the command bus, as
            // the editor does. Each command must succeed before the next.
            Assert.True(barramento.EnviarComandoGenerico(new SalvarEtapa1Comando(pontos, 600002, "T")).IsSucesso);
            Assert.True(barramento.EnviarComandoGenerico(new AvancarEtapaComando(600002)).IsSucesso);
            Assert.True(barramento.EnviarComandoGenerico(new AvancarEtapaComando(600002)).IsSucesso);
            // step 4 schedules it for tomorrow; the day then comes
            Assert.True(barramento.EnviarComandoGenerico(new AtivarSetorRotaComando(600002, true, 2, 1, DateTime.Today.AddDays(1))).IsSucesso);
            // Scheduled for tomorrow, the route must not be active yet.
            Assert.Equal("F", SiteTeste.Sql("select cast(ativo as varchar(1)) from setores_rotas where codigosetor = 600001"));
            // Moving the activation date to today stands for the day arriving, so the task finds
            // the route due.
            SiteTeste.Sql("update setores_rotas set data_ativacao = current_date where codigosetor = 600001");

            TarefaSemTimer.Criar<AtivacaoRotaTask>(container.Resolve<IEditorRotasComandoServicoDados>(), container.Resolve<IEditorRotasConsultaServicoDados>()).run(null);

            Assert.Equal("T", SiteTeste.Sql("select cast(ativo as varchar(1)) from setores_rotas where codigosetor = 600001"));
        }
    }
}
