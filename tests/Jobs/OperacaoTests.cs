using System;
using Xunit;
using static Enterprise.Tests.Jobs.Dados;

namespace Enterprise.Tests.Jobs
{
    /// <summary>Operacao: the integration API, the panel's filters and the history of positions.</summary>
    public class OperacaoTests
    {
        private static void VeiculoComPosicao(int codigo, DateTime quando)
        {
            Linha("VEICULOS", "CODIGO", codigo, "IDENTIFICADOR", "H8V" + codigo, "CODIGOEMPRESA", Base + 1, "APAGADO", "F", "CODIGOTIPO", Base + 1);
            Linha("RASTREAMENTO_HISTORICO", "CODIGO", codigo, "CODIGOVEICULO", codigo, "DATAHORA", quando, "LATITUDE", -23500000, "LONGITUDE", -46600000, "VELOCIDADE", 42,
                "SINALCELULAR", 0, "SINALGPS", 0, "CODIGO_PENDENCIA", 0, "PARADO", "F", "CODIGODISPOSITIVO", 0, "FRENAGEM", 0, "GIROMOTOR", 0);
        }

        [Fact]
        public void ApiIntegracao_POS_DaAsPosicoesDoVeiculoNoPeriodo()
        {
            var quando = new DateTime(2026, 1, 2, 10, 0, 0);
            VeiculoComPosicao(Base + 1, quando);

            var resposta = ServidorDadosApi.Get("Operacao/Integracao/POS/H8V" + (Base + 1) + "/20260102090000/20260102110000");

            Assert.Contains("\"D20260102100000\":{\"latitude\":\"-23.5\"", (string)resposta.Json());
        }

        [Fact]
        public void Historico_Posicoes_DoVeiculo()
        {
            VeiculoComPosicao(Base + 2, new DateTime(2026, 1, 3, 10, 0, 0));

            var posicoes = ServidorDadosApi.Get("Operacao/Consulta/CarregarRastreamentosHistoricos?$filter=CodigoVeiculo eq " + (Base + 2)).Json();

            Assert.Equal(42, (int)Assert.Single(posicoes)["Velocidade"]);
        }

        [Fact]
        public void PainelTempoReal_FiltroTiposVeiculos_DaEmpresa()
        {
            Linha("TIPOS_VEICULOS", "CODIGO", Base + 1, "CODIGOEMPRESA", Base + 1, "APAGADO", "F", "DESCRICAO", "ONIBUS H8");

            var tipos = ServidorDadosApi.Get("Operacao/Consulta/CarregarTiposVeiculos?$filter=CodigoEmpresa eq " + (Base + 1)).Json();

            Assert.Equal("ONIBUS H8", (string)Assert.Single(tipos)["Descricao"]);
        }
    }
}
