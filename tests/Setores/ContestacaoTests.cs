using System;
using System.Net.Http;
using System.Text;
using Enterprise.Tests.Site;
using Xunit;

namespace Enterprise.Tests.Setores
{
    /// <summary>
    /// Contestations of sectors of the signed-in user's company (2): approval of several sectors in one call,
    /// and an attachment that downloads with the bytes it was sent with.
    /// </summary>
    public class ContestacaoTests
    {
        /// <summary>
        /// The one code serves as sector, macrosector, contestation and history code.
        /// </summary>
        private static void CriarContestacao(int codigo)
        {
            // Company 2's settings are added only when it has none, so settings that already exist
            // are kept.
            if (Convert.ToInt32(SiteTeste.Sql("select count(*) from EMPRESAS_CONFIGURACOES where CODIGO_EMPRESA = 2")) == 0)
                SiteTeste.Sql("insert into EMPRESAS_CONFIGURACOES (CODIGO, CODIGO_EMPRESA, TIPO_CONTESTACAO_SETOR, PERMITE_RECONTESTAR, CONTESTACAO_TEMPO_REAL, EXIBE_PERCENTUAL, HORA_ENCERRAMENTO) "
                    + "values (400001, 2, 1, 1, 0, 1, '23:59:00')");
            // PACMAN is 1 only when the company's first settings row has contestation type 2. With
            // the row inserted above (type 1), it is 0.
            var pacman = Convert.ToInt32(SiteTeste.Sql("select first 1 TIPO_CONTESTACAO_SETOR from EMPRESAS_CONFIGURACOES where CODIGO_EMPRESA = 2 order by CODIGO")) == 2 ? 1 : 0;
            // Attachments, then history, then contestations, then the sector: each delete runs
            // before the one for the rows it depends on. Any other contestation of the sector goes
            // as well.
            SiteTeste.Sql("delete from CONTESTACAO_HIST_ANEXO where CODIGO_HISTORICO in (select CODIGO from CONTESTACAO_HISTORICO where CODIGO_CONTESTACAO = @p0)", codigo);
            SiteTeste.Sql("delete from CONTESTACAO_HISTORICO where CODIGO_CONTESTACAO = @p0", codigo);
            SiteTeste.Sql("delete from CONTESTACAO where CODIGO = @p0 or CODIGO_SETOR = @p0", codigo);
            SiteTeste.Sql("delete from SETORES where CODIGO = @p0", codigo);
            SiteTeste.Sql("insert into SETORES (CODIGO, CODIGOMACROSETOR, CODIGOTIPO, DESCRICAO, APAGADO, ATIVO) values (@p0, @p0, 1, @p1, 'F', 'T')", codigo, "SETOR " + codigo);
            // Collection is today at 10:00, matching the date the approval test posts. Status 1 is
            // the open state this test starts from.
            SiteTeste.Sql("insert into CONTESTACAO (CODIGO, CODIGO_SETOR, STATUS_CONTESTACAO, DATA_CADASTRO, DATA_COLETA, CODIGO_USUARIO, PACMAN) values (@p0, @p0, 1, current_timestamp, @p1, 1705, @p2)",
                codigo, DateTime.Today.AddHours(10), pacman);
            SiteTeste.Sql("insert into CONTESTACAO_HISTORICO (CODIGO, OBSERVACAO, DATA_CADASTRO, CODIGO_CONTESTACAO, OPERADOR, RESPONSAVEL, CODIGO_USUARIO, JUSTIFICATIVA) "
                + "values (@p0, 'aberta', current_timestamp, @p0, 'T', 'F', 1705, 0)", codigo);
        }

        [Fact]
        public void AprovarContestacoes_AprovaAsContestacoesDeDoisSetores()
        {
            CriarContestacao(400021);
            CriarContestacao(400022);

            // The indexed names setores[0] and setores[1] send both sectors as one list.
            var resposta = SiteTeste.Post("Setores/Contestacao/AprovarContestacoes", "dataColeta", DateTime.Today.ToString("yyyy-MM-dd"), "setores[0]", "400021", "setores[1]", "400022").Texto();

            Assert.Contains("\"Sucesso\":true", resposta);
            // Both contestations must reach status 3 from this single call.
            Assert.Equal(2, Convert.ToInt32(SiteTeste.Sql("select count(*) from CONTESTACAO where CODIGO in (400021, 400022) and STATUS_CONTESTACAO = 3")));
        }

        [Fact]
        public void DownloadAnexo_DevolveOArquivoEnviadoNaContestacao()
        {
            CriarContestacao(400023);
            // The bytes begin with a PDF header; the download must come back as application/pdf
            // with exactly these bytes.
            var bytes = Encoding.ASCII.GetBytes("%PDF-1.4 anexo 400023");
            var conteudo = new MultipartFormDataContent
            {
                { new StringContent("400023"), "codigoContestacao" },
                { new StringContent("anexo"), "observacao" },
                { new StringContent("[]"), "trechos" },
                { new ByteArrayContent(bytes), "arquivo", "anexo-setores.pdf" }
            };
            Assert.Contains("\"Sucesso\":true", SiteTeste.Post("Setores/Contestacao/EditarContestacao", conteudo).Texto());

            // Only one attachment exists, because CriarContestacao removed earlier ones.
            var nome = SiteTeste.Sql("select first 1 A.ANEXO from CONTESTACAO_HIST_ANEXO A join CONTESTACAO_HISTORICO H on H.CODIGO = A.CODIGO_HISTORICO where H.CODIGO_CONTESTACAO = 400023");
            var data = (DateTime)SiteTeste.Sql("select first 1 A.DATA_HORA from CONTESTACAO_HIST_ANEXO A join CONTESTACAO_HISTORICO H on H.CODIGO = A.CODIGO_HISTORICO where H.CODIGO_CONTESTACAO = 400023");
            // The download finds the file by its stored name together with its attachment time, to
            // the second.
            var download = SiteTeste.Get($"Setores/Contestacao/DownloadAnexo?arquivo={nome}&data={data:yyyy-MM-dd HH:mm:ss}&codigoContestacao=400023");

            Assert.Equal("application/pdf", download.Content.Headers.ContentType?.MediaType);
            Assert.Equal(bytes, download.Content.ReadAsByteArrayAsync().Result);
        }
    }
}
