/*
 * Exercises the control area's quick messages, applications, vertical tables, alerts and
 * operation-assistant configurations through the data server API, the site's screens and direct
 * SQL. Tests that list by company first delete or reseed that company's rows. They use separate
 * company codes (Empresa, Empresa + 2, Empresa + 3) so one test's deletions don't empty another's
 * data. NovaAplicacao and ConfiguracaoAssistente seed the application and configuration rows that
 * later steps save, delete or filter.
 */
using System.Linq;
using Enterprise.Tests.Site;
using Xunit;

namespace Enterprise.Tests.Jobs
{
    /// <summary>Controle: the application and vertical-table configuration, and the operation assistant's messages and alerts.</summary>
    public class ControleTests
    {
        /// <summary>
        /// Company code 800031 (Base + 31), so the rows keyed by it fall in the helper's range.
        /// </summary>
        private const int Empresa = Dados.Base + 31;

        /// <summary>
        /// First ten quick messages of the company, ordered ascending by Descricao; callers read
        /// both their order and their codes from the Mensagens array.
        /// </summary>
        private static Newtonsoft.Json.Linq.JToken MensagensRapidas() =>
            ServidorDadosApi.Get("Controle/Consulta/CarregarMensagensRapidas?take=10&skip=0&typeOrder=Descricao&orderAsc=true&codigoEmpresa=" + Empresa).Json();

        /// <summary>
        /// Applications of a company, each with its Codigo, Descricao and ConfiguracaoAppTabela
        /// entries as the tests read them.
        /// </summary>
        private static Newtonsoft.Json.Linq.JToken Aplicacoes(int empresa) =>
            ServidorDadosApi.Get("Controle/Consulta/CarregarAplicacoes?codigoEmpresa=" + empresa).Json();

        /// <summary>The company's only application, saved anew by the job's own command; its code.</summary>
        private static int NovaAplicacao(int empresa)
        {
            // Clearing the company's CONFIG_APP rows first is what lets Assert.Single below hold
            // on every run; an application left over from earlier would make it fail.
            SiteTeste.Sql("delete from \"CONFIG_APP\" where \"CODIGO_EMPRESA\" = @p0", empresa);
            Assert.True((bool)ServidorDadosApi.Post("Controle/Comando/SalvarAplicacao", new { Identificador = "APP_H8", Descricao = "APLICACAO H8", CodigoEmpresa = empresa }).Json()["IsSucesso"]);
            // The code comes from the listing because the save's response is only read for
            // IsSucesso.
            return (int)Assert.Single(Aplicacoes(empresa))["Codigo"];
        }

        [Fact]
        public void AssistenteOperacao_MensagensRapidas_SalvarEExcluir()
        {
            // Starts the company with no quick messages, so the listing holds exactly the two
            // saved here.
            SiteTeste.Sql("delete from \"ASSISTENTEOP_MENSAGENS\" where \"CODIGO_EMPRESA\" = @p0", Empresa);

            // Saved in reverse alphabetical order, so the ascending result A, B shows the query
            // sorts by description rather than returning insertion order.
            foreach (var descricao in new[] { "H8 B", "H8 A" })
                Assert.True((bool)ServidorDadosApi.Post("Controle/Comando/SalvarMensagemRapida",
                    new { Mensagem = new { Descricao = descricao, CodigoEmpresa = Empresa } }).Json()["IsSucesso"]);

            var mensagens = MensagensRapidas();
            Assert.Equal(new[] { "H8 A", "H8 B" }, mensagens["Mensagens"].Select(m => (string)m["Descricao"]));

            // Deletes the first listed message, which by that ordering is "H8 A", so only "H8 B"
            // must remain.
            Assert.True((bool)ServidorDadosApi.Post("Controle/Comando/ExcluirMensagem", new { Codigo = (int)mensagens["Mensagens"][0]["Codigo"] }).Json()["IsSucesso"]);
            Assert.Equal("H8 B", (string)MensagensRapidas()["Mensagens"].Single()["Descricao"]);
        }

        [Fact]
        public void ConfiguracaoAplicacoes_Salvar_ListaNaEmpresa()
        {
            // Empties the company's applications, since the check below expects exactly one.
            SiteTeste.Sql("delete from \"CONFIG_APP\" where \"CODIGO_EMPRESA\" = @p0", Empresa);

            Assert.True((bool)ServidorDadosApi.Post("Controle/Comando/SalvarAplicacao",
                new { Identificador = "APP_H8", Descricao = "APLICACAO H8", CodigoEmpresa = Empresa }).Json()["IsSucesso"]);

            Assert.Equal("APLICACAO H8", (string)Assert.Single(ServidorDadosApi.Get("Controle/Consulta/CarregarAplicacoes?codigoEmpresa=" + Empresa).Json())["Descricao"]);
        }

        [Fact]
        public void ConfiguracaoTabelasVerticais_Entidades_SoAsNaoApagadasDaEmpresa()
        {
            // Two vertical tables of the company with codes Empresa and Empresa + 1; the second is
            // marked APAGADO "T", so only the "F" one may be listed.
            Dados.Linha("TABELAS_VERTICAIS", "CODIGO", Empresa, "DESCRICAO", "ENTIDADE H8", "APAGADO", "F", "CODIGO_EMPRESA", Empresa, "CODIGO_TIPO", 0);
            Dados.Linha("TABELAS_VERTICAIS", "CODIGO", Empresa + 1, "DESCRICAO", "ENTIDADE H8 APAGADA", "APAGADO", "T", "CODIGO_EMPRESA", Empresa, "CODIGO_TIPO", 0);

            var entidades = ServidorDadosApi.Get("Controle/Consulta/CarregarEntidades?codigoEmpresa=" + Empresa).Json();

            Assert.Equal("ENTIDADE H8", (string)Assert.Single(entidades)["Descricao"]);
        }

        [Fact]
        public void AssistenteOperacao_TelaAlertas_SalvaListaEExcluiOAlertaDaEmpresaDoUsuario()
        {
            // The controller acts for the signed-in user, so the alert lands in that user's
            // company. Other alerts may already exist there, hence Contains rather than Single and
            // a page of 1000.
            var tela = Telas.Controller<global::AssistenteDeOperacao.Controllers.AlertasController>();
            var resposta = Telas.Json(tela.SalvarAlerta(new Dominio.Controle.ObjetoValor.Alerta { Descricao = "ALERTA TELA H8" }));
            Assert.True((bool)resposta["IsSucesso"]);
            // The new alert's code, taken from the save response, is how it is found in the
            // listing and then deleted.
            var codigo = (int)resposta["Resposta"]["Codigo"];

            var alertas = Telas.Json(tela.CarregarAlertas(1000, 0, "Descricao", true))["ListaAlertas"];
            Assert.Contains(alertas, a => (int)a["Codigo"] == codigo);

            Assert.True((bool)Telas.Json(tela.ExcluirAlerta(codigo))["IsSucesso"]);
            Assert.DoesNotContain(Telas.Json(tela.CarregarAlertas(1000, 0, "Descricao", true))["ListaAlertas"], a => (int)a["Codigo"] == codigo);
        }

        [Fact]
        public void ConfiguracaoAplicacoes_Excluir_SaiDaEmpresa()
        {
            // A company code of its own (Empresa + 3), so the application deleted here is
            // independent of the applications that other tests reset under Empresa and Empresa +
            // 2.
            var aplicacao = NovaAplicacao(Empresa + 3);

            Assert.True((bool)ServidorDadosApi.Post("Controle/Comando/ExcluirAplicacao", new { CodigoAplicacao = aplicacao }).Json()["IsSucesso"]);

            Assert.Empty(Aplicacoes(Empresa + 3));
        }

        [Fact]
        public void ConfiguracaoTabelasVerticais_Salvar_OCampoPKViraAChave()
        {
            // Application of company Empresa + 2, plus a vertical table row with code Empresa + 2
            // (800033) that the posted table refers to.
            var aplicacao = NovaAplicacao(Empresa + 2);
            Dados.Linha("TABELAS_VERTICAIS", "CODIGO", Empresa + 2, "DESCRICAO", "TABELA H8", "APAGADO", "F", "CODIGO_EMPRESA", Empresa + 2, "CODIGO_TIPO", 0);
            // Two fields: NOME, of CodigoCampoTipo 1 with code Empresa + 10 (800041), and ID, of
            // type 2 with code Empresa + 11 (800042).
            var tabela = new
            {
                CodigoTabelaVertical = Empresa + 2, Identificador = "TBL_H8", Descricao = "TABELA H8",
                CamposTabelaConfiguracao = new[] { new { Codigo = Empresa + 10, Identificador = "NOME", CodigoCampoTipo = 1 }, new { Codigo = Empresa + 11, Identificador = "ID", CodigoCampoTipo = 2 } }
            };

            Assert.True((bool)ServidorDadosApi.Post("Controle/Comando/SalvarTabelasVerticais", new { Aplicacao = new { Codigo = aplicacao, TabelasAplicacao = new[] { tabela } } }).Json()["IsSucesso"]);

            // The company's one application has one table. Its fields are searched for the one
            // stored as key (TipoCampoChaveRetorno 2), which must be 800042, the type-2 ID field.
            var campos = Assert.Single(Assert.Single(Aplicacoes(Empresa + 2))["ConfiguracaoAppTabela"])["ConfiguracaoAppTabelaCampo"];
            Assert.Equal(Empresa + 11, (int)Assert.Single(campos, c => (int)c["TipoCampoChaveRetorno"] == 2)["CodigoCampoTabelaVertical"]);
        }

        /// <summary>An operation-assistant configuration of the company, under an operation of its own.</summary>
        private static void ConfiguracaoAssistente(int codigo, int empresa, string operacao)
        {
            // The operation and its assistant configuration share one code; both get today's date
            // in their date columns and APAGADO "F".
            Dados.Linha("OPERACOES", "CODIGO", codigo, "DESCRICAO", operacao, "CODIGOEMPRESA", empresa, "APAGADO", "F",
                "HORARIOVERAO_SERVIDOR_INICIO", System.DateTime.Today, "HORARIOVERAO_SERVIDOR_FIM", System.DateTime.Today);
            Dados.Linha("OP_ASSIST_CONFIG", "CODIGO", codigo, "CODIGO_OPERACAO", codigo, "CODIGO_APP_INICIAL", 0, "CODIGO_EMPRESA", empresa,
                "DATA_INSERCAO", System.DateTime.Today, "DATA_ALTERACAO", System.DateTime.Today, "APAGADO", "F");
        }

        [Fact]
        public void AssistenteOperacao_ExcluirConfiguracao_HistoricoDizRemocao()
        {
            ConfiguracaoAssistente(Empresa + 20, Empresa, "OPERACAO H8 ASSISTENTE");
            // Empties the configuration's history, so the single value read afterwards is the one
            // written by this deletion.
            SiteTeste.Sql("delete from \"OP_ASSIST_CONFIG_HISTORICO\" where \"CODIGO_OP_ASSIST_CONFIG\" = @p0", Empresa + 20);

            Assert.True((bool)ServidorDadosApi.Post("Controle/Comando/ExcluirConfiguracao", new { Codigo = Empresa + 20, CodigoUsuario = 1 }).Json()["IsSucesso"]);

            // SiteTeste.Sql's result is compared with the text, so the history row must hold the
            // removal message.
            Assert.Equal("Remoção da configuração", SiteTeste.Sql("select \"ALTERACAO\" from \"OP_ASSIST_CONFIG_HISTORICO\" where \"CODIGO_OP_ASSIST_CONFIG\" = @p0", Empresa + 20));
        }

        [Fact]
        public void AssistenteOperacao_TelaConfiguracoesComFiltroSalvo_SoAsDoFiltro()
        {
            // Two configurations in company 2, the signed-in company, that differ only by
            // operation description so the filter can tell them apart.
            ConfiguracaoAssistente(Empresa + 21, 2, "OPERACAO H8 FILTRADA");
            ConfiguracaoAssistente(Empresa + 22, 2, "OPERACAO H8 OUTRA");
            try
            {
                // The filter is posted once and then applies to the later listing request, which
                // carries no filter of its own.
                var resposta = SiteTeste.Post("Configuracoes/AplicarFiltro", new System.Net.Http.StringContent(
                    "{\"Take\":100,\"TypeOrder\":\"Codigo\",\"ItensFiltro\":[{\"Nome\":\"DescricaoOperacao\",\"Pesquisa\":[\"OPERACAO H8 FILTRADA\"]}]}",
                    System.Text.Encoding.UTF8, "application/json"));
                Assert.Equal(System.Net.HttpStatusCode.OK, resposta.StatusCode);

                var lista = SiteTeste.Get("Configuracoes/CarregarConfiguracoes?take=100&skip=0&typeOrder=Codigo");
                Assert.Equal(System.Net.HttpStatusCode.OK, lista.StatusCode);
                var configuracoes = Newtonsoft.Json.Linq.JToken.Parse(lista.Texto())["Config"]["Data"];
                // Only Empresa + 21, whose operation matches the filter text, may be listed.
                Assert.Equal(Empresa + 21, (int)Assert.Single(configuracoes)["Codigo"]);
            }
            finally
            {
                // Clears the stored filter even on failure, so later listings on the screen are
                // not narrowed by it.
                SiteTeste.Get("Configuracoes/LimparFiltro?typeOrder=Codigo");
            }
        }
    }
}
