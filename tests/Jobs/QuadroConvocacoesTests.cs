/*
 * Exercises the summons board through three routes: commands and queries on the data server API
 * (ServidorDadosApi), pages of the site (SiteTeste), and a controller built directly through
 * Telas. Each summons test first seeds its own summons row and alarm link through Convocacao,
 * under a code of Empresa plus an offset. It then sends one command or page request and reads the
 * result back, mostly through the CarregarConvocacao query. Rows seeded by Convocacao are put
 * under company 2 and queried with codigoEmpresa=2, while the settings test uses Empresa itself as
 * the company code. The attachment and logo tests post multipart forms and look for the "Sucesso"
 * flag in the response text.
 */
using System;
using System.Configuration;
using System.IO;
using Enterprise.Tests.Site;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Enterprise.Tests.Jobs
{
    /// <summary>QuadroConvocacoes: the summons settings of a company, and a driver's summons of company 2 (the signed-in user's).</summary>
    public class QuadroConvocacoesTests
    {
        /// <summary>
        /// Serves both as the company code for the settings test and as the base for the summons
        /// codes, which run from Empresa + 1 to Empresa + 9 with one offset per test.
        /// </summary>
        private const int Empresa = Dados.Base + 51;

        /// <summary>
        /// Posts the settings command with a fixed recurrence period of 30 and a fixed report term,
        /// varying only the due-date term and the summons text, and returns the response's Sucesso
        /// flag cast to bool.
        /// </summary>
        private static bool Editar(int prazo, string termo) =>
            (bool)ServidorDadosApi.Post("QuadroConvocacoes/Comando/EditarConfiguracaoConvocacao", new
            {
                CodigoEmpresa = Empresa, PeriodoReincidencia = 30, PrazoVencimentoConvocacao = prazo, TermoRelatorio = "RELATORIO H8", TermoConvocacao = termo
            }).Json()["Sucesso"];

        /// <summary>A summons of company 2 for its own driver ("H8" + code), with one alarm link of the given status.</summary>
        private static void Convocacao(int codigo, string status = "V", bool fechada = false)
        {
            // Clears this summons' alarm links first, so a link left by an earlier run is not kept
            // beside the one written below.
            Dados.Apagar("VINCULOS_CONVOCACOES_ALARMES", "CODIGO_CONVOCACAO", codigo);
            // The driver registration is "H8" followed by the summons code, which the reactivate
            // and screen tests expect back. With fechada true, FINALIZADO is "T" and
            // DATA_FECHAMENTO is today; otherwise they are "F" and null.
            Dados.Linha("CONVOCACOES_MOTORISTAS", "CODIGO", codigo, "NOME_MOTORISTA", "MOTORISTA H8", "DATA_ABERTURA", DateTime.Today, "NUMERO_OCORRENCIAS", 1,
                "STATUS", status, "CODIGO_EMPRESA", 2, "MATRICULA_MOTORISTA", "H8" + codigo, "FINALIZADO", fechada ? "T" : "F",
                "DATA_FECHAMENTO", fechada ? DateTime.Today : (DateTime?)null);
            // The link's STATUS is "V" whatever status the summons gets. A summons seeded as "I"
            // therefore still has a valid alarm, which the reactivate test relies on.
            Dados.Linha("VINCULOS_CONVOCACOES_ALARMES", "CODIGO", codigo, "CODIGO_CONVOCACAO", codigo, "DATA_ALARME", DateTime.Today, "OCORRENCIA", "ALARME H8",
                "REINCIDENTE", 0, "STATUS", "V", "CODIGO_EMPRESA", 2, "APAGADO", "F", "CODIGO_ALARME_EVENTO", 0, "CODIGO_ALARME", 0, "CODIGO_VEICULO", 0);
        }

        /// <summary>
        /// Always asks for company 2, the company Convocacao writes.
        /// </summary>
        private static JToken Consultar(int codigo) =>
            ServidorDadosApi.Get("QuadroConvocacoes/Consulta/CarregarConvocacao?codigoConvocacao=" + codigo + "&codigoEmpresa=2").Json();

        /// <summary>
        /// Posts any QuadroConvocacoes command by its action name and returns its Sucesso flag.
        /// </summary>
        private static bool Comando(string acao, object comando) =>
            (bool)ServidorDadosApi.Post("QuadroConvocacoes/Comando/" + acao, comando).Json()["Sucesso"];

        [Fact]
        public void ConfiguracaoConvocacoes_CriaEDepoisEditaADaEmpresa()
        {
            // Removing the company's settings first means the first Editar call finds no row, so
            // the test covers creating the settings and then editing them.
            SiteTeste.Sql("delete from \"CONFIGURACOES_CONVOCACAO\" where \"CODIGO_EMPRESA\" = @p0", Empresa);

            // The first call must create the settings and the second must change them. The read
            // below expects 9 and the edited term, not 5 and the first term.
            Assert.True(Editar(5, "TERMO H8"));
            Assert.True(Editar(9, "TERMO H8 EDITADO"));

            var configuracao = ServidorDadosApi.Get("QuadroConvocacoes/Consulta/CarregarConfiguracaoConvocacao?codigoEmpresa=" + Empresa).Json();
            Assert.Equal(9, (int)configuracao["PrazoVencimentoConvocacao"]);
            Assert.Equal("TERMO H8 EDITADO", (string)configuracao["TermoConvocacao"]);
        }

        [Fact]
        public void Convocacoes_Editar_AUltimaChamadaViraAReferencia()
        {
            Convocacao(Empresa + 1);

            // The second call is two days after the first.
            Assert.True(Comando("EditarConvocacaoMotorista", new { CodigoConvocacao = Empresa + 1, CodigoUsuario = 1, DataPrimeiraChamada = DateTime.Today, DataSegundaChamada = DateTime.Today.AddDays(2) }));

            // DataReferencia must equal the later, second call date, not the first.
            Assert.Equal(DateTime.Today.AddDays(2), (DateTime)Consultar(Empresa + 1)["DataReferencia"]);
        }

        [Fact]
        public void Convocacoes_Finalizar_FechaComAProvidencia()
        {
            Convocacao(Empresa + 2);

            // Sends the attendance date and the action taken; the query must then show Finalizado
            // "T" and the same action text.
            Assert.True(Comando("FinalizarConvocacaoMotorista", new { CodigoConvocacao = Empresa + 2, CodigoUsuario = 1, DataComparecimento = DateTime.Today, ProvidenciaTomada = "ADVERTIDO H8" }));

            var convocacao = Consultar(Empresa + 2);
            Assert.Equal("T", (string)convocacao["Finalizado"]);
            Assert.Equal("ADVERTIDO H8", (string)convocacao["ProvidenciaTomada"]);
        }

        [Fact]
        public void Convocacoes_Invalidar_MarcaInvalidaEFechada()
        {
            Convocacao(Empresa + 3);

            // The command sends only a note, yet the summons must come back both with status "I"
            // and closed.
            Assert.True(Comando("InvalidarConvocacaoMotorista", new { CodigoConvocacao = Empresa + 3, CodigoUsuario = 1, Observacao = "INVALIDA H8" }));

            var convocacao = Consultar(Empresa + 3);
            Assert.Equal("I", (string)convocacao["Status"]);
            Assert.Equal("T", (string)convocacao["Finalizado"]);
        }

        [Fact]
        public void Convocacoes_Reativar_ReabreAInvalidaComAlarmeValido()
        {
            // Seeded as already invalid and closed (status "I", FINALIZADO "T", closing date
            // today), so the command has something to reopen.
            Convocacao(Empresa + 4, "I", true);

            // CodigoMotorista must be the registration the helper wrote, "H8" plus the summons
            // code.
            Assert.True(Comando("ReativarConvocacao", new { CodigoConvocacao = Empresa + 4, CodigoUsuario = 1, CodigoMotorista = "H8" + (Empresa + 4) }));

            var convocacao = Consultar(Empresa + 4);
            Assert.Equal("V", (string)convocacao["Status"]);
            Assert.Equal("F", (string)convocacao["Finalizado"]);
        }

        [Fact]
        public void Convocacoes_TelaRelatorio_DaAConvocacaoDaEmpresa()
        {
            Convocacao(Empresa + 5);

            // The report page answers with JSON text, parsed here. Its convocacao object must
            // carry the seeded registration.
            var relatorio = JObject.Parse(SiteTeste.Get("QuadroConvocacoes/QuadroConvocacoes/GerarRelatorio?codigoConvocacao=" + (Empresa + 5)).Texto());

            Assert.Equal("H8" + (Empresa + 5), (string)relatorio["convocacao"]["MatriculaMotorista"]);
        }

        [Fact]
        public void Convocacoes_TelaTermo_DaAConvocacaoComOTermo()
        {
            Convocacao(Empresa + 6);

            var termo = JObject.Parse(SiteTeste.Get("QuadroConvocacoes/QuadroConvocacoes/GerarTermoConvocacao?codigoConvocacao=" + (Empresa + 6)).Texto());

            Assert.Equal("H8" + (Empresa + 6), (string)termo["convocacao"]["MatriculaMotorista"]);
            // Besides the summons, the term page must return a non-empty termoconv text.
            Assert.False(string.IsNullOrEmpty((string)termo["termoconv"]));
        }

        /// <summary>An attachment whose extension is in upper case (ANEXO.PDF) is taken by the summons screen.</summary>
        [Fact]
        public void Convocacoes_TelaAnexoComExtensaoMaiuscula_Salva()
        {
            Convocacao(Empresa + 7);
            // Drops attachments of this summons left by earlier runs.
            Dados.Apagar("CONVOCACOES_MOTORISTAS_ANEXOS", "CODIGO_CONVOCACAO", Empresa + 7);
            // The form holds the summons code in field "codigo" and a short text body sent as file
            // "ANEXO.PDF", with its extension in upper case.
            var envio = new System.Net.Http.MultipartFormDataContent
            {
                { new System.Net.Http.StringContent((Empresa + 7).ToString()), "codigo" },
                { new System.Net.Http.ByteArrayContent(System.Text.Encoding.UTF8.GetBytes("ANEXO H8")), "arquivo", "ANEXO.PDF" }
            };

            // The check is on raw text, so it needs "Sucesso":true written with no space around
            // the colon.
            Assert.Contains("\"Sucesso\":true", SiteTeste.Post("QuadroConvocacoes/QuadroConvocacoes/SalvarAnexosConvocacao", envio).Texto());
        }

        /// <summary>Deleting an attachment of the summons with the file name of another attachment leaves that other file in the folder.</summary>
        [Fact]
        public void Convocacoes_TelaExcluirAnexo_NaoApagaOArquivoDeOutroAnexo()
        {
            // The attachments folder comes from the PathArquivosConvocacao app setting.
            // Directory.CreateDirectory returns the folder whether or not it already existed.
            var pasta = ConfigurationManager.AppSettings["PathArquivosConvocacao"];
            // The other file is named for a different summons code (Empresa + 9), so it stands for
            // an attachment that belongs elsewhere.
            var outro = Path.Combine(Directory.CreateDirectory(pasta).FullName, "conv_" + (Empresa + 9) + "_OUTRO.PDF");
            File.WriteAllText(outro, "OUTRO H8");
            // The attachment row of Empresa + 8 names its own file, which is never written to
            // disk.
            Dados.Linha("CONVOCACOES_MOTORISTAS_ANEXOS", "CODIGO", Empresa + 8, "CODIGO_CONVOCACAO", Empresa + 8, "APAGADO", "F",
                "DATA_INCLUSAO", DateTime.Today, "NOME_ARQUIVO", "conv_" + (Empresa + 8) + "_ANEXO.PDF");

            // The delete gets the attachment code of Empresa + 8 but the other file's name.
            // Success is still expected, and the other file must remain afterwards.
            Assert.Contains("\"Sucesso\":true", Telas.Controller<Area.QuadroConvocacoes.Controllers.QuadroConvocacoesController>().DeletaAnexoConvocacao(Empresa + 8, Path.GetFileName(outro)));

            Assert.True(File.Exists(outro));
        }

        [Fact]
        public void Logos_SalvarMostraALogoDoUsuarioEARedefinicaoAApaga()
        {
            // Eight bytes used as the logo content; the test only compares them byte for byte.
            var logo = new byte[] { 0x89, 0x50, 0x4E, 0x47, 8, 0, 0, 8 };
            var envio = new System.Net.Http.MultipartFormDataContent { { new System.Net.Http.ByteArrayContent(logo), "logo", "logo.png" } };

            // After saving the file under field "logo", fetching the company logo must return
            // exactly these bytes.
            Assert.Contains("\"Sucesso\":true", SiteTeste.Post("QuadroConvocacoes/QuadroConvocacoes/SalvarLogo", envio).Texto());
            Assert.Equal(logo, SiteTeste.Get("QuadroConvocacoes/QuadroConvocacoesSource/LogoEmpresa?logoEmpresa=Vital").Content.ReadAsByteArrayAsync().Result);

            // Posting possuiFoto=false resets the logo, so the logo fetched next must differ from
            // the saved bytes.
            Assert.Contains("\"Sucesso\":true", SiteTeste.Post("QuadroConvocacoes/QuadroConvocacoes/SalvarLogo", "possuiFoto", "false").Texto());
            Assert.NotEqual(logo, SiteTeste.Get("QuadroConvocacoes/QuadroConvocacoesSource/LogoEmpresa?logoEmpresa=Vital").Content.ReadAsByteArrayAsync().Result);
        }
    }
}
