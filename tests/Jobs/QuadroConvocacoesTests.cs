using Enterprise.Tests.Site;
using Xunit;

namespace Enterprise.Tests.Jobs
{
    /// <summary>QuadroConvocacoes: the summons settings of a company (created, then edited).</summary>
    public class QuadroConvocacoesTests
    {
        private const int Empresa = Dados.Base + 51;

        private static bool Editar(int prazo, string termo) =>
            (bool)ServidorDadosApi.Post("QuadroConvocacoes/Comando/EditarConfiguracaoConvocacao", new
            {
                CodigoEmpresa = Empresa, PeriodoReincidencia = 30, PrazoVencimentoConvocacao = prazo, TermoRelatorio = "RELATORIO H8", TermoConvocacao = termo
            }).Json()["Sucesso"];

        [Fact]
        public void ConfiguracaoConvocacoes_CriaEDepoisEditaADaEmpresa()
        {
            SiteTeste.Sql("delete from \"CONFIGURACOES_CONVOCACAO\" where \"CODIGO_EMPRESA\" = @p0", Empresa);

            Assert.True(Editar(5, "TERMO H8"));
            Assert.True(Editar(9, "TERMO H8 EDITADO"));

            var configuracao = ServidorDadosApi.Get("QuadroConvocacoes/Consulta/CarregarConfiguracaoConvocacao?codigoEmpresa=" + Empresa).Json();
            Assert.Equal(9, (int)configuracao["PrazoVencimentoConvocacao"]);
            Assert.Equal("TERMO H8 EDITADO", (string)configuracao["TermoConvocacao"]);
        }
    }
}
