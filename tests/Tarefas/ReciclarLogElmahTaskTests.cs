using Elmah;
using Enterprise.Tests.ServidorDados;
using InfraEstrutura.Geral;
using InfraEstrutura.Ioc;
using System;
using System.Data.SQLite;
using System.Web.Http;
using Xunit;

namespace Enterprise.Tests.Tarefas
{
    /// <summary>
    /// The error log cleaning tasks, run once with the data server's container as the Web API's
    /// resolver, on an error of 30 days ago and one of now in the error log's store.
    /// </summary>
    public class ReciclarLogElmahTaskTests
    {
        [Fact]
        public void ReciclarLogElmahComum_ApagaOsErrosAntigosEGuardaOsNovos()
        {
            Reciclar(() => TarefaSemTimer.Criar<Area.Comum.Tasks.ReciclarLogElmahTask>().run(null));
        }

        [Fact]
        public void ReciclarLogElmahOperacao_ApagaOsErrosAntigosEGuardaOsNovos()
        {
            Reciclar(() => TarefaSemTimer.Criar<Dominio.Operacao.Tasks.ReciclarLogElmahTask>().run(null));
        }

        private static void Reciclar(Action tarefa)
        {
            GlobalConfiguration.Configuration.DependencyResolver = new IocContainer(ServidorDadosTeste.Container.Value);
            var log = ErrorLog.GetDefault(null);
            var antigo = log.Log(new Error(new Exception("h6 erro antigo")));
            var novo = log.Log(new Error(new Exception("h6 erro novo")));
            using (var contexto = new ContextoSqlite(log.ConnectionString))
                contexto.ExecuteSqlCommand("UPDATE Error SET TimeUtc = @time WHERE ErrorId = @id",
                    new SQLiteParameter("@time", DateTime.UtcNow.AddDays(-30)), new SQLiteParameter("@id", antigo));

            tarefa();

            Assert.Null(log.GetError(antigo));
            Assert.NotNull(log.GetError(novo));
        }
    }
}
