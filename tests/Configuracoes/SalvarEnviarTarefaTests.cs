using Enterprise.Tests.Site;
using Xunit;

namespace Enterprise.Tests.Configuracoes
{
    /// <summary>
    /// A new task saved and sent to its inspector in one call of the tasks screen.
    /// </summary>
    public class SalvarEnviarTarefaTests
    {
        [Fact]
        public void SalvarEnviarTarefa_EnviaATarefaNovaComOCodigoSalvo()
        {
            // With Codigo 0 asking for a new task, the note text is the only handle on this test's
            // row.
            SiteTeste.Sql("delete from tarefas where cast(observacao as varchar(40)) = 'Tarefa H6 enviada'");

            var resposta = SiteTeste.Post("DemandaTarefa/Tarefa/SalvarEnviarTarefa", "tarefas[0].Codigo", "0", "tarefas[0].CodigoMacroSetor", "600001",
                "tarefas[0].CodigoSetor", "600001", "tarefas[0].CodigoRegiao", "600001", "tarefas[0].CodigoBairro", "600001", "tarefas[0].CodigoFiscal", "600001",
                "tarefas[0].CodigoEquipe", "600001", "tarefas[0].DataHoraInicio", "2026-12-14 08:00", "tarefas[0].DataHoraFim", "2026-12-14 17:00",
                "tarefas[0].StatusAgendamento", "F", "tarefas[0].Observacao", "Tarefa H6 enviada").Texto();

            Assert.Contains("\"Sucesso\":true", resposta);
            // The task is sent with StatusAgendamento 'F' and must be stored as 'T', so sending
            // changes the status.
            Assert.Equal("T", SiteTeste.Sql("select status_agendamento from tarefas where cast(observacao as varchar(40)) = 'Tarefa H6 enviada'"));
        }
    }
}
