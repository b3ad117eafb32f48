/*
 * Drives the shapes module through the data server's CadastroFormas command and query endpoints.
 * Shapes are seeded or cleared with the Dados helpers, changed by a command and read back with an
 * OData filter on ConsultarFormas. Import tests write a temporary CSV and send its path. Going by
 * the test names, StatusForma 1 marks a shape in edit and 0 an active one.
 */
using System;
using System.IO;
using System.Linq;
using Enterprise.Tests.Site;
using Newtonsoft.Json.Linq;
using Xunit;
using static Enterprise.Tests.Jobs.Dados;

namespace Enterprise.Tests.Jobs
{
    /// <summary>CadastroFormas: the shapes grid, creating, deleting and activating a shape.</summary>
    public class CadastroFormasTests
    {
        /// <summary>
        /// Seeds a shape of company Base + 1 with the given status and APAGADO F, whose identifier
        /// is H8- followed by its code.
        /// </summary>
        private static void Forma(int codigo, int status) =>
            Linha("FORMAS", "CODIGO", codigo, "TIPO", 4, "APAGADO", "F", "CODIGOEMPRESA", Base + 1, "DESCRICAO", "FORMA H8 " + codigo,
                "IDENTIFICADOR", "H8-" + codigo, "STATUS_FORMA", status);

        /// <summary>
        /// Single makes the test fail when the filter finds no shape or more than one.
        /// </summary>
        private static JToken CarregarForma(int codigo) =>
            ServidorDadosApi.Get("CadastroFormas/Consulta/ConsultarFormas?$filter=Codigo eq " + codigo).Json().Single();

        /// <summary>Imports a shapes file for the company and entity type tipo, whose entity table has the fields given.</summary>
        private static JToken Importar(int tipo, string csv, params string[] campos)
        {
            // Field i gets code tipo + i under table code tipo, so one type's fields are numbered
            // tipo, tipo + 1 and so on. The same number tipo is also sent below as the company and
            // the entity type.
            for (var i = 0; i < campos.Length; i++)
                Linha("TAB_VERT_CAMPOS", "CODIGO", tipo + i, "CODIGO_TABELA", tipo, "APAGADO", "F", "DESCRICAO", campos[i]);
            // A GUID in the file name keeps runs apart. The data server receives only a path in
            // the local temp folder, so it must read this machine's disk, and the finally deletes
            // the file even when the post throws.
            var arquivo = Path.Combine(Path.GetTempPath(), "h8-formas-" + Guid.NewGuid() + ".csv");
            File.WriteAllText(arquivo, csv);
            try { return ServidorDadosApi.Post("CadastroFormas/Comando/ImportarForma", new { NomeArquivo = arquivo, CodigoEmpresa = tipo, CodigoTipoEntidade = tipo }).Json(); }
            finally { File.Delete(arquivo); }
        }

        [Fact]
        public void Formas_Criar_FicaEmEdicaoNaEmpresa()
        {
            Apagar("FORMAS", "CODIGOEMPRESA", Base + 2);

            var resposta = ServidorDadosApi.Post("CadastroFormas/Comando/CriarForma", new
            {
                CodigoEmpresa = Base + 2, IdentificadorEntidade = "H8-NOVA", DescricaoEntidade = "FORMA NOVA H8", CodigoGrupoEntidade = Base + 1
            }).Json();

            Assert.True((bool)resposta["Sucesso"]);
            var forma = Assert.Single(ServidorDadosApi.Get("CadastroFormas/Consulta/ConsultarFormas?$filter=CodigoEmpresa eq " + (Base + 2)).Json());
            Assert.Equal("FORMA NOVA H8", (string)forma["Descricao"]);
            // A newly created shape starts with StatusForma 1.
            Assert.Equal(1, (int)forma["StatusForma"]);
        }

        [Fact]
        public void Formas_Excluir_ApagaAFormaEmEdicao()
        {
            Forma(Base + 11, 1);

            Assert.True((bool)ServidorDadosApi.Post("CadastroFormas/Comando/ExcluirForma", new { CodigoForma = Base + 11 }).Json()["Sucesso"]);

            Assert.Equal("T", (string)CarregarForma(Base + 11)["Apagado"]);
        }

        [Fact]
        public void Formas_ExcluirFormaAtiva_RecusaENaoApaga()
        {
            // This shape is seeded with status 0.
            Forma(Base + 12, 0);

            Assert.False((bool)ServidorDadosApi.Post("CadastroFormas/Comando/ExcluirForma", new { CodigoForma = Base + 12 }).Json()["Sucesso"]);

            // After the refusal, APAGADO is still F.
            Assert.Equal("F", (string)CarregarForma(Base + 12)["Apagado"]);
        }

        [Fact]
        public void Formas_Ativar_PoeAFormaEmEdicaoAtiva()
        {
            Forma(Base + 13, 1);

            Assert.True((bool)ServidorDadosApi.Post("CadastroFormas/Comando/AtivarForma",
                new { CodigoForma = Base + 13, CodigoGrupoEntidade = Base + 13 }).Json()["Sucesso"]);

            // Activation moves StatusForma from 1 to 0.
            Assert.Equal(0, (int)CarregarForma(Base + 13)["StatusForma"]);
        }

        [Fact]
        public void Formas_Importar_LinhaComUmaSoColuna_RespondeFalha()
        {
            // The data row H8-UMA has one column while the type has two fields.
            var resposta = Importar(Base + 3, "CODIGO\nH8-UMA\n", "CODIGO", "DESCRICAO");

            // The failure must come back as a JSON object carrying Sucesso, not as another token
            // type.
            Assert.Equal(JTokenType.Object, resposta.Type);
            Assert.False((bool)resposta["Sucesso"]);
        }

        [Fact]
        public void Formas_Importar_TipoSemCampoDeCodigo_RecusaSemGravarAForma()
        {
            Apagar("FORMAS", "CODIGOEMPRESA", Base + 5);

            // The type's only field is DESCRICAO, so the file's CODIGO column has no code field to
            // land in.
            var resposta = Importar(Base + 5, "CODIGO,DESCRICAO\nH8-SEM,FORMA H8 SEM CODIGO\n", "DESCRICAO");

            Assert.False((bool)resposta["Sucesso"]);
            // The count is taken straight from the database through SiteTeste.Sql, which shows
            // that no shape row was written for the company.
            Assert.Equal(0, Convert.ToInt32(SiteTeste.Sql("select count(*) from FORMAS where CODIGOEMPRESA = @p0", Base + 5)));
        }
    }
}
