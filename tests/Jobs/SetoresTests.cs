/*
 * Drives the sectors module through the data server API, site pages, a controller called directly,
 * and a cache-backed alarm lock service. Tests seed rows with Dados.Linha, imported statically,
 * and clear related rows by SQL before acting. They then check the response's Sucesso flag,
 * passing MensagemErro as the failure message, and read the stored outcome back through Campo or a
 * count. Contestation and entry rows share the fixed collection date Coleta. Row codes come from
 * Dados.Base plus a small offset, or from fixed numbers near 310001 and 440391.
 * ContestacaoComHistorico builds the company, user, contestation and single history row that the
 * read, answer and reopen tests need.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Enterprise.Tests.Site;
using InfraEstrutura;
using Xunit;
using static Enterprise.Tests.Jobs.Dados;

namespace Enterprise.Tests.Jobs
{
    /// <summary>Setores: the sectors panel, a sector's contestations (save, read, answer, finish, reopen), its justifications (save, delete) and icons.</summary>
    public class SetoresTests
    {
        /// <summary>
        /// Midnight of the collection day, used as both the registration and collection date. Tests
        /// add hours or seconds to it to place times within that day or past it.
        /// </summary>
        private static readonly DateTime Coleta = new DateTime(2026, 1, 5);

        /// <summary>
        /// Reads one column of the row with the given CODIGO. Table and column are pasted in as
        /// quoted identifiers and only the code is a parameter. The raw value is returned, and
        /// callers convert it.
        /// </summary>
        private static object Campo(string tabela, string coluna, int codigo) =>
            SiteTeste.Sql("select \"" + coluna + "\" from \"" + tabela + "\" where \"CODIGO\" = @p0", codigo);

        /// <summary>
        /// Writes an active, undeleted sector and removes all of its contestations, so counts and
        /// single-result checks start from none.
        /// </summary>
        private static void SetorSemContestacoes(int codigoSetor)
        {
            Linha("SETORES", "CODIGO", codigoSetor, "DESCRICAO", "SETOR H8", "APAGADO", "F", "ATIVO", "T", "CODIGOMACROSETOR", 0, "CODIGOTIPO", 0, "COR", 0);
            SiteTeste.Sql("delete from \"CONTESTACAO\" where \"CODIGO_SETOR\" = @p0", codigoSetor);
        }

        [Fact]
        public void Contestacoes_Salvar_FicaNoSetorENaData()
        {
            SetorSemContestacoes(Base + 1);

            var resposta = ServidorDadosApi.Post("Setores/Comando/SalvarContestacao", new
            {
                CodigoSetor = Base + 1, CodigoUsuario = Base + 1, CodigoEmpresa = Base + 1, DataColeta = Coleta, Observacao = "CONTESTACAO H8", Status = 1
            }).Json();

            Assert.True((bool)resposta["Sucesso"], (string)resposta["MensagemErro"]);
            // Exactly one contestation must exist for the sector on that date. Because
            // SetorSemContestacoes deleted earlier ones, a rerun still counts 1.
            Assert.Equal(1, Convert.ToInt32(SiteTeste.Sql("select count(*) from \"CONTESTACAO\" where \"CODIGO_SETOR\" = @p0 and \"DATA_COLETA\" = @p1", Base + 1, Coleta)));
        }

        [Fact]
        public void Contestacoes_Finalizar_GravaOStatus()
        {
            SetorSemContestacoes(Base + 2);
            // Seeds an open contestation with status 1; the finish command must change
            // STATUS_CONTESTACAO to the 6 it sends.
            Linha("CONTESTACAO", "CODIGO", Base + 2, "CODIGO_SETOR", Base + 2, "STATUS_CONTESTACAO", 1, "DATA_CADASTRO", Coleta, "DATA_COLETA", Coleta,
                "CODIGO_USUARIO", Base + 1, "PACMAN", 0);

            var resposta = ServidorDadosApi.Post("Setores/Comando/FinalizarContestacao", new
            {
                CodigoContestacao = Base + 2, Status = 6, CodigoEmpresa = Base + 1, CodigoUsuario = Base + 1, Observacao = "FIM H8"
            }).Json();

            Assert.True((bool)resposta["Sucesso"], (string)resposta["MensagemErro"]);
            Assert.Equal(6, Convert.ToInt32(Campo("CONTESTACAO", "STATUS_CONTESTACAO", Base + 2)));
        }

        [Fact]
        public void Justificativas_SalvarNova_GravaAObservacao()
        {
            // Clears the justifications of sector Base + 3. The code of the new row comes back in
            // Objeto.Codigo and is used to read its OBSERVACAO.
            SiteTeste.Sql("delete from \"CONTESTACAO_JUSTIFICATIVA\" where \"CODIGO_SETOR\" = @p0", Base + 3);

            var resposta = ServidorDadosApi.Post("Setores/Comando/SalvarJustificativa", new
            {
                CodigoUsuario = Base + 1,
                Justificativa = new { CodigoSetor = Base + 3, DataColeta = Coleta, CodigoJustificativa = Base + 1, Latitude = 0, Longitude = 0, Observacao = "JUSTIFICATIVA H8" }
            }).Json();

            Assert.True((bool)resposta["Sucesso"], (string)resposta["MensagemErro"]);
            Assert.Equal("JUSTIFICATIVA H8", Campo("CONTESTACAO_JUSTIFICATIVA", "OBSERVACAO", (int)resposta["Objeto"]["Codigo"]));
        }

        [Fact]
        public void Justificativas_Excluir_ApagaAJustificativa()
        {
            // Seeded with APAGADO 0. Deleting must set it to 1 and keep the row: if the row were
            // removed, Campo would find nothing, Convert.ToInt32 would give 0, and the check would
            // fail.
            Linha("CONTESTACAO_JUSTIFICATIVA", "CODIGO", Base + 4, "CODIGO_SETOR", Base + 3, "DATA_COLETA", Coleta, "CODIGO_JUSTIFICATIVA", Base + 1, "LATITUDE", 0, "LONGITUDE", 0,
                "OBSERVACAO", "JUSTIFICATIVA H8", "APAGADO", 0, "CODIGO_USUARIO", Base + 1, "DATA_HORA", Coleta);

            // A user (Base + 2) other than the one that wrote the justification deletes it.
            var resposta = ServidorDadosApi.Post("Setores/Comando/ExcluirJustificativa", new { CodigoJustificativa = Base + 4, CodigoUsuario = Base + 2 }).Json();

            Assert.True((bool)resposta["Sucesso"], (string)resposta["MensagemErro"]);
            Assert.Equal(1, Convert.ToInt32(Campo("CONTESTACAO_JUSTIFICATIVA", "APAGADO", Base + 4)));
        }

        [Fact]
        public void Justificativas_TelaExcluir_ApagaPeloServidorDeDados()
        {
            Linha("CONTESTACAO_JUSTIFICATIVA", "CODIGO", Base + 5, "CODIGO_SETOR", Base + 3, "DATA_COLETA", Coleta, "CODIGO_JUSTIFICATIVA", Base + 1, "LATITUDE", 0, "LONGITUDE", 0,
                "OBSERVACAO", "JUSTIFICATIVA TELA H8", "APAGADO", 0, "CODIGO_USUARIO", Base + 1, "DATA_HORA", Coleta);

            // Same delete through the sectors controller. Telas.Json turns its result into JSON
            // with the same Sucesso and MensagemErro fields.
            var resposta = Telas.Json(Telas.Controller<Area.Setores.Controllers.SetoresController>().ExcluirJustificativaContestacao(Base + 5));

            Assert.True((bool)resposta["Sucesso"], (string)resposta["MensagemErro"]);
            Assert.Equal(1, Convert.ToInt32(Campo("CONTESTACAO_JUSTIFICATIVA", "APAGADO", Base + 5)));
        }

        /// <summary>
        /// The sector gets the same code as the contestation. Company and user 310001 are written
        /// on every call, old history of the contestation is deleted, and one history row "ABERTA
        /// H3" is added for user 310001, marked as responsible and not as operator.
        /// </summary>
        private static void ContestacaoComHistorico(int codigo, int status)
        {
            SetorSemContestacoes(codigo);
            Linha("EMPRESAS", "CODIGO", 310001, "DESCRICAO", "EMPRESA H3", "ATIVA", "T", "APAGADO", "F", "CODIGOINSTANCIA", 1);
            Linha("USUARIOS", "CODIGO", 310001, "NOME", "USUARIO H3", "CODIGOEMPRESA", 310001, "APAGADO", "F", "NIVEL_ACESSO", 1, "CODIGOTIPOUSUARIO", 310001);
            SiteTeste.Sql("delete from \"CONTESTACAO_HISTORICO\" where \"CODIGO_CONTESTACAO\" = @p0", codigo);
            Linha("CONTESTACAO", "CODIGO", codigo, "CODIGO_SETOR", codigo, "STATUS_CONTESTACAO", status, "DATA_CADASTRO", Coleta, "DATA_COLETA", Coleta,
                "CODIGO_USUARIO", 310001, "PACMAN", 0);
            Linha("CONTESTACAO_HISTORICO", "CODIGO", codigo, "OBSERVACAO", "ABERTA H3", "DATA_CADASTRO", Coleta, "CODIGO_CONTESTACAO", codigo,
                "OPERADOR", "F", "RESPONSAVEL", "T", "CODIGO_USUARIO", 310001, "JUSTIFICATIVA", 0);
        }

        [Fact]
        public void PainelSetores_SetoresDoUsuarioPelosSeusGrupos()
        {
            // The user reaches the sector only through a chain. OPERACOES_SETORES ties sector
            // 310001 to operation 310001, SETORES_GRUPOS_SETORES puts that row (code 310001) in
            // group 310001, and USUARIOS_GRUPOS_SETOR puts user 310001 in the group. The query
            // must follow the chain and return exactly that one sector.
            SetorSemContestacoes(310001);
            Linha("OPERACOES_SETORES", "CODIGO", 310001, "CODIGOOPERACAO", 310001, "CODIGOSETOR", 310001, "CODIGOAGENDA", 0);
            Linha("SETORES_GRUPOS_SETORES", "CODIGO", 310001, "CODIGOGRUPO", 310001, "CODIGOSETOROPERACAO", 310001);
            Linha("USUARIOS_GRUPOS_SETOR", "CODIGO", 310001, "CODIGOUSUARIO", 310001, "CODIGOGRUPO", 310001);

            var setores = ServidorDadosApi.Get("Setores/Consulta/CarregarSetoresPorCodigoUsuario?codigoUsuario=310001").Json();

            Assert.Equal(310001, (int)Assert.Single(setores)["Codigo"]);
        }

        [Fact]
        public void Contestacoes_Carregar_DoSetorNaData()
        {
            ContestacaoComHistorico(310002, 1);

            // Only the day is sent, as yyyy-MM-dd. One contestation must come back, and its JSON
            // must include the seeded history text.
            var contestacoes = ServidorDadosApi.Get("Setores/Consulta/CarregarContestacao?codigoSetor=310002&data=" + Coleta.ToString("yyyy-MM-dd")).Json();

            Assert.Contains("ABERTA H3", Assert.Single(contestacoes).ToString());
        }

        [Fact]
        public void Contestacoes_Carregar_ColetadaNoUltimoMinutoDoDia()
        {
            ContestacaoComHistorico(310005, 1);
            // 86390 seconds is ten seconds short of a full day (86400), so the collection time
            // becomes 23:59:50. A lookup by day alone must still include it.
            SiteTeste.Sql("update \"CONTESTACAO\" set \"DATA_COLETA\" = @p0 where \"CODIGO\" = @p1", Coleta.AddSeconds(86390), 310005);

            var contestacoes = ServidorDadosApi.Get("Setores/Consulta/CarregarContestacao?codigoSetor=310005&data=" + Coleta.ToString("yyyy-MM-dd")).Json();

            Assert.Contains("ABERTA H3", Assert.Single(contestacoes).ToString());
        }

        [Fact]
        public void Contestacoes_Responder_FicaRespondidaComOHistorico()
        {
            ContestacaoComHistorico(310003, 1);

            var resposta = ServidorDadosApi.Post("Setores/Comando/ResponderContestacao", new
            {
                CodigoContestacao = 310003, CodigoUsuario = 310001, CodigoEmpresa = 310001, Observacao = "RESPOSTA H3", Justificativa = 0, Data = Coleta
            }).Json();

            Assert.True((bool)resposta["Sucesso"], (string)resposta["MensagemErro"]);
            // Answering moves the status from 1 to 2.
            Assert.Equal(2, Convert.ToInt32(Campo("CONTESTACAO", "STATUS_CONTESTACAO", 310003)));
            // The answer must also add exactly one history row with its text.
            Assert.Equal(1, Convert.ToInt32(SiteTeste.Sql("select count(*) from \"CONTESTACAO_HISTORICO\" where \"CODIGO_CONTESTACAO\" = @p0 and \"OBSERVACAO\" = 'RESPOSTA H3'", 310003)));
        }

        [Fact]
        public void Contestacoes_Reabrir_VoltaAContestada()
        {
            // Seeded with status 3; reopening must set it back to 1.
            ContestacaoComHistorico(310004, 3);

            var resposta = ServidorDadosApi.Post("Setores/Comando/ReabrirContestacao", new { CodigoContestacao = 310004, CodigoEmpresa = 310001, CodigoUsuario = 310001 }).Json();

            Assert.True((bool)resposta["Sucesso"], (string)resposta["MensagemErro"]);
            Assert.Equal(1, Convert.ToInt32(Campo("CONTESTACAO", "STATUS_CONTESTACAO", 310004)));
        }

        /// <summary>A sector run without a vehicle gives the entries of all its manual sectors.</summary>
        [Fact]
        public void Apontamentos_SetorSemVeiculoComDoisManuais_DaOsDeTodos()
        {
            // One executed-sector run, 440391. Both manual sectors below point to it and have
            // vehicle 0.
            Linha("SETORES_REALIZADOS", "CODIGO", 440391, "CODIGOSETOR", 440391, "DATA_EXECUCAO", Coleta, "DATAHORA_INSERCAO", Coleta);
            foreach (var codigo in new[] { 440391, 440392 })
            {
                // Manual sectors 440391 and 440392 both belong to sector 440391 and the run above.
                Linha("SETORES_MANUAIS", "CODIGO", codigo, "CODIGO_SETOR", 440391, "CODIGO_SETOR_REALIZADO", 440391, "CODIGO_VEICULO", 0, "CODIGO_EMPRESA", 310001,
                    "CODIGO_MACRO", 0, "DATA_EXECUCAO", Coleta, "DATAHORA_INSERCAO", Coleta, "APAGADO", 0, "HOMOLOGADO", 0, "VERSAO_RECUPERACAO", 0,
                    "RECUPERAR_RD_ORIGINAL", 0, "CODIGO_OPERACAO", 0);
                // Each manual sector gets one entry with the same code as itself, timed at 08:00
                // plus (code − 440391) minutes: 08:00 for 440391 and 08:01 for 440392.
                Linha("SETORES_MANUAIS_APONTAMENTOS", "CODIGO", codigo, "CODIGO_SETOR_MANUAL", codigo, "CODIGO_MACRO_ARVORE", 0, "TIPO_VALOR", 1, "VALOR", "VALOR H44",
                    "DATAHORA_APONTAMENTO", Coleta.AddHours(8).AddMinutes(codigo - 440391), "APAGADO", 0, "MACRO_STATUS_CAMPO", 0, "VEICULO_HODOMETRO", 0, "VEICULO_HODOMETRO_PULSO_ACUM", 0,
                    "VERSAO_RECUPERACAO", 0, "AGRUPAMENTO", 0, "LATITUDE", -23550000, "LONGITUDE", -46630000);
            }

            var apontamentos = ServidorDadosApi.Get("Setores/Consulta/CarregarApontamentosSetor?codigo=440391").Json();

            // Assert.Equal on sequences also compares order, so both entries must come back as
            // 440391 then 440392.
            Assert.Equal(new[] { 440391, 440392 }, apontamentos.Select(a => (int)a["Codigo"]));
        }

        /// <summary>The activities screen gives each entry the time to the next one, in hours when it is a day or more.</summary>
        [Fact]
        public void Apontamentos_TelaAtividades_IntervaloDeMaisDeUmDia()
        {
            Linha("SETORES_REALIZADOS", "CODIGO", 440395, "CODIGOSETOR", 440395, "DATA_EXECUCAO", Coleta, "DATAHORA_INSERCAO", Coleta);
            Linha("SETORES_MANUAIS", "CODIGO", 440395, "CODIGO_SETOR", 440395, "CODIGO_SETOR_REALIZADO", 440395, "CODIGO_VEICULO", 0, "CODIGO_EMPRESA", 310001,
                "CODIGO_MACRO", 0, "DATA_EXECUCAO", Coleta, "DATAHORA_INSERCAO", Coleta, "APAGADO", 0, "HOMOLOGADO", 0, "VERSAO_RECUPERACAO", 0,
                "RECUPERAR_RD_ORIGINAL", 0, "CODIGO_OPERACAO", 0);
            // Entries at 8 and 33 hours after Coleta's midnight are 25 hours apart.
            foreach (var (codigo, horas) in new[] { (440395, 8), (440396, 33) })
                Linha("SETORES_MANUAIS_APONTAMENTOS", "CODIGO", codigo, "CODIGO_SETOR_MANUAL", 440395, "CODIGO_MACRO_ARVORE", 0, "TIPO_VALOR", 1, "VALOR", "VALOR H44",
                    "DATAHORA_APONTAMENTO", Coleta.AddHours(horas), "APAGADO", 0, "MACRO_STATUS_CAMPO", 0, "VEICULO_HODOMETRO", 0, "VEICULO_HODOMETRO_PULSO_ACUM", 0,
                    "VERSAO_RECUPERACAO", 0, "AGRUPAMENTO", 0, "LATITUDE", -23550000, "LONGITUDE", -46630000);

            var apontamentos = Newtonsoft.Json.Linq.JToken.Parse(SiteTeste.Get("Setores/Setores/CarregarAtividadesSetor?codigo=440395").Texto());

            // The first entry must show the gap as "25:00:00" in total hours, not in the day-based
            // form TimeSpan gives, "1.01:00:00".
            Assert.Equal("25:00:00", (string)apontamentos[0]["DiferencaTempo"]);
        }

        /// <summary>A connection released after its lock expired and another connection locked the alarm leaves that other connection's lock.</summary>
        [Fact]
        public void TravaAlarme_LiberarConexaoComTravaExpirada_MantemATravaDaOutra()
        {
            // Uses a new CacheGenerico; the alarm's lock key comes from ChaveTravaAlarme(440411)
            // and is removed first, so the test starts unlocked.
            var cache = new CacheGenerico();
            var travas = new Dominio.Setores.Servicos.Aplicacao.SetoresComandoServicoCache(cache);
            var chave = Dominio.Setores.Especificacao.GerarChaveCache.ChaveTravaAlarme(440411);
            cache.RemoverCache(chave);

            Assert.True(travas.TravarAlarmesUsuario("CONEXAO H41 A", new List<int> { 440411 }));
            // Removing the key lets connection B lock the same alarm while A still counts it as
            // its own, as if A's lock had expired.
            cache.RemoverCache(chave);
            Assert.True(travas.TravarAlarmesUsuario("CONEXAO H41 B", new List<int> { 440411 }));
            // Releasing A must leave B's lock, so the key is still valid. Only releasing B clears
            // it.
            travas.RemoverTravaAlarmesUsuario("CONEXAO H41 A");

            Assert.True(cache.Validar(chave));
            travas.RemoverTravaAlarmesUsuario("CONEXAO H41 B");
            Assert.False(cache.Validar(chave));
        }

        [Fact]
        public void Icones_MarkerAzul_DaUmPng()
        {
            var resposta = SiteTeste.Get("Setores/SetoresSource/MontarIconeMarkerAzul");

            // The icon endpoint must answer 200.
            Assert.Equal(HttpStatusCode.OK, resposta.StatusCode);
            // The first four bytes of the body must equal the expected header bytes. A body
            // shorter than four bytes yields a shorter sequence and fails.
            Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, resposta.Content.ReadAsByteArrayAsync().Result.Take(4));
        }
    }
}
