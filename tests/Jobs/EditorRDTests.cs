using System;
using Enterprise.Tests.Site;
using Xunit;

namespace Enterprise.Tests.Jobs
{
    /// <summary>EditorRD: the RD models (save, its name rule, remove).</summary>
    public class EditorRDTests
    {
        private const int Macro = Dados.Base + 41;

        private static int ModelosDaMacro() =>
            Convert.ToInt32(SiteTeste.Sql("select count(*) from \"MODELOS_RD\" where \"CODIGO_MACRO\" = @p0", Macro));

        [Fact]
        public void ModelosRD_Salvar_GravaERecusaOMesmoNomeNaMacro()
        {
            SiteTeste.Sql("delete from \"MODELOS_RD\" where \"CODIGO_MACRO\" = @p0", Macro);
            var modelo = new { ModeloRDEdicao = new { Descricao = "MODELO H8", CodigoOperacao = Macro, CodigoMacro = Macro, Funcoes = new object[0] } };

            Assert.True((bool)ServidorDadosApi.Post("EditorRD/Comando/SalvarModeloRD", modelo).Json()["IsSucesso"]);
            Assert.Equal(1, ModelosDaMacro());

            var repetido = ServidorDadosApi.Post("EditorRD/Comando/SalvarModeloRD", modelo).Json();
            Assert.False((bool)repetido["IsSucesso"]);
            Assert.Equal(1, ModelosDaMacro());
        }

        [Fact]
        public void ModelosRD_Remover_ApagaOModelo()
        {
            SiteTeste.Sql("delete from \"MODELOS_RD\" where \"CODIGO_MACRO\" = @p0", Macro);
            Dados.Linha("MODELOS_RD", "CODIGO", Macro, "DESCRICAO", "MODELO H8 REMOVER", "CODIGO_OPERACAO", Macro, "CODIGO_MACRO", Macro, "DATAHORA", DateTime.Today);

            Assert.True((bool)ServidorDadosApi.Post("EditorRD/Comando/RemoverModeloRD", new { CodigoModelo = Macro }).Json()["IsSucesso"]);

            Assert.Equal(0, ModelosDaMacro());
        }

        [Fact]
        public void ModelosRD_TelaExcluir_RemovePeloServidorDeDados()
        {
            SiteTeste.Sql("delete from \"MODELOS_RD\" where \"CODIGO_MACRO\" = @p0", Macro);
            Dados.Linha("MODELOS_RD", "CODIGO", Macro, "DESCRICAO", "MODELO H8 TELA", "CODIGO_OPERACAO", Macro, "CODIGO_MACRO", Macro, "DATAHORA", DateTime.Today);

            Assert.True((bool)Telas.Json(Telas.Controller<Area.EditorRD.Controllers.EditorRDController>().ExcluirModelo(Macro))["IsSucesso"]);

            Assert.Equal(0, ModelosDaMacro());
        }
    }
}
