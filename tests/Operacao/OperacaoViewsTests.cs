using System.Net;
using Enterprise.Tests.Site;
using Xunit;

namespace Enterprise.Tests.Operacao
{
    /// <summary>
    /// One view of each Operacao controller, rendered through its action on the running data server
    /// (ListaExclusao and Detalhes: OperacaoTests).
    /// </summary>
    public class OperacaoViewsTests
    {
        /// <summary>
        /// SourceDTOP and DetalhesEnlaces are checked by an action URL inside the page rather than
        /// by a heading.
        /// </summary>
        [Theory]
        [InlineData("Operacao/TempoReal/Index", "<h1>Tempo real</h1>")]
        [InlineData("Operacao/TrocarVeiculo/Index", "<h1>Trocar veículo</h1>")]
        [InlineData("Operacao/SourceDTOP/Index", "/Operacao/SourceDTOP/BusStopOk")]
        [InlineData("Operacao/DetalhesEnlaces/Index", "/Operacao/DetalhesEnlaces/EnlacesTerminaisList")]
        public void Index_MostraATela(string caminho, string esperado)
        {
            var resposta = SiteTeste.Get(caminho);

            Assert.Equal(HttpStatusCode.OK, resposta.StatusCode);
            Assert.Contains(esperado, resposta.Texto());
        }

        [Fact]
        public void AvaliarTrocaVeiculo_Index_MostraALinhaDaFcv()
        {
            // Both rows are deleted and inserted again with fixed codes so the test can rerun. The
            // vehicle link points at line row 200101 and vehicle 200101.
            SiteTeste.Sql("delete from LINHAS_TABELAS where CODIGO = 200101");
            SiteTeste.Sql("insert into LINHAS_TABELAS (CODIGO, IDENTIFICADOR_LINHA, IDENTIFICADOR_TABELA, IDENTIFICADOR_JORNADA, DESCRICAO_LINHA, DATA_HORA_INSERCAO) values (200101, 'L201', 'T1', 'J1', 'LINHA TESTE', current_timestamp)");
            SiteTeste.Sql("delete from LINHAS_TABELAS_VEICULOS where CODIGO = 200101");
            SiteTeste.Sql("insert into LINHAS_TABELAS_VEICULOS (CODIGO, CODIGO_LINHA_TABELA, CODIGO_VEICULO, IDENTIFICADOR_VEICULO) values (200101, 200101, 200101, 'V201')");

            var texto = SiteTeste.Get("Operacao/AvaliarTrocaVeiculo/Index?fcv=200101").Texto();

            // The label joins the vehicle identifier, line/table/journey identifiers and line
            // description.
            Assert.Contains("V201 - L201/T1/J1 - LINHA TESTE", texto);
        }
    }
}
