using System;
using Xunit;
using static Enterprise.Tests.Jobs.Dados;

namespace Enterprise.Tests.Jobs
{
    /// <summary>Terminais: a panel's activation through its device, and a device's edition.</summary>
    public class TerminaisTests
    {
        private const int Painel = Base + 61;

        private static void PainelComDispositivo(int ativo)
        {
            Linha("DISPOSITIVOS_TERMINAL", "CODIGO", Painel, "CODIGO_EMPRESA", Base + 1, "DESCRICAO", "DISPOSITIVO H8", "IDENTIFICADOR", "H8-D", "ATIVO", ativo,
                "APAGADO", 0, "DATA_ATUALIZACAO_STATUS", DateTime.Today);
            Linha("PAINEL_DISPOSITIVOS", "CODIGO", Painel, "CODIGO_PAINEL", Painel, "CODIGO_DISPOSITIVO", Painel);
        }

        private static Newtonsoft.Json.Linq.JToken Dispositivo() =>
            ServidorDadosApi.Get("Terminais/Consulta/CarregarDispositivoPorCodigo?codigoDispositivo=" + Painel).Json();

        private static int AtivoDoDispositivo() =>
            Convert.ToInt32(Enterprise.Tests.Site.SiteTeste.Sql("select \"ATIVO\" from \"DISPOSITIVOS_TERMINAL\" where \"CODIGO\" = @p0", Painel));

        [Fact]
        public void Paineis_AtivarEDesativar_MudamODispositivo()
        {
            PainelComDispositivo(2);

            Assert.True((bool)ServidorDadosApi.Post("Terminais/Comando/AtivarPainel", new { CodigoPainel = Painel }).Json()["Sucesso"]);
            Assert.Equal(1, AtivoDoDispositivo());

            var denovo = ServidorDadosApi.Post("Terminais/Comando/AtivarPainel", new { CodigoPainel = Painel }).Json();
            Assert.False((bool)denovo["Sucesso"]);
            Assert.Equal("Redirecionar", (string)denovo["MensagemErro"]);

            Assert.True((bool)ServidorDadosApi.Post("Terminais/Comando/DesativarPainel", new { CodigoPainel = Painel }).Json()["Sucesso"]);
            Assert.Equal(2, AtivoDoDispositivo());
        }

        [Fact]
        public void Dispositivos_Editar_GravaADescricao()
        {
            PainelComDispositivo(1);
            var dispositivo = (Newtonsoft.Json.Linq.JObject)Dispositivo();
            dispositivo["Descricao"] = "DISPOSITIVO H8 EDITADO";

            Assert.True((bool)ServidorDadosApi.Post("Terminais/Comando/SalvarDispositivo", new { Dispositivo = dispositivo }).Json()["Sucesso"]);

            Assert.Equal("DISPOSITIVO H8 EDITADO", (string)Dispositivo()["Descricao"]);
        }

        [Fact]
        public void Dispositivos_TelaExcluirSemPainel_ApagaEInativa()
        {
            PainelComDispositivo(1);
            Apagar("PAINEL_DISPOSITIVOS", "CODIGO", Painel);

            var resposta = Telas.Json(Telas.Controller<Area.Terminais.Controllers.DispositivosController>().ExcluirDispositivo(Painel));

            Assert.True((bool)resposta["Sucesso"]);
            Assert.Equal(0, AtivoDoDispositivo());
            Assert.Equal(1, Convert.ToInt32(Enterprise.Tests.Site.SiteTeste.Sql("select \"APAGADO\" from \"DISPOSITIVOS_TERMINAL\" where \"CODIGO\" = @p0", Painel)));
        }
    }
}
