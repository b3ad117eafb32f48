using Enterprise.Tests.Operacao;
using Enterprise.Tests.Site;
using Xunit;

namespace Enterprise.Tests.Veiculos
{
    /// <summary>
    /// The Veiculos and VeiculosGenerico screens on the running data server.
    /// </summary>
    [Collection("DadosOperacao")]
    public class VeiculosTests
    {
        [Theory]
        [InlineData("Veiculos/VeiculoDetalhes")]
        [InlineData("VeiculosGenerico/VeiculoGenericoDetalhes")]
        public void CarregarContextoAlarme_DevolveOAlarmeComOsPontosEmVolta(string controlador)
        {
            // Puts the alarm and its vehicle in place before each controller is asked for them.
            DadosOperacaoTeste.Inserir();

            var texto = SiteTeste.Get(controlador + "/CarregarContextoAlarme?codigoAlarme=" + DadosOperacaoTeste.Alarme).Texto();

            // The codes are matched as unquoted JSON numbers.
            Assert.Contains("\"Codigo\":" + DadosOperacaoTeste.Alarme, texto);
            Assert.Contains("\"CodigoVeiculo\":" + DadosOperacaoTeste.Veiculo, texto);
        }
    }
}
