/*
 * Tests for the route editor. Most tests seed SETORES_ROTAS rows of sector Base + 1 through Rota
 * and call EditorRotas endpoints on the data server, then check the reply or list the sector's
 * routes again. The pacman test instead builds the temp-route tables with RotaTemp and runs
 * CriacaoPacmansTask in process. It creates the task through TarefaSemTimer with services resolved
 * from the data server's container. The last test saves the editor's settings and reads them back.
 */
using Contexto.EditorRotas.DB;
using Dominio.EditorRotas.Contratos.Dados;
using Dominio.EditorRotas.Task;
using Enterprise.Tests.ServidorDados;
using Enterprise.Tests.Site;
using Enterprise.Tests.Tarefas;
using InfraEstrutura.Geral.CQRS.Comando;
using System;
using System.Linq;
using Unity;
using Xunit;
using static Enterprise.Tests.Jobs.Dados;

namespace Enterprise.Tests.Jobs
{
    /// <summary>EditorRotas: the routes of a sector, their names' rules, renaming and deleting a route.</summary>
    public class EditorRotasTests
    {
        /// <summary>
        /// Writes an active, not deleted route of sector Base + 1 with the given description and
        /// every processing flag at "F".
        /// </summary>
        private static void Rota(int codigo, string descricao) =>
            Linha("SETORES_ROTAS", "CODIGO", codigo, "CODIGOSETOR", Base + 1, "DESCRICAO", descricao, "APAGADO", "F", "ATIVO", "T",
                "ROTA_MOBILE", "F", "MODO_EDICAO", "F", "PROCESSADO", "F", "PACMAN_SELETIVO", "F", "MINERADO", "F");

        /// <summary>A temp route ready for its markers (its new route has the same code): points 1 to pontos, and a segment for each pair.</summary>
        private static void RotaTemp(int codigo, int pontos, params int[][] trechos)
        {
            // Old pacmans are removed by CODIGOROTA equal to codigo, because the temp route's new
            // route uses that same code.
            SiteTeste.Sql("delete from \"SETORES_ROTAS_PACMAN\" where \"CODIGOROTA\" = @p0", codigo);
            SiteTeste.Sql("delete from \"ROTAS_PONTOS_TMP\" where \"CODIGO_ROTA_TMP\" = @p0", codigo);
            SiteTeste.Sql("delete from \"ROTAS_TRECHOS_TMP\" where \"CODIGO_ROTA_TMP\" = @p0", codigo);
            // Point i gets code codigo * 10 + i and coordinates 100 lower per step. For codigo 5,
            // point 3 has code 53, latitude -23550300 and longitude -46630300.
            for (var i = 1; i <= pontos; i++)
                Linha("ROTAS_PONTOS_TMP", "CODIGO", codigo * 10 + i, "CODIGO_ROTA_TMP", codigo, "LATITUDE", -23550000 - 100 * i, "LONGITUDE", -46630000 - 100 * i, "SEQUENCIA", i);
            // Segment i gets code codigo * 10 + i, SEQUENCIA i + 1, and its start and end points
            // from the pair. So the pair { 5, 9 } as the second segment gets SEQUENCIA 2,
            // PT_INICIO 5 and PT_FIM 9.
            for (var i = 0; i < trechos.Length; i++)
                Linha("ROTAS_TRECHOS_TMP", "CODIGO", codigo * 10 + i, "CODIGO_ROTA_TMP", codigo, "RUA", "RUA H8", "TIPO", "c", "SEQUENCIA", i + 1,
                    "PT_INICIO", trechos[i][0], "PT_FIM", trechos[i][1], "PACMAN_ATIVO", "T", "DENTRO_SETOR", "T");
            // The temp route is written last. It has state "I", sector Base + 370 and
            // CODIGO_NOVA_ROTA equal to its own code.
            Linha("ROTAS_TEMP", "CODIGO", codigo, "CODIGOSETOR", Base + 370, "DESCRICAO", "ROTA H8 " + codigo, "APELIDO", "H8", "APAGADO", "F", "ESTADO", "I",
                "PROCESSANDO_GEOCODE", "F", "AGUARDANDO_PROCESSAMENTO", "F", "PACMAN_SELETIVO", "F", "CODIGO_NOVA_ROTA", codigo, "PACMANS_CRIADOS", "F", "CODIGO_SETOR_TEMP", Base + 370);
        }

        [Fact]
        public void Rotas_DoSetor_ListaARotaAtiva()
        {
            Rota(Base + 1, "ROTA H8 A");

            // An active route must be listed with its description and Etapa 4.
            Assert.Contains(ServidorDadosApi.Get("EditorRotas/Consulta/CarregarRotasSetor?codigoSetor=" + (Base + 1)).Json(),
                r => (string)r["Descricao"] == "ROTA H8 A" && (int)r["Etapa"] == 4);
        }

        [Theory]
        [InlineData("rota h8 b", false)]
        [InlineData("ROTA H8 LIVRE", true)]
        public void Rotas_ValidarDescricao_RecusaONomeDeOutraRotaDoSetor(string descricao, bool livre)
        {
            // The check compares names without regard to case: "rota h8 b" is refused against the
            // stored "ROTA H8 B", and "ROTA H8 LIVRE" is accepted.
            Rota(Base + 2, "ROTA H8 B");

            var resposta = ServidorDadosApi.Post("EditorRotas/Comando/ValidarDescricaoRota", new { Codigo = 0, CodigoSetor = Base + 1, Descricao = descricao }).Json();

            Assert.Equal(livre, (bool)resposta["Sucesso"]);
        }

        [Fact]
        public void Rotas_ValidarDescricaoSetorInexistente_Recusa()
        {
            // No sector Base + 99 is set up by these tests, so validating a name for it must fail.
            Assert.False((bool)ServidorDadosApi.Post("EditorRotas/Comando/ValidarDescricaoSetor", new { CodigoSetor = Base + 99, Descricao = "SETOR H8" }).Json()["Sucesso"]);
        }

        [Fact]
        public void Rotas_Renomear_DaONovoNome()
        {
            Rota(Base + 3, "ROTA H8 C");

            var resposta = ServidorDadosApi.Post("EditorRotas/Comando/RenomearRota", new { Rota = new { Codigo = Base + 3, CodigoSetor = Base + 1, Descricao = "ROTA H8 C2" } }).Json();

            // On failure, MensagemErro is shown as the assertion message.
            Assert.True((bool)resposta["Sucesso"], (string)resposta["MensagemErro"]);
            Assert.Contains(ServidorDadosApi.Get("EditorRotas/Consulta/CarregarRotasSetor?codigoSetor=" + (Base + 1)).Json(), r => (string)r["Descricao"] == "ROTA H8 C2");
        }

        [Fact]
        public void Rotas_Excluir_InativaAAtivaEApagaAInativa()
        {
            Rota(Base + 4, "ROTA H8 D");
            // Reads the sector list again on each call and gives null once route Base + 4 is no
            // longer listed.
            Func<Newtonsoft.Json.Linq.JToken> rota = () => ServidorDadosApi.Get("EditorRotas/Consulta/CarregarRotasSetor?codigoSetor=" + (Base + 1)).Json()
                .Children().FirstOrDefault(r => (int)r["Codigo"] == Base + 4);

            // Deleting works in two steps: the first call leaves the route listed with Ativo "F",
            // and a second call on the now inactive route removes it from the list.
            Assert.True((bool)ServidorDadosApi.Post("EditorRotas/Comando/ExcluirSetorRota", new { CodigoSetorRota = Base + 4 }).Json()["Sucesso"]);
            Assert.Equal("F", (string)rota()["Ativo"]);

            Assert.True((bool)ServidorDadosApi.Post("EditorRotas/Comando/ExcluirSetorRota", new { CodigoSetorRota = Base + 4 }).Json()["Sucesso"]);
            Assert.Null(rota());
        }

        [Fact]
        public void CriacaoPacmans_TrechoParSemPontoDoMeio_GuardaOsPacmansAntigosENaoGravaOsNovos()
        {
            // The macrosector and sector Base + 370 of company 2 are the sector that RotaTemp puts
            // the temp routes in.
            Linha("MACROSETORES", "CODIGO", Base + 370, "CODIGOEMPRESA", 2, "DESCRICAO", "MACRO H8", "APELIDO", "MH8", "APAGADO", "F");
            Linha("SETORES", "CODIGO", Base + 370, "CODIGOMACROSETOR", Base + 370, "CODIGOTIPO", 1, "DESCRICAO", "SETOR H8 PACMAN", "APELIDO", "SH8", "APAGADO", "F");
            // the second segment, 5 to 9, has no point 7 in its middle
            RotaTemp(Base + 371, 5, new[] { 1, 3 }, new[] { 5, 9 });
            // An existing pacman, code Base + 371, of route Base + 371, whose fate the test
            // checks.
            Linha("SETORES_ROTAS_PACMAN", "CODIGO", Base + 371, "CODIGOROTA", Base + 371, "SEQUENCIA", 1, "CUMPRIDO", "F", "ATIVO", "T");
            var container = ServidorDadosTeste.Container.Value;
            // TarefaSemTimer.Criar builds the task with the editor's command repository and query
            // service, so run can be called directly.
            var tarefa = TarefaSemTimer.Criar<CriacaoPacmansTask>(container.Resolve<RepositorioComandoDominioGenerico<ContextoEditorRotas>>(), container.Resolve<IEditorRotasConsultaServicoDados>());

            // The first run processes route Base + 371, whose segment from 5 to 9 has no point 7.
            tarefa.run(null);
            // a good route, saved next by the same task
            RotaTemp(Base + 372, 3, new[] { 1, 3 });
            // The second run, by the same task object, must still process route Base + 372.
            tarefa.run(null);

            // Route Base + 371 still has exactly one pacman, and its highest code is the old Base
            // + 371. So the old pacman was kept and no new one was written.
            Assert.Equal(1, Convert.ToInt32(SiteTeste.Sql("select count(*) from \"SETORES_ROTAS_PACMAN\" where \"CODIGOROTA\" = @p0", Base + 371)));
            Assert.Equal(Base + 371, Convert.ToInt32(SiteTeste.Sql("select max(\"CODIGO\") from \"SETORES_ROTAS_PACMAN\" where \"CODIGOROTA\" = @p0", Base + 371)));
            // Route Base + 372, with its single segment from 1 to 3, gets exactly one pacman.
            Assert.Equal(1, Convert.ToInt32(SiteTeste.Sql("select count(*) from \"SETORES_ROTAS_PACMAN\" where \"CODIGOROTA\" = @p0", Base + 372)));
        }

        [Fact]
        public void ConfiguracoesEditor_Salvar_GuardaAsCamadasVisiveis()
        {
            // The settings of company Base + 71 are removed first, so the save below starts from
            // none.
            Enterprise.Tests.Site.SiteTeste.Sql("delete from \"ROTAS_CONFIG\" where \"CODIGO_EMPRESA\" = @p0", Base + 71);

            // Pacmans is sent as false between two true layers, so reading them back shows each
            // flag was stored separately.
            var resposta = ServidorDadosApi.Post("EditorRotas/Comando/SalvarConfiguracoes", new
            {
                Configuracoes = new { CodigoEmpresa = Base + 71, EficienciaSetor = 80, EficienciaOperacao = 70, PaginacaoGrid = 25, Setor = true, Pacmans = false, Rotas = true }
            }).Json();

            Assert.True((bool)resposta["Sucesso"], (string)resposta["MensagemErro"]);
            var configuracoes = ServidorDadosApi.Get("EditorRotas/Consulta/CarregarConfiguracoes?codigoEmpresa=" + (Base + 71)).Json();
            Assert.True((bool)configuracoes["Setor"]);
            Assert.False((bool)configuracoes["Pacmans"]);
            Assert.True((bool)configuracoes["Rotas"]);
            Assert.Equal(25, (int)configuracoes["PaginacaoGrid"]);
        }
    }
}
