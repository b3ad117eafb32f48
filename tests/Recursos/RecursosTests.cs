using Dominio.Veiculos.ObjetoValor;
using Xunit;

namespace Enterprise.Tests.Recursos
{
    /// <summary>
    /// The texts of a strongly typed resource class come from the .resx embedded under its manifest name.
    /// </summary>
    public class RecursosTests
    {
        [Fact]
        public void DicaDoBotaoFcv_LidaDoRecursoGeral()
        {
            var fcv = new FcvOP { StatusIntegracao = null };

            Assert.Equal("FCV", fcv.HintBotaoFcv);
        }
    }
}
