using Enterprise.Tests.Site;
using Xunit;

namespace Enterprise.Tests.Comandos24
{
    /// <summary>
    /// The line editor's list answers the company's lines as JSON.
    /// </summary>
    public class EditorLinhasTests
    {
        [Fact]
        public void Get_RespondeAsLinhasDaEmpresaEmJson()
        {
            SiteTeste.Sql("update or insert into linhas (codigo, codigoempresa, descricao, identificador, apagado, ativo, data_ultima_alteracao) values (700001, 2, 'Linha 700001', 'L700001', 'F', 'T', current_timestamp) matching (codigo)");

            var texto = SiteTeste.Get("EditorLinhas/EditorLinhas/Get").Texto();

            Assert.StartsWith("[", texto);
            Assert.Contains("\"Identificador\":\"L700001\"", texto);
        }
    }
}
