/*
 * Tests for the RD editor. They seed MODELOS_RD, OPERACOES, SETORES_MANUAIS and SETORES_REALIZADOS
 * rows keyed on Macro and small offsets from it. They then call EditorRD endpoints on the data
 * server or on the site, or call the EditorRDController directly. ModelosDaMacro counts the models
 * of Macro after each step. Most tests delete the rows they are about to seed, so a rerun starts
 * from the same state.
 */
using System;
using Enterprise.Tests.Site;
using Xunit;

namespace Enterprise.Tests.Jobs
{
    /// <summary>EditorRD: the RD models (save, its name rule, remove), the daily-report grid and the RD validation.</summary>
    public class EditorRDTests
    {
        /// <summary>
        /// Macro serves as several codes at once: model code, operation code and macro code for the
        /// models, and company and macro for the daily reports that RD writes.
        /// </summary>
        private const int Macro = Dados.Base + 41;

        /// <summary>
        /// Convert.ToInt32 turns the scalar that Sql returns, whatever its numeric type, into an
        /// int for the count assertions.
        /// </summary>
        private static int ModelosDaMacro() =>
            Convert.ToInt32(SiteTeste.Sql("select count(*) from \"MODELOS_RD\" where \"CODIGO_MACRO\" = @p0", Macro));

        [Fact]
        public void ModelosRD_Salvar_GravaERecusaOMesmoNomeNaMacro()
        {
            // Starting from zero models makes the count of exactly 1 after the first save
            // meaningful.
            SiteTeste.Sql("delete from \"MODELOS_RD\" where \"CODIGO_MACRO\" = @p0", Macro);
            // The same object is posted twice, so the second save repeats the description within
            // the same macro.
            var modelo = new { ModeloRDEdicao = new { Descricao = "MODELO H8", CodigoOperacao = Macro, CodigoMacro = Macro, Funcoes = new object[0] } };

            Assert.True((bool)ServidorDadosApi.Post("EditorRD/Comando/SalvarModeloRD", modelo).Json()["IsSucesso"]);
            Assert.Equal(1, ModelosDaMacro());

            // The repeated name is refused, and the count stays at 1, so no second row was
            // written.
            var repetido = ServidorDadosApi.Post("EditorRD/Comando/SalvarModeloRD", modelo).Json();
            Assert.False((bool)repetido["IsSucesso"]);
            Assert.Equal(1, ModelosDaMacro());
        }

        [Fact]
        public void ModelosRD_Remover_ApagaOModelo()
        {
            SiteTeste.Sql("delete from \"MODELOS_RD\" where \"CODIGO_MACRO\" = @p0", Macro);
            // The model gets code Macro, which is the code that RemoverModeloRD receives below.
            Dados.Linha("MODELOS_RD", "CODIGO", Macro, "DESCRICAO", "MODELO H8 REMOVER", "CODIGO_OPERACAO", Macro, "CODIGO_MACRO", Macro, "DATAHORA", DateTime.Today);

            Assert.True((bool)ServidorDadosApi.Post("EditorRD/Comando/RemoverModeloRD", new { CodigoModelo = Macro }).Json()["IsSucesso"]);

            // After removal no model of Macro is left.
            Assert.Equal(0, ModelosDaMacro());
        }

        /// <summary>A model of the operation Macro, whose company is the one given.</summary>
        private static void ModeloDaEmpresa(int empresa)
        {
            SiteTeste.Sql("delete from \"MODELOS_RD\" where \"CODIGO_MACRO\" = @p0", Macro);
            // The operation row carries the company that owns the model, so the empresa argument
            // decides whether the signed-in company (2) owns it.
            Dados.Linha("OPERACOES", "CODIGO", Macro, "DESCRICAO", "OPERACAO H8", "CODIGOEMPRESA", empresa, "APAGADO", "F",
                "HORARIOVERAO_SERVIDOR_INICIO", DateTime.Today, "HORARIOVERAO_SERVIDOR_FIM", DateTime.Today);
            // The model is tied to operation Macro through CODIGO_OPERACAO.
            Dados.Linha("MODELOS_RD", "CODIGO", Macro, "DESCRICAO", "MODELO H8 TELA", "CODIGO_OPERACAO", Macro, "CODIGO_MACRO", Macro, "DATAHORA", DateTime.Today);
        }

        [Fact]
        public void ModelosRD_TelaExcluir_RemovePeloServidorDeDados()
        {
            // a model of the signed-in company (2)
            ModeloDaEmpresa(2);

            // The controller's result is read as JSON through Telas.Json, and IsSucesso must be
            // true.
            Assert.True((bool)Telas.Json(Telas.Controller<Area.EditorRD.Controllers.EditorRDController>().ExcluirModelo(Macro))["IsSucesso"]);

            Assert.Equal(0, ModelosDaMacro());
        }

        [Fact]
        public void ModelosRD_TelaExcluir_NaoRemoveOModeloDeOutraEmpresa()
        {
            // Here the operation belongs to company Macro, not to the signed-in company 2.
            ModeloDaEmpresa(Macro);

            // For a model of another company the controller returns an empty string instead of a
            // JSON result, and the model stays (count 1).
            Assert.Equal(string.Empty, Telas.Controller<Area.EditorRD.Controllers.EditorRDController>().ExcluirModelo(Macro));

            Assert.Equal(1, ModelosDaMacro());
        }

        /// <summary>A daily report (manual sector) of the company Macro, executed today.</summary>
        private static void RD(int codigo, int homologado, int? setorRealizado = null)
        {
            // The row is deleted before the insert, so a rerun can insert the same code again.
            Dados.Apagar("SETORES_MANUAIS", "CODIGO", codigo);
            // @p0 fills code, sector and vehicle, and @p1 fills company and macro. So RD(Macro +
            // 4, 0) has vehicle Macro + 4 in company Macro. @p3 may be null when there is no
            // realized sector.
            SiteTeste.Sql("insert into SETORES_MANUAIS (CODIGO, CODIGO_SETOR, CODIGO_VEICULO, CODIGO_EMPRESA, CODIGO_MACRO, DATA_EXECUCAO, DATAHORA_INSERCAO, DATAHORA_FIM, APAGADO, "
                + "HOMOLOGADO, REPROVADO, VERSAO_RECUPERACAO, RECUPERAR_RD_ORIGINAL, CODIGO_OPERACAO, CODIGO_SETOR_REALIZADO) "
                + "values (@p0, @p0, @p0, @p1, @p1, current_timestamp, current_timestamp, current_timestamp, 0, @p2, 'F', 0, 0, 0, @p3)", codigo, Macro, homologado, setorRealizado);
        }

        [Fact]
        public void RelatoriosDiarios_Grid_FiltraAsHomologadasDoDia()
        {
            // One report is homologated (1) and one is not (0); both are today's and both belong
            // to company Macro.
            RD(Macro + 1, 1);
            RD(Macro + 2, 0);
            var filtro = new { DataExecucao = DateTime.Today, Homologada = true, NaoHomologada = false };

            // The reply is a JSON string that holds another JSON document, so it is parsed a
            // second time.
            var pagina = Newtonsoft.Json.Linq.JObject.Parse((string)ServidorDadosApi.Post("EditorRD/Consulta/CarregarRelatoriosDiarios?codigoEmpresa=" + Macro + "&take=10&skip=0&codigoUsuario=1", filtro).Json());

            // Only the homologated report passes the filter, so the total is 1 and the grid holds
            // code Macro + 1.
            Assert.Equal(1, (int)pagina["Quantidade"]);
            Assert.Equal(Macro + 1, (int)Assert.Single(pagina["Grid"])["Codigo"]);
        }

        [Fact]
        public void RelatoriosDiarios_Grid_FiltraPeloVeiculoEscolhido()
        {
            RD(Macro + 4, 0);
            RD(Macro + 5, 0);
            // Placa carries vehicle codes. Because RD writes the code as the vehicle, Macro + 4
            // selects only that report.
            var filtro = new { DataExecucao = DateTime.Today, Placa = new[] { Macro + 4 } };

            var pagina = Newtonsoft.Json.Linq.JObject.Parse((string)ServidorDadosApi.Post("EditorRD/Consulta/CarregarRelatoriosDiarios?codigoEmpresa=" + Macro + "&take=10&skip=0&codigoUsuario=1", filtro).Json());

            Assert.Equal(Macro + 4, (int)Assert.Single(pagina["Grid"])["Codigo"]);
        }

        [Fact]
        public void RD_TelaValidar_ComparaAOrigemDoSetorRealizado()
        {
            // The realized sector has code and vehicle Macro + 3.
            Dados.Linha("SETORES_REALIZADOS", "CODIGO", Macro + 3, "CODIGOVEICULO", Macro + 3, "DATA_EXECUCAO", DateTime.Today, "DATAHORA_INSERCAO", DateTime.Today, "STATUS", "F");
            // The report links to that realized sector through CODIGO_SETOR_REALIZADO.
            RD(Macro + 3, 0, Macro + 3);

            // The same report is validated with origem 3 and not validated with origem 1.
            Assert.Contains("\"Validado\":true", SiteTeste.Get("EditorRD/ValidarRD?codigo=" + (Macro + 3) + "&origem=3").Texto());
            Assert.Contains("\"Validado\":false", SiteTeste.Get("EditorRD/ValidarRD?codigo=" + (Macro + 3) + "&origem=1").Texto());
        }

        [Fact]
        public void RD_SalvarNovaSemControleNemData_GravaComOControleDeHoje()
        {
            // Both tables are cleared for vehicle Macro + 6, so the select below sees only the row
            // this save creates.
            SiteTeste.Sql("delete from \"SETORES_MANUAIS\" where \"CODIGO_VEICULO\" = @p0", Macro + 6);
            SiteTeste.Sql("delete from \"SETORES_REALIZADOS\" where \"CODIGOVEICULO\" = @p0", Macro + 6);
            var apontamento = new { DataHoraApontamento = DateTime.Today.AddHours(8), CodigoMacroArvore = 0, MacroStatusCampo = 1, Valor = "H8", Agrupamento = 0 };

            // No control number or date is sent; the test expects the server to fill the control
            // from today's date.
            var comando = new { CodigoEmpresa = Macro + 6, CodigoUsuario = Macro, NomeUsuario = "H8", Apontamento = new { CodigoVeiculo = Macro + 6, ListaApontamentos = new[] { apontamento } } };

            // The command is posted to the site's API as a JSON body serialized with Json.NET.
            var resposta = Newtonsoft.Json.Linq.JToken.Parse(SiteTeste.Post("api/EditorRD/Comando/SalvarApontamento",
                new System.Net.Http.StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(comando), System.Text.Encoding.UTF8, "application/json")).Texto());

            // On failure, Resposta is shown as the assertion message.
            Assert.True((bool)resposta["IsSucesso"], (string)resposta["Resposta"]);
            // The expected control is today formatted as yyMMdd, six digits, followed by "M01".
            Assert.Equal(DateTime.Today.ToString("yyMMdd") + "M01",
                SiteTeste.Sql("select \"CONTROLE\" from \"SETORES_MANUAIS\" where \"CODIGO_VEICULO\" = @p0", Macro + 6));
        }
    }
}
