using Contexto.EditorRotas.DB;
using Dominio.EditorRotas.Contratos.Dados;
using Dominio.EditorRotas.Task;
using Enterprise.Tests.ServidorDados;
using Enterprise.Tests.Site;
using InfraEstrutura.Geral.CQRS.Comando;
using Unity;
using Xunit;

namespace Enterprise.Tests.Tarefas
{
    /// <summary>
    /// The route editor's tasks, run once on rows of codes 600001 and 600002 through the data server's
    /// services.
    /// </summary>
    public class EditorRotasTarefasTests
    {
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
            SiteTeste.Sql("delete from setores_rotas_pacman where codigorota = 600001");
            SiteTeste.Sql("delete from rotas_trechos_tmp where codigo_rota_tmp = 600001");
            SiteTeste.Sql("delete from rotas_pontos_tmp where codigo_rota_tmp = 600001");
            SiteTeste.Sql("delete from rotas_temp where codigo = 600001");
            for (var i = 1; i <= 5; i++)
                SiteTeste.Sql("insert into rotas_pontos_tmp values (@p0, 600001, @p1, @p2, @p3)", 600000 + i, -23550000 - 100 * i, -46630000 - 100 * i, i);
            SiteTeste.Sql("insert into rotas_trechos_tmp (codigo, codigo_rota_tmp, transversal_inicio, transversal_fim, rua, tipo, distancia, sequencia, pt_inicio, pt_fim, pacman_ativo, dentro_setor) " +
                "values (600001, 600001, 'Rua A', 'Rua B', 'Rua H6', 'c', 100, 1, 1, 5, 'T', 'T')");
            SiteTeste.Sql("insert into rotas_temp (codigo, codigosetor, descricao, apelido, apagado, estado, processando_geocode, aguardando_processamento, pacman_seletivo, codigo_nova_rota, pacmans_criados, codigo_setor_temp) " +
                "values (600001, 600001, 'Rota H6', 'H6', 'F', 'I', 'F', 'F', 'F', 600001, 'F', 600001)");
            var container = ServidorDadosTeste.Container.Value;

            TarefaSemTimer.Criar<CriacaoPacmansTask>(container.Resolve<RepositorioComandoDominioGenerico<ContextoEditorRotas>>(), container.Resolve<IEditorRotasConsultaServicoDados>()).run(null);

            Assert.Equal(-23550300, SiteTeste.Sql("select latitude from setores_rotas_pacman where codigorota = 600001 and sequencia = 1"));
            Assert.Equal("T", SiteTeste.Sql("select cast(pacmans_criados as varchar(1)) from rotas_temp where codigo = 600001"));
        }

        [Fact]
        public void AtivacaoRota_AtivaARotaAgendadaParaHoje()
        {
            Setor();
            SiteTeste.Sql("delete from setores_rotas where codigo = 600002");
            SiteTeste.Sql("insert into setores_rotas (codigo, codigosetor, descricao, apelido, apagado, ativo, data_ativacao, codigo_usuario_ativacao, rota_mobile) " +
                "values (600002, 600001, 'Rota H6 agendada', 'H6A', 'F', 'F', current_date, 1, 'F')");
            var container = ServidorDadosTeste.Container.Value;

            TarefaSemTimer.Criar<AtivacaoRotaTask>(container.Resolve<IEditorRotasComandoServicoDados>(), container.Resolve<IEditorRotasConsultaServicoDados>()).run(null);

            Assert.Equal("T", SiteTeste.Sql("select cast(ativo as varchar(1)) from setores_rotas where codigo = 600002"));
        }
    }
}
