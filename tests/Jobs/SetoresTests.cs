using System;
using System.Linq;
using Enterprise.Tests.Site;
using Xunit;
using static Enterprise.Tests.Jobs.Dados;

namespace Enterprise.Tests.Jobs
{
    /// <summary>Setores: a sector's contestations (save, finish) and its justifications (save, delete).</summary>
    public class SetoresTests
    {
        private static readonly DateTime Coleta = new DateTime(2026, 1, 5);

        private static object Campo(string tabela, string coluna, int codigo) =>
            SiteTeste.Sql("select \"" + coluna + "\" from \"" + tabela + "\" where \"CODIGO\" = @p0", codigo);

        private static void SetorSemContestacoes(int codigoSetor)
        {
            Linha("SETORES", "CODIGO", codigoSetor, "DESCRICAO", "SETOR H8", "APAGADO", "F", "ATIVO", "T", "CODIGOMACROSETOR", 0, "CODIGOTIPO", 0, "COR", 0);
            SiteTeste.Sql("delete from \"CONTESTACAO\" where \"CODIGO_SETOR\" = @p0", codigoSetor);
        }

        [Fact]
        public void Contestacoes_Salvar_FicaNoSetorENaData()
        {
            SetorSemContestacoes(Base + 1);

            var resposta = ServidorDadosApi.Post("Setores/Comando/SalvarContestacao", new
            {
                CodigoSetor = Base + 1, CodigoUsuario = Base + 1, CodigoEmpresa = Base + 1, DataColeta = Coleta, Observacao = "CONTESTACAO H8", Status = 1
            }).Json();

            Assert.True((bool)resposta["Sucesso"], (string)resposta["MensagemErro"]);
            Assert.Equal(1, Convert.ToInt32(SiteTeste.Sql("select count(*) from \"CONTESTACAO\" where \"CODIGO_SETOR\" = @p0 and \"DATA_COLETA\" = @p1", Base + 1, Coleta)));
        }

        [Fact]
        public void Contestacoes_Finalizar_GravaOStatus()
        {
            SetorSemContestacoes(Base + 2);
            Linha("CONTESTACAO", "CODIGO", Base + 2, "CODIGO_SETOR", Base + 2, "STATUS_CONTESTACAO", 1, "DATA_CADASTRO", Coleta, "DATA_COLETA", Coleta,
                "CODIGO_USUARIO", Base + 1, "PACMAN", 0);

            var resposta = ServidorDadosApi.Post("Setores/Comando/FinalizarContestacao", new
            {
                CodigoContestacao = Base + 2, Status = 6, CodigoEmpresa = Base + 1, CodigoUsuario = Base + 1, Observacao = "FIM H8"
            }).Json();

            Assert.True((bool)resposta["Sucesso"], (string)resposta["MensagemErro"]);
            Assert.Equal(6, Convert.ToInt32(Campo("CONTESTACAO", "STATUS_CONTESTACAO", Base + 2)));
        }

        [Fact]
        public void Justificativas_SalvarNova_GravaAObservacao()
        {
            SiteTeste.Sql("delete from \"CONTESTACAO_JUSTIFICATIVA\" where \"CODIGO_SETOR\" = @p0", Base + 3);

            var resposta = ServidorDadosApi.Post("Setores/Comando/SalvarJustificativa", new
            {
                CodigoUsuario = Base + 1,
                Justificativa = new { CodigoSetor = Base + 3, DataColeta = Coleta, CodigoJustificativa = Base + 1, Latitude = 0, Longitude = 0, Observacao = "JUSTIFICATIVA H8" }
            }).Json();

            Assert.True((bool)resposta["Sucesso"], (string)resposta["MensagemErro"]);
            Assert.Equal("JUSTIFICATIVA H8", Campo("CONTESTACAO_JUSTIFICATIVA", "OBSERVACAO", (int)resposta["Objeto"]["Codigo"]));
        }

        [Fact]
        public void Justificativas_Excluir_ApagaAJustificativa()
        {
            Linha("CONTESTACAO_JUSTIFICATIVA", "CODIGO", Base + 4, "CODIGO_SETOR", Base + 3, "DATA_COLETA", Coleta, "CODIGO_JUSTIFICATIVA", Base + 1, "LATITUDE", 0, "LONGITUDE", 0,
                "OBSERVACAO", "JUSTIFICATIVA H8", "APAGADO", 0, "CODIGO_USUARIO", Base + 1, "DATA_HORA", Coleta);

            var resposta = ServidorDadosApi.Post("Setores/Comando/ExcluirJustificativa", new { CodigoJustificativa = Base + 4, CodigoUsuario = Base + 2 }).Json();

            Assert.True((bool)resposta["Sucesso"], (string)resposta["MensagemErro"]);
            Assert.Equal(1, Convert.ToInt32(Campo("CONTESTACAO_JUSTIFICATIVA", "APAGADO", Base + 4)));
        }

        [Fact]
        public void Justificativas_TelaExcluir_ApagaPeloServidorDeDados()
        {
            Linha("CONTESTACAO_JUSTIFICATIVA", "CODIGO", Base + 5, "CODIGO_SETOR", Base + 3, "DATA_COLETA", Coleta, "CODIGO_JUSTIFICATIVA", Base + 1, "LATITUDE", 0, "LONGITUDE", 0,
                "OBSERVACAO", "JUSTIFICATIVA TELA H8", "APAGADO", 0, "CODIGO_USUARIO", Base + 1, "DATA_HORA", Coleta);

            var resposta = Telas.Json(Telas.Controller<Area.Setores.Controllers.SetoresController>().ExcluirJustificativaContestacao(Base + 5));

            Assert.True((bool)resposta["Sucesso"], (string)resposta["MensagemErro"]);
            Assert.Equal(1, Convert.ToInt32(Campo("CONTESTACAO_JUSTIFICATIVA", "APAGADO", Base + 5)));
        }
    }
}
