using System.Net;
using Enterprise.Tests.Site;
using Xunit;

namespace Enterprise.Tests.Telas20
{
    /// <summary>
    /// One screen of each controller of the Setores, SetoresShape, Veiculos, VeiculosGenerico, EditorRD,
    /// Autenticador and AssistenteDeOperacao parts, rendered through its action with what the action hands over.
    /// </summary>
    public class TelasTests
    {
        [Theory]
        [InlineData("Setores/Contestacao/Detalhes?codigoSetor=400031&dt=2026-12-13", "(400031)</p>")]
        [InlineData("Setores/Error/Index?message=Erro%20400031", "<h2>Erro 400031</h2>")]
        [InlineData("Setores/Setores/Detalhes?codigoSetor=400031&dt=2026-12-13", "<h1>Setor - ")]
        [InlineData("Setores/SetoresSource/Index", "/Setores/SetoresSource/MontarIconeMarkerAzul")]
        [InlineData("SetoresShape/SetoresShapeDetalhes/Detalhes?codigoVeiculo=400031", "Veículo: 400031")]
        [InlineData("Veiculos/Veiculos/Index?Visao=Veiculos&Acao=Detalhes&Data=400031", "Perspectiva: SinoticoVeiculosDetalhesPerspectiva")]
        [InlineData("Veiculos/VeiculoDetalhes/DetalheHistoricoVeiculos", "<h1>Histórico de veículos</h1>")]
        [InlineData("VeiculosGenerico/VeiculoGenericoDetalhes/Index?Data=400031", "Dados: 400031")]
        [InlineData("VeiculosGenerico/VeiculosGenerico/Index?Visao=Veiculos&Acao=Detalhes&Data=400031", "Data: 400031")]
        [InlineData("EditorRD/VisualizarRD?codigo=400031&origem=2", "RD: 400031")]
        [InlineData("Autenticador/DadosLogin/Index", "<h1>Dados de login</h1>")]
        [InlineData("Alertas/Index", "/Alertas/CarregarAlertas?")]
        [InlineData("Configuracoes/Index", "/Configuracoes/ConsultaVersao")]
        [InlineData("Mensagens/Index", "/Mensagens/CarregarMensagensRapidas?")]
        public void Tela_MostraOQueAActionEntrega(string caminho, string esperado)
        {
            var resposta = SiteTeste.Get(caminho);
            Assert.Equal(HttpStatusCode.OK, resposta.StatusCode);
            Assert.Contains(esperado, resposta.Texto());
        }
    }
}
