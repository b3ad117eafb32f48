using System;
using System.Linq;
using Enterprise.Tests.Site;
using Xunit;
using static Enterprise.Tests.Jobs.Dados;

namespace Enterprise.Tests.Jobs
{
    /// <summary>VeiculosGenerico: the vehicles panel's user filters and a vehicle's latest positions.</summary>
    public class VeiculosGenericoTests
    {
        [Fact]
        public void PainelVeiculos_ManterFiltroUsuario_GuardaOFiltro()
        {
            SiteTeste.Sql("delete from \"FILTROS_USUARIOS_VEICULOS\" where \"CODIGO_USUARIO\" = @p0", Base + 1);

            Assert.True((bool)ServidorDadosApi.Post("VeiculosGenerico/Comando/ManterFiltroUsuarioVeiculo", new
            {
                CodigoUsuario = Base + 1, Veiculos = "801,802", Operacoes = "9", DataHora = DateTime.Today, StatusAlarme = "P"
            }).Json());

            var filtro = ServidorDadosApi.Get("VeiculosGenerico/Consulta/CarregarFiltrosUsuariosVeiculos?$filter=CodigoUsuario eq " + (Base + 1)).Json();
            Assert.Equal("801,802", (string)Assert.Single(filtro)["Veiculos"]);
        }

        [Fact]
        public void DetalhesVeiculo_UltimasPosicoes_AsMaisNovasEmOrdem()
        {
            Linha("VEICULOS", "CODIGO", Base + 11, "IDENTIFICADOR", "H8V" + (Base + 11), "CODIGOEMPRESA", Base + 1, "APAGADO", "F");
            for (var i = 0; i < 3; i++)
                Linha("RASTREAMENTO_HISTORICO", "CODIGO", Base + 11 + i, "CODIGOVEICULO", Base + 11, "DATAHORA", new DateTime(2026, 1, 1, 10 + i, 0, 0),
                    "DATAHORA_GMT", new DateTime(2026, 1, 1, 13 + i, 0, 0), "VELOCIDADE", 10 * i, "LATITUDE", 0, "LONGITUDE", 0, "SINALCELULAR", 0, "SINALGPS", 0,
                    "CODIGO_PENDENCIA", 0, "PARADO", "F", "CODIGODISPOSITIVO", 0, "FRENAGEM", 0, "GIROMOTOR", 0);

            var posicoes = ServidorDadosApi.Get("VeiculosGenerico/Consulta/CarregarUltimosHistoricosPorQuantidade?codigoVeiculo=" + (Base + 11) + "&quantidade=2").Json();

            Assert.Equal(new[] { 10, 20 }, posicoes.Select(p => (int)p["Velocidade"]));
        }
    }
}
