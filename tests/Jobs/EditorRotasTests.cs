using System;
using System.Linq;
using Xunit;
using static Enterprise.Tests.Jobs.Dados;

namespace Enterprise.Tests.Jobs
{
    /// <summary>EditorRotas: the routes of a sector, their names' rules, renaming and deleting a route.</summary>
    public class EditorRotasTests
    {
        /// <summary>
        /// Every route is active in sector Base + 1, with all its processing flags set to "F".
        /// </summary>
        private static void Rota(int codigo, string descricao) =>
            Linha("SETORES_ROTAS", "CODIGO", codigo, "CODIGOSETOR", Base + 1, "DESCRICAO", descricao, "APAGADO", "F", "ATIVO", "T",
                "ROTA_MOBILE", "F", "MODO_EDICAO", "F", "PROCESSADO", "F", "PACMAN_SELETIVO", "F", "MINERADO", "F");

        [Fact]
        public void Rotas_DoSetor_ListaARotaAtiva()
        {
            Rota(Base + 1, "ROTA H8 A");

            // An active route built this way is expected to report Etapa 4.
            Assert.Contains(ServidorDadosApi.Get("EditorRotas/Consulta/CarregarRotasSetor?codigoSetor=" + (Base + 1)).Json(),
                r => (string)r["Descricao"] == "ROTA H8 A" && (int)r["Etapa"] == 4);
        }

        [Theory]
        [InlineData("rota h8 b", false)]
        [InlineData("ROTA H8 LIVRE", true)]
        public void Rotas_ValidarDescricao_RecusaONomeDeOutraRotaDoSetor(string descricao, bool livre)
        {
            // The lower-case name must still clash with "ROTA H8 B", so the comparison ignores
            // case. Codigo 0 excludes no existing route.
            Rota(Base + 2, "ROTA H8 B");

            var resposta = ServidorDadosApi.Post("EditorRotas/Comando/ValidarDescricaoRota", new { Codigo = 0, CodigoSetor = Base + 1, Descricao = descricao }).Json();

            Assert.Equal(livre, (bool)resposta["Sucesso"]);
        }

        [Fact]
        public void Rotas_ValidarDescricaoSetorInexistente_Recusa()
        {
            // No sector Base + 99 is created, so the check must fail.
            Assert.False((bool)ServidorDadosApi.Post("EditorRotas/Comando/ValidarDescricaoSetor", new { CodigoSetor = Base + 99, Descricao = "SETOR H8" }).Json()["Sucesso"]);
        }

        [Fact]
        public void Rotas_Renomear_DaONovoNome()
        {
            Rota(Base + 3, "ROTA H8 C");

            var resposta = ServidorDadosApi.Post("EditorRotas/Comando/RenomearRota", new { Rota = new { Codigo = Base + 3, CodigoSetor = Base + 1, Descricao = "ROTA H8 C2" } }).Json();

            Assert.True((bool)resposta["Sucesso"], (string)resposta["MensagemErro"]);
            Assert.Contains(ServidorDadosApi.Get("EditorRotas/Consulta/CarregarRotasSetor?codigoSetor=" + (Base + 1)).Json(), r => (string)r["Descricao"] == "ROTA H8 C2");
        }

        [Fact]
        public void Rotas_Excluir_InativaAAtivaEApagaAInativa()
        {
            Rota(Base + 4, "ROTA H8 D");
            Func<Newtonsoft.Json.Linq.JToken> rota = () => ServidorDadosApi.Get("EditorRotas/Consulta/CarregarRotasSetor?codigoSetor=" + (Base + 1)).Json()
                .Children().FirstOrDefault(r => (int)r["Codigo"] == Base + 4);

            // The first delete only sets the route inactive. The second removes it from the
            // sector's list.
            Assert.True((bool)ServidorDadosApi.Post("EditorRotas/Comando/ExcluirSetorRota", new { CodigoSetorRota = Base + 4 }).Json()["Sucesso"]);
            Assert.Equal("F", (string)rota()["Ativo"]);

            Assert.True((bool)ServidorDadosApi.Post("EditorRotas/Comando/ExcluirSetorRota", new { CodigoSetorRota = Base + 4 }).Json()["Sucesso"]);
            Assert.Null(rota());
        }

        [Fact]
        public void ConfiguracoesEditor_Salvar_GuardaAsCamadasVisiveis()
        {
            // Removes configuration for company Base + 71 left over from earlier runs, so each run
            // saves it from scratch.
            Enterprise.Tests.Site.SiteTeste.Sql("delete from \"ROTAS_CONFIG\" where \"CODIGO_EMPRESA\" = @p0", Base + 71);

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
