/*
 * Exercises the Terminais area end to end. Each test lays out rows keyed from Painel with Linha,
 * then calls one of three entry points: the data server API through ServidorDadosApi, the site
 * through SiteTeste, or a screen controller built by Telas. It checks the result in the returned
 * JSON or by reading DISPOSITIVOS_TERMINAL back with SQL. PainelConfigurado calls
 * PainelComDispositivo, so every test that uses it also gets device Painel linked to panel Painel.
 * Dispositivo and AtivoDoDispositivo are the two ways the tests read that device back.
 */
using System;
using Xunit;
using static Enterprise.Tests.Jobs.Dados;

namespace Enterprise.Tests.Jobs
{
    /// <summary>Terminais: panels and their devices, the installer, the final panel's logo and the service API.</summary>
    public class TerminaisTests
    {
        /// <summary>
        /// One code serves as the key of every row the setup writes and as the panel's company
        /// code, so the rows point at each other with no lookups. Tests that need extra rows add 1,
        /// 2, 3, 20 or 21 to it so those rows do not clash with these.
        /// </summary>
        private const int Painel = Base + 61;

        /// <summary>
        /// Lays out device Painel and links it to panel Painel. ativo is the device's starting
        /// ATIVO value; tests pass 1 or 2 so that the commands' change to it can be seen.
        /// </summary>
        private static void PainelComDispositivo(int ativo)
        {
            Linha("DISPOSITIVOS_TERMINAL", "CODIGO", Painel, "CODIGO_EMPRESA", Base + 1, "DESCRICAO", "DISPOSITIVO H8", "IDENTIFICADOR", "H8-D", "ATIVO", ativo,
                "APAGADO", 0, "DATA_ATUALIZACAO_STATUS", DateTime.Today);
            // The link row uses Painel as its own code, its panel and its device; this is the only
            // thing tying device Painel to panel Painel.
            Linha("PAINEL_DISPOSITIVOS", "CODIGO", Painel, "CODIGO_PAINEL", Painel, "CODIGO_DISPOSITIVO", Painel);
        }

        /// <summary>A panel of its own company (Painel), at local "H8", with its template configuration and company row (no logo yet).</summary>
        private static void PainelConfigurado()
        {
            PainelComDispositivo(1);
            // The panel's company code is Painel as well, which is why CarregarPaineis is queried
            // with codigoEmpresa=Painel. Its CODIGO_LOCAL "H8" is the value the service test
            // expects as CodigoTerminal.
            Linha("PAINEIS", "CODIGO", Painel, "CODIGO_EMPRESA", Painel, "CODIGO_LOCAL", "H8", "DESCICAO_LOCAL", "LOCAL H8", "CONFIG_SERIAL", "H8-P", "APAGADO", 0);
            Linha("TEMPLATE_CONFIG", "CODIGO", Painel, "CODIGO_TEMPLATE", 0, "CUSTOMIZADO", 0);
            Linha("PAINEL_TEMPLATE", "CODIGO_PAINEL", Painel, "CODIGO_TEMPLATE_CONFIG", Painel, "CODIGO_TURNO", 0);
            Linha("TEMPLATE_CONFIG_EMPRESA", "CODIGO", Painel, "CODIGO_TEMPLATE_CONFIG", Painel, "NOME_ARQUIVO", "");
        }

        /// <summary>
        /// Reads the device through the data server query, not SQL, so the fields carry their API
        /// names (Descricao) and the object can be posted back as it is.
        /// </summary>
        private static Newtonsoft.Json.Linq.JToken Dispositivo() =>
            ServidorDadosApi.Get("Terminais/Consulta/CarregarDispositivoPorCodigo?codigoDispositivo=" + Painel).Json();

        private static int AtivoDoDispositivo() =>
            Convert.ToInt32(Enterprise.Tests.Site.SiteTeste.Sql("select \"ATIVO\" from \"DISPOSITIVOS_TERMINAL\" where \"CODIGO\" = @p0", Painel));

        [Fact]
        public void Paineis_AtivarEDesativar_MudamODispositivo()
        {
            // The device starts at ATIVO 2 so each step shows: activation makes it 1 and
            // deactivation makes it 2 again.
            PainelComDispositivo(2);

            Assert.True((bool)ServidorDadosApi.Post("Terminais/Comando/AtivarPainel", new { CodigoPainel = Painel }).Json()["Sucesso"]);
            Assert.Equal(1, AtivoDoDispositivo());

            // Activating a panel that is already active answers Sucesso false with MensagemErro
            // "Redirecionar", not a generic failure.
            var denovo = ServidorDadosApi.Post("Terminais/Comando/AtivarPainel", new { CodigoPainel = Painel }).Json();
            Assert.False((bool)denovo["Sucesso"]);
            Assert.Equal("Redirecionar", (string)denovo["MensagemErro"]);

            // Deactivation sets ATIVO to 2, the value the test started from, not to 0.
            Assert.True((bool)ServidorDadosApi.Post("Terminais/Comando/DesativarPainel", new { CodigoPainel = Painel }).Json()["Sucesso"]);
            Assert.Equal(2, AtivoDoDispositivo());
        }

        [Fact]
        public void Dispositivos_Editar_GravaADescricao()
        {
            PainelComDispositivo(1);
            // The JObject from the query is edited in place and posted whole, so every other field
            // keeps the value the query returned.
            var dispositivo = (Newtonsoft.Json.Linq.JObject)Dispositivo();
            dispositivo["Descricao"] = "DISPOSITIVO H8 EDITADO";

            Assert.True((bool)ServidorDadosApi.Post("Terminais/Comando/SalvarDispositivo", new { Dispositivo = dispositivo }).Json()["Sucesso"]);

            Assert.Equal("DISPOSITIVO H8 EDITADO", (string)Dispositivo()["Descricao"]);
        }

        [Fact]
        public void Dispositivos_TelaExcluirSemPainel_ApagaEInativa()
        {
            PainelComDispositivo(1);
            // The device row stays, but its panel link goes; this is the "sem painel" case.
            Apagar("PAINEL_DISPOSITIVOS", "CODIGO", Painel);

            // The action runs on a controller resolved from the container, not over HTTP.
            // Telas.Json turns whichever result type it returns into a JToken.
            var resposta = Telas.Json(Telas.Controller<Area.Terminais.Controllers.DispositivosController>().ExcluirDispositivo(Painel));

            Assert.True((bool)resposta["Sucesso"]);
            // Deleting from the screen keeps the row: ATIVO drops to 0 and APAGADO becomes 1.
            Assert.Equal(0, AtivoDoDispositivo());
            Assert.Equal(1, Convert.ToInt32(Enterprise.Tests.Site.SiteTeste.Sql("select \"APAGADO\" from \"DISPOSITIVOS_TERMINAL\" where \"CODIGO\" = @p0", Painel)));
        }

        [Fact]
        public void Paineis_Carregar_ListaOsDaEmpresaComODispositivo()
        {
            PainelConfigurado();

            // Assert.Single needs exactly one panel for company Painel, so any other panel row
            // with that company code makes this fail.
            var painel = Assert.Single(ServidorDadosApi.Get("Terminais/Consulta/CarregarPaineis?codigoEmpresa=" + Painel).Json());

            Assert.Equal("LOCAL H8", (string)painel["DescricaoLocal"]);
            Assert.Equal("DISPOSITIVO H8", (string)painel["DescricaoDispositivo"]);
        }

        [Fact]
        public void Instalador_AtivarDispositivoPainel_DeixaODispositivoPendente()
        {
            PainelConfigurado();
            // A second device, Painel + 1, inactive (ATIVO 0), in the panel's company; this is the
            // device the installer activates.
            Linha("DISPOSITIVOS_TERMINAL", "CODIGO", Painel + 1, "CODIGO_EMPRESA", Painel, "DESCRICAO", "NOVO H8", "IDENTIFICADOR", "H8-N", "ATIVO", 0, "APAGADO", 0, "DATA_ATUALIZACAO_STATUS", DateTime.Today);

            var resposta = ServidorDadosApi.Post("Terminais/Comando/AtivarDispositivoPainel", new { CodigoDispositivo = Painel + 1, CodigoDispositivoInstalado = 0, CodigoPainel = Painel }).Json();

            // The failure message passed to the assertion is the server's MensagemErro, so a
            // refusal shows its reason.
            Assert.True((bool)resposta["Sucesso"], (string)resposta["MensagemErro"]);
            // The installer leaves ATIVO at 2, not at the 1 that AtivarPainel sets.
            Assert.Equal(2, Convert.ToInt32(Enterprise.Tests.Site.SiteTeste.Sql("select \"ATIVO\" from \"DISPOSITIVOS_TERMINAL\" where \"CODIGO\" = @p0", Painel + 1)));
        }

        /// <summary>Activating a device that is still active is refused, and once it is off it can be activated again.</summary>
        [Fact]
        public void Instalador_AtivarDispositivoAindaAtivo_RecusaEDepoisAtiva()
        {
            PainelConfigurado();
            Linha("DISPOSITIVOS_TERMINAL", "CODIGO", Painel + 2, "CODIGO_EMPRESA", Painel, "DESCRICAO", "ATIVO H8", "IDENTIFICADOR", "H8-A", "ATIVO", 1, "APAGADO", 0, "DATA_ATUALIZACAO_STATUS", DateTime.Today);
            var ativar = new { CodigoDispositivo = Painel + 2, CodigoDispositivoInstalado = 0, CodigoPainel = Painel };

            // A device that starts with ATIVO 1 is refused. The SQL update then sets it to 0, so
            // the same request object is sent again against an inactive device.
            Assert.False((bool)ServidorDadosApi.Post("Terminais/Comando/AtivarDispositivoPainel", ativar).Json()["Sucesso"]);
            Enterprise.Tests.Site.SiteTeste.Sql("update \"DISPOSITIVOS_TERMINAL\" set \"ATIVO\" = 0 where \"CODIGO\" = @p0", Painel + 2);

            var resposta = ServidorDadosApi.Post("Terminais/Comando/AtivarDispositivoPainel", ativar).Json();
            Assert.True((bool)resposta["Sucesso"], (string)resposta["MensagemErro"]);
            Assert.Equal(2, Convert.ToInt32(Enterprise.Tests.Site.SiteTeste.Sql("select \"ATIVO\" from \"DISPOSITIVOS_TERMINAL\" where \"CODIGO\" = @p0", Painel + 2)));
        }

        /// <summary>The Dispositivos screen answers a failed save (a device code that does not exist) with its error result.</summary>
        [Fact]
        public void Dispositivos_TelaSalvarCodigoInexistente_DaOErro()
        {
            // Removing any row with code Painel + 3 first makes sure the code does not exist,
            // whatever an earlier run left.
            Apagar("DISPOSITIVOS_TERMINAL", "CODIGO", Painel + 3);

            var resposta = Telas.Json(Telas.Controller<Area.Terminais.Controllers.DispositivosController>().SalvarDispositivo(
                new Dominio.Terminais.ObjetoValor.DispositivoEdicao { Codigo = Painel + 3, Descricao = "DISPOSITIVO H8 EDITADO" }));

            Assert.False((bool)resposta["Sucesso"]);
        }

        [Fact]
        public void PainelFinal_LogoEnviadaESalvaViraAImagemDaEmpresa()
        {
            PainelConfigurado();
            // These bytes are only compared, byte for byte, with what ImagemEmpresa returns at the
            // end.
            var logo = new byte[] { 0xFF, 0xD8, 0xFF, 0xE0, 8, 0, 0, 8 };
            var arquivo = new System.Net.Http.ByteArrayContent(logo);
            arquivo.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("image/jpeg");

            // The multipart part is named "file" and carries the quoted file name h8.jpg, the same
            // name that SalvarConfiguracaoEmpresa then gives as NomeArquivo.
            Assert.Equal(System.Net.HttpStatusCode.OK, Enterprise.Tests.Site.SiteTeste.Post("Terminais/PainelFinal/UploadLogo?tipoConfiguracao=E",
                new System.Net.Http.MultipartFormDataContent { { arquivo, "file", "\"h8.jpg\"" } }).StatusCode);
            // Saves company configuration Painel with template config Painel, panel Painel,
            // NomeArquivo h8.jpg and EstadoImg true. This ties the upload to the row that
            // PainelConfigurado created with an empty file name.
            Enterprise.Tests.Site.SiteTeste.Post("Terminais/PainelFinal/SalvarConfiguracaoEmpresa", "Codigo", Painel.ToString(), "CodigoTemplateConfig", Painel.ToString(),
                "CodigoPainel", Painel.ToString(), "NomeArquivo", "h8.jpg", "EstadoImg", "true");

            // Reading ImagemEmpresa for panel Painel must return exactly the uploaded bytes.
            Assert.Equal(logo, Enterprise.Tests.Site.SiteTeste.Get("Terminais/SourceTerminais/ImagemEmpresa?alterou=1&codigoPainel=" + Painel).Content.ReadAsByteArrayAsync().Result);
        }

        [Fact]
        public void PainelFinal_Plataformas_DaAsPlataformasDosEnlacesAtivos()
        {
            // This table takes "T"/"F" letters for ATIVO and APAGADO, not the 0/1 of the terminal
            // tables. The row is active, not deleted, and carries the platform name searched for
            // below.
            Dados.Linha("LINHAS_ENLACES", "CODIGO", Painel + 20, "CODIGOLINHA", Painel + 20, "CODIGOGRUPOENTIDADEINI", Painel + 20, "CODIGOGRUPOENTIDADEFIM", Painel + 21, "DISTANCIATOTAL", 0, "ATIVO", "T", "APAGADO", "F", "PLATAFORMA", "PLATAFORMA H8");

            // The site answers with text, which is parsed here. Contains is used rather than
            // Single because other active links may list platforms too.
            var plataformas = Newtonsoft.Json.Linq.JToken.Parse(Enterprise.Tests.Site.SiteTeste.Texto(Enterprise.Tests.Site.SiteTeste.Get("Terminais/PainelFinal/CarregarPlataformas")));

            Assert.Contains(plataformas, p => (string)p["IdentificacaoPlataforma"] == "PLATAFORMA H8");
        }

        [Fact]
        public void Servico_PaineisAtivos_DaOTerminalDoPainel()
        {
            PainelConfigurado();

            var paineis = ServidorDadosApi.Get("Terminais/Service/CarregarPaineisAtivos").Json();

            // CodigoPainel comes back as a string, hence Painel.ToString(). Assert.Single also
            // fails if panel Painel is listed twice.
            Assert.Equal("H8", (string)Assert.Single(paineis, p => (string)p["CodigoPainel"] == Painel.ToString())["CodigoTerminal"]);
        }
    }
}
