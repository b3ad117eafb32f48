using System.Net;
using Xunit;

namespace Enterprise.Tests.Site
{
    /// <summary>
    /// Each area's route must find its controller on the data server, for a client signed in by its first request.
    /// </summary>
    public class RotasAreasTests
    {
        [Theory]
        [InlineData("Setores/Setores/CarregarGrid")]
        [InlineData("SetoresShape/SetoresShape/CarregarConfiguracaoUsuario")]
        [InlineData("DemandaTarefa/Demanda/CarregarBairro?codigoSetor=1")]
        [InlineData("QuadroConvocacoes/QuadroConvocacoes/CarregarAnexosConvocacao?codigoConvocacao=1")]
        [InlineData("Autenticador/Autenticador/Index")]
        public void RotaDaArea_ChegaAoController(string caminho)
        {
            var resposta = SiteTeste.Get(caminho);
            Assert.NotEqual(HttpStatusCode.NotFound, resposta.StatusCode);
            Assert.NotEqual(HttpStatusCode.Found, resposta.StatusCode);
        }
    }
}
