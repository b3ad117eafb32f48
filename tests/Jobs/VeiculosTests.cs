using System;
using Enterprise.Tests.Site;
using Xunit;
using static Enterprise.Tests.Jobs.Dados;

namespace Enterprise.Tests.Jobs
{
    /// <summary>Veiculos: the vehicles panel's lines and its user filters.</summary>
    public class VeiculosTests
    {
        [Fact]
        public void PainelVeiculos_Linhas_DaEmpresa()
        {
            Linha("LINHAS", "CODIGO", Base + 21, "CODIGOEMPRESA", Base + 21, "DESCRICAO", "LINHA VEICULOS H8", "IDENTIFICADOR", "H8-L21",
                "APAGADO", "F", "ATIVO", "T", "TIPOCOMBOIO", "N", "ATUALIZADO", "F");

            Assert.Contains(ServidorDadosApi.Get("Veiculos/Consulta/CarregarLinhas?codigoEmpresa=" + (Base + 21)).Json(),
                l => (string)l["Descricao"] == "LINHA VEICULOS H8");
        }

        [Fact]
        public void PainelVeiculos_ManterFiltroUsuario_GuardaOFiltro()
        {
            SiteTeste.Sql("delete from \"FILTROS_USUARIOS_VEICULOS\" where \"CODIGO_USUARIO\" = @p0", Base + 2);

            Assert.True((bool)ServidorDadosApi.Post("Veiculos/Comando/ManterFiltroUsuarioVeiculo", new
            {
                CodigoUsuario = Base + 2, Veiculos = "803", Operacoes = "9", DataHora = DateTime.Today, StatusAlarme = "P"
            }).Json());

            var filtro = ServidorDadosApi.Get("Veiculos/Consulta/CarregarFiltrosUsuariosVeiculos?$filter=CodigoUsuario eq " + (Base + 2)).Json();
            Assert.Equal("803", (string)Assert.Single(filtro)["Veiculos"]);
        }
    }
}
