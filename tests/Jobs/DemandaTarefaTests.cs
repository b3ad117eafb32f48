using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;
using static Enterprise.Tests.Jobs.Dados;

namespace Enterprise.Tests.Jobs
{
    /// <summary>DemandaTarefa: demands and tasks (save, delete, send, detail, grid) and the field app's API.</summary>
    public class DemandaTarefaTests
    {
        private static void Demanda(int codigo) =>
            Linha("DEMANDAS", "CODIGO", codigo, "CODIGO_BAIRRO", Base + 1, "CODIGO_MACRO_SETOR", 0, "CODIGO_SETOR", 0, "CODIGO_REGIAO", 0,
                "CODIGO_TIPO_SERVICO", 0, "CODIGO_SUB_TIPO_SERVICO", 0, "CODIGO_RESPONSAVEL", 0, "QTD_APONTAMENTOS", 0, "CODIGO_EMPRESA", Base + 1, "CODIGO_FISCAL", 0, "STATUS", 3,
                "NOME_STATUS", "ABERTA", "OBSERVACAO", "DEMANDA H8", "PRIORIDADE", "BAIXA", "DATA_ABERTURA", DateTime.Today, "GUID", "H8" + codigo, "ORIGEM", "W");

        private static void Tarefa(int codigo, int status = 3) =>
            Linha("TAREFAS", "CODIGO", codigo, "CODIGO_BAIRRO", Base + 2, "CODIGO_MACRO_SETOR", 0, "CODIGO_SETOR", 0, "CODIGO_REGIAO", 0, "CODIGO_EQUIPE", 0, "CODIGO_EMPRESA", Base + 1, "CODIGO_FISCAL", 0, "STATUS", status,
                "NOME_STATUS", "AGENDADA", "OBSERVACAO", "TAREFA H8", "DATA_HORA_INICIO", DateTime.Today, "DATA_HORA_FIM", DateTime.Today.AddHours(8),
                "STATUS_AGENDAMENTO", "F", "GUID", "H8" + codigo, "QTD_APONTAMENTOS", 0);

        private static JToken TarefaDoBairro(int codigo) =>
            ServidorDadosApi.Get("DemandaTarefa/Consulta/CarregarTarefasPorBairro?codigoBairro=" + (Base + 2)).Json()
                .Children().FirstOrDefault(t => (int)t["Codigo"] == codigo);

        private static object CampoDemanda(string coluna, int codigo) =>
            Enterprise.Tests.Site.SiteTeste.Sql("select \"" + coluna + "\" from \"DEMANDAS\" where \"CODIGO\" = @p0", codigo);

        [Fact]
        public void Demandas_Excluir_CancelaADemanda()
        {
            Demanda(Base + 2);

            Assert.True((bool)ServidorDadosApi.Post("DemandaTarefa/Comando/ExcluirDemanda", new { CodigoDemanda = Base + 2 }).Json()["Sucesso"]);

            Assert.Equal("DELETADA", CampoDemanda("NOME_STATUS", Base + 2));
        }

        [Fact]
        public void Demandas_TelaExcluir_CancelaPeloServidorDeDados()
        {
            Demanda(Base + 5);

            var resposta = Telas.Json(Telas.Controller<Area.DemandaTarefa.Controllers.DemandaController>().ExcluirDemanda(Base + 5));

            Assert.True((bool)resposta["Sucesso"]);
            Assert.Equal("DELETADA", CampoDemanda("NOME_STATUS", Base + 5));
        }

        [Fact]
        public void Demandas_SalvarNova_GravaADemanda()
        {
            Apagar("DEMANDAS", "CODIGO_BAIRRO", Base + 3);
            var resposta = ServidorDadosApi.Post("DemandaTarefa/Comando/SalvarDemanda", new
            {
                CodigoUsuario = Base + 1,
                Demanda = new { CodigoBairro = Base + 3, CodigoEmpresa = Base + 1, Status = 3, Prioridade = "BAIXA", Observacao = "NOVA DEMANDA H8", DataAbertura = DateTime.Today, Origem = "W" }
            }).Json();

            Assert.True((bool)resposta["Sucesso"], (string)resposta["MensagemErro"]);
            Assert.Equal("NOVA DEMANDA H8", CampoDemanda("OBSERVACAO", (int)resposta["Objeto"]["Codigo"]));
        }

        [Fact]
        public void Tarefas_Excluir_SaiDasTarefasDoBairro()
        {
            Tarefa(Base + 1);
            Assert.NotNull(TarefaDoBairro(Base + 1));

            Assert.True((bool)ServidorDadosApi.Post("DemandaTarefa/Comando/ExcluirTarefa", new { CodigoTarefa = Base + 1 }).Json()["Sucesso"]);

            Assert.Null(TarefaDoBairro(Base + 1));
        }

        [Fact]
        public void Tarefas_Salvar_AlteraAObservacao()
        {
            Tarefa(Base + 2);
            var tarefa = (JObject)TarefaDoBairro(Base + 2);
            tarefa["Observacao"] = "TAREFA H8 ALTERADA";

            var resposta = ServidorDadosApi.Post("DemandaTarefa/Comando/SalvarTarefa", new { CodigoUsuario = Base + 1, Tarefa = tarefa }).Json();

            Assert.True((bool)resposta["Sucesso"], (string)resposta["MensagemErro"]);
            Assert.Equal("TAREFA H8 ALTERADA", (string)TarefaDoBairro(Base + 2)["Observacao"]);
        }

        [Fact]
        public void Tarefas_Enviar_AgendaComOFimInformado()
        {
            Tarefa(Base + 4);
            var fim = DateTime.Today.AddHours(10);

            Assert.True((bool)ServidorDadosApi.Post("DemandaTarefa/Comando/EnviarTarefas", new { Tarefas = new[] { new { Codigo = Base + 4, DataHoraFim = fim } } }).Json()["Sucesso"]);

            var tarefa = TarefaDoBairro(Base + 4);
            Assert.Equal("T", (string)tarefa["StatusAgendamento"]);
            Assert.Equal(fim, (DateTime)tarefa["DataHoraFim"]);
        }

        [Theory]
        [InlineData("Status/Post", System.Net.HttpStatusCode.Unauthorized)]
        [InlineData("DadosApoio/Get", System.Net.HttpStatusCode.Forbidden)]
        public void AppCampo_SemToken_Recusa(string acao, System.Net.HttpStatusCode recusa)
        {
            var resposta = acao.EndsWith("Post") ? ServidorDadosApi.Post("DemandaTarefa/" + acao, new { }) : ServidorDadosApi.Get("DemandaTarefa/" + acao);

            Assert.Equal(recusa, resposta.StatusCode);
        }
    }
}
