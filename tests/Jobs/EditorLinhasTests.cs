/*
 * Tests for the line editor. Each test seeds rows in LINHAS and related tables, using Dados.Linha
 * or raw SQL through SiteTeste.Sql. It then calls an EditorLinhas endpoint, either on the data
 * server through ServidorDadosApi or through the site and its MVC controllers. Finally it reads
 * the reply JSON or the tables back to check the outcome. The helpers Linha, Atualizar and
 * CarregarLinha share one convention: a line's code fixes its identifier "H8-" plus the code and
 * its description "LINHA H8 " plus the code. Each test works on its own code, Base plus an offset.
 */
using System;
using System.Linq;
using Enterprise.Tests.ServidorDados;
using Enterprise.Tests.Site;
using Newtonsoft.Json.Linq;
using Unity;
using Xunit;
using static Enterprise.Tests.Jobs.Dados;

namespace Enterprise.Tests.Jobs
{
    /// <summary>EditorLinhas: the lines of a company (list, activate, delete, clone) and their screenshot.</summary>
    public class EditorLinhasTests
    {
        /// <summary>
        /// Writes one LINHAS row through Dados.Linha, which takes the table name and then
        /// alternating column names and values. The line is not deleted and is inactive unless
        /// ativo says otherwise. It belongs to company Base + 1 unless empresa is given, so
        /// Linha(Base + 8, empresa: 2) puts the line in company 2.
        /// </summary>
        private static void Linha(int codigo, string ativo = "F", int empresa = Base + 1) =>
            Dados.Linha("LINHAS", "CODIGO", codigo, "CODIGOEMPRESA", empresa, "DESCRICAO", "LINHA H8 " + codigo, "IDENTIFICADOR", "H8-" + codigo,
                "APAGADO", "F", "ATIVO", ativo, "TIPOCOMBOIO", "N", "ATUALIZADO", "F");

        /// <summary>
        /// Posts the whole line to AtualizarLinha with its child entities and links. Codigoempresa
        /// is filled with the line code itself, so the tests that call this first create the line
        /// with empresa equal to its code (Base + 11, Base + 12) so that both agree.
        /// </summary>
        private static JToken Atualizar(int codigo, string ativo, object entidades, object enlaces) =>
            ServidorDadosApi.Post("EditorLinhas/Comando/AtualizarLinha", new
            {
                Linha = new { Codigo = codigo, Codigoempresa = codigo, Identificador = "H8-" + codigo, Descricao = "LINHA H8 " + codigo, Apagado = "F", Ativo = ativo,
                    TipoComboio = "N", Atualizado = "F", LinhasEntidades = entidades, Enlaces = enlaces }
            }).Json();

        /// <summary>
        /// Single throws unless exactly one line matches the filter, so a missing line fails the
        /// test here rather than at a later property read.
        /// </summary>
        private static JToken CarregarLinha(int codigo) =>
            ServidorDadosApi.Get("EditorLinhas/Consulta/CarregarLinhaPorCodigo?$filter=Codigo eq " + codigo).Json().Single();

        [Fact]
        public void Linhas_Lista_DaEmpresa()
        {
            Linha(Base + 1);

            // Base + 1 is the default company that Linha writes, so line Base + 1 must appear in
            // that company's list.
            Assert.Contains(ServidorDadosApi.Get("EditorLinhas/Consulta/CarregarLinhas?codigoEmpresa=" + (Base + 1)).Json(),
                l => (string)l["Identificador"] == "H8-" + (Base + 1));
        }

        [Fact]
        public void Linhas_Excluir_ApagaALinhaESuasTabelasVerticais()
        {
            Linha(Base + 2);
            // The vertical-table repository row and its link to the line share the code Base + 2,
            // so the checks below can find them by that code.
            Dados.Linha("TAB_VERT_REPOSITORIO", "CODIGO", Base + 2, "APAGADO", "F");
            Dados.Linha("TAB_VERT_REP_LINHAS", "CODIGO", Base + 2, "CODIGO_LINHA", Base + 2, "CODIGO_GRUPO", Base + 2, "APAGADO", "F");

            Assert.True((bool)ServidorDadosApi.Post("EditorLinhas/Comando/ExcluirLinha", new { CodigoLinha = Base + 2 }).Json()["Sucesso"]);

            // Deleting is a flag, not a row removal: CarregarLinha still finds the line, now with
            // Apagado "T".
            Assert.Equal("T", (string)CarregarLinha(Base + 2)["Apagado"]);
            // The deletion also reaches the vertical-table link, whose APAGADO is set to "T" as
            // well.
            Assert.Equal("T", SiteTeste.Sql("select APAGADO from TAB_VERT_REP_LINHAS where CODIGO = @p0", Base + 2));
        }

        [Theory]
        [InlineData("F")]
        [InlineData("T")]
        public void Linhas_AtivarSemTabelaVerticalOuJaAtiva_RecusaENaoMuda(string ativo)
        {
            // a clone of line Base + 4, which holds a journey table
            Linha(Base + 3, ativo);
            // Setting CODIGO_LINHA_ORIGEM makes Base + 3 a clone of Base + 4.
            SiteTeste.Sql("update LINHAS set CODIGO_LINHA_ORIGEM = @p0 where CODIGO = @p1", Base + 4, Base + 3);
            // The journey table row has code Base + 3 but points at the origin line Base + 4.
            Dados.Linha("LINHAS_TABELAS_JORNADAS", "CODIGO", Base + 3, "CODIGO_LINHA", Base + 4);

            // Activation is refused both for an inactive line ("F") and for one that is already
            // active ("T").
            Assert.False((bool)ServidorDadosApi.Post("EditorLinhas/Comando/AtivarLinha", new { CodigoLinha = Base + 3 }).Json()["Sucesso"]);

            var linha = CarregarLinha(Base + 3);
            // Nothing may change after a refusal: Ativo keeps its seeded value, VigenciaDe stays
            // null, and the journey table still points at Base + 4.
            Assert.Equal(ativo, (string)linha["Ativo"]);
            Assert.Null((string)linha["VigenciaDe"]);
            Assert.Equal(Base + 4, SiteTeste.Sql("select CODIGO_LINHA from LINHAS_TABELAS_JORNADAS where CODIGO = @p0", Base + 3));
        }

        [Fact]
        public void Linhas_Clonar_DaANovaLinhaComOrigem()
        {
            Linha(Base + 5);

            // ClonarLinha answers with the new line's code as a bare integer; IsCloneOrigem true
            // is what the test expects to fill CodigoLinhaOrigem.
            var codigo = (int)ServidorDadosApi.Post("EditorLinhas/Comando/ClonarLinha", new { CodigoLinha = Base + 5, CodigoEmpresa = Base + 1, IsCloneOrigem = true }).Json();

            Assert.Equal(Base + 5, (int)CarregarLinha(codigo)["CodigoLinhaOrigem"]);
            // The clone's code is chosen by the server, not by the test, so its row is removed by
            // that code once the check has passed.
            Apagar("LINHAS", "CODIGO", codigo);
        }

        [Fact]
        public void Linhas_Screenshot_GravaAImagem()
        {
            Linha(Base + 6);

            // The image goes as a byte array and the reply is a bare boolean, not an object with
            // Sucesso.
            Assert.True((bool)ServidorDadosApi.Post("EditorLinhas/Comando/AtualizaScreenshotLinha", new { CodigoLinha = Base + 6, Screenshot = new byte[] { 7, 8, 9 } }).Json());

            // Json.NET writes byte arrays as Base64 text, so the expected value is the Base64 form
            // of the three bytes sent.
            Assert.Equal("BwgJ", (string)CarregarLinha(Base + 6)["Screenshot"]);
        }

        [Fact]
        public void Linhas_Criar_GravaERecusaONomeDeUmaLinhaEncerrada()
        {
            // Removes every line of company Base + 7, including any that an earlier SalvarLinha
            // run created under a server-chosen code, so "H8-NOVA" can be saved again.
            SiteTeste.Sql("delete from \"LINHAS\" where \"CODIGOEMPRESA\" = @p0", Base + 7);
            // The seeded line has VIGENCIA_ATE set, which makes it a closed line of the same
            // company.
            Dados.Linha("LINHAS", "CODIGO", Base + 7, "CODIGOEMPRESA", Base + 7, "DESCRICAO", "LINHA ENCERRADA H8", "IDENTIFICADOR", "H8-ENC",
                "APAGADO", "F", "ATIVO", "F", "TIPOCOMBOIO", "N", "ATUALIZADO", "F", "VIGENCIA_ATE", new System.DateTime(2026, 1, 1));
            Func<string, string, bool> salvar = (identificador, descricao) => (bool)ServidorDadosApi.Post("EditorLinhas/Comando/SalvarLinha", new
            {
                Linha = new { Codigoempresa = Base + 7, Identificador = identificador, Descricao = descricao, Apagado = "F", Ativo = "F", TipoComboio = "N", Atualizado = "F" }
            }).Json()["Sucesso"];

            // Reusing the identifier and description of the closed line is refused, while a new
            // name is saved and then listed for the company.
            Assert.False(salvar("H8-ENC", "LINHA ENCERRADA H8"));
            Assert.True(salvar("H8-NOVA", "LINHA NOVA H8"));
            Assert.Contains(ServidorDadosApi.Get("EditorLinhas/Consulta/CarregarLinhas?codigoEmpresa=" + (Base + 7)).Json(), l => (string)l["Identificador"] == "H8-NOVA");
        }

        [Fact]
        public void Linhas_TelaExcluir_ApagaPeloServidorDeDados()
        {
            // a line of the signed-in company (2)
            Linha(Base + 8, empresa: 2);

            // Calls the MVC controller in process; Telas.Json reads its action result as JSON.
            Assert.True((bool)Telas.Json(Telas.Controller<Area.EditorLinhas.Controllers.EditorLinhasController>().ExcluirLinha(Base + 8))["Sucesso"]);

            // The screen path ends the same way as the data-server command: the line stays, with
            // Apagado "T".
            Assert.Equal("T", (string)CarregarLinha(Base + 8)["Apagado"]);
        }

        [Fact]
        public void Linhas_ApiSemEmpresa_NaoDaAsLinhasDeOutraEmpresa()
        {
            Linha(Base + 9, empresa: 2);
            Telas.Controller<Area.EditorLinhas.Controllers.EditorLinhasController>();
            // the signed-in user (Telas) with no company set
            var api = ServidorDadosTeste.Container.Value.Resolve<Area.EditorLinhas.Controllers.Api.EditorLinhasConsultaController>();
            // Empresa is cleared on the signed-in Membership user and restored in finally, so
            // later tests keep their company even if the assert fails.
            var usuario = (global::InfraEstrutura.Acesso.UsuarioMembership)System.Web.Security.Membership.GetUser();
            var empresa = usuario.Empresa;
            usuario.Empresa = null;
            // With no company on the user, the API controller's Get gives null rather than the
            // lines of company 2.
            try { Assert.Null(api.Get()); }
            finally { usuario.Empresa = empresa; }
        }

        [Fact]
        public void Linhas_TelaGet_RespondeAsLinhasDaEmpresaEmJson()
        {
            SiteTeste.Sql("update or insert into linhas (codigo, codigoempresa, descricao, identificador, apagado, ativo, data_ultima_alteracao) values (700001, 2, 'Linha 700001', 'L700001', 'F', 'T', current_timestamp) matching (codigo)");

            var texto = SiteTeste.Get("EditorLinhas/EditorLinhas/Get").Texto();

            // The site answers with the raw serialized text, so the checks look for a JSON array
            // and the exact property text.
            Assert.StartsWith("[", texto);
            Assert.Contains("\"Identificador\":\"L700001\"", texto);
        }

        [Fact]
        public void Linhas_Atualizar_EntidadeMandadaComOutroGrupo_PassaAoNovoGrupo()
        {
            Linha(Base + 11, empresa: Base + 11);
            // The entity Base + 11 starts in group Base + 11.
            Dados.Linha("LINHAS_ENTIDADES", "CODIGO", Base + 11, "CODIGOLINHA", Base + 11, "CODIGOGRUPOENTIDADE", Base + 11, "APAGADO", "F", "TIPO", 1, "POSSUI_PONTO_CONTROLE", "F");

            // The update sends the same entity code with group Base + 12.
            var resposta = Atualizar(Base + 11, "F", new[] { new { Codigo = Base + 11, CodigoGrupoEntidade = Base + 12, Apagado = "F", Tipo = 1, PossuiPontoControle = "F", PossuiRegraSentido = "F" } }, null);

            Assert.Equal(JTokenType.Object, resposta.Type);
            // The entity row keeps its code but now holds the new group.
            Assert.Equal(Base + 12, SiteTeste.Sql("select CODIGOGRUPOENTIDADE from LINHAS_ENTIDADES where CODIGO = @p0", Base + 11));
        }

        [Fact]
        public void Linhas_AtualizarAtiva_EnlaceNovo_Grava()
        {
            Linha(Base + 12, "T", empresa: Base + 12);
            // Any links of the line are removed first, so the select below reads only the link
            // this update adds.
            Apagar("LINHAS_ENLACES", "CODIGOLINHA", Base + 12);

            // The only link has code 0 and EnlaceAlterado true, and joins groups Base + 11 and
            // Base + 12.
            var resposta = Atualizar(Base + 12, "T", new object[0],
                new[] { new { Codigo = 0, EnlaceAlterado = true, CodigoGrupoEntidadeIni = Base + 11, CodigoGrupoEntidadeFim = Base + 12, DistanciaTotal = 0 } });

            Assert.Equal(JTokenType.Object, resposta.Type);
            // The new link of an active line is stored with ATIVO "T".
            Assert.Equal("T", SiteTeste.Sql("select ATIVO from LINHAS_ENLACES where CODIGOLINHA = @p0", Base + 12));
        }
    }
}
