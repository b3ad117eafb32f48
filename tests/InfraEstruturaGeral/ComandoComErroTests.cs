using Dominio.EditorRotas.Comandos;
using Elmah;
using Enterprise.Tests.Jobs;
using Enterprise.Tests.ServidorDados;
using InfraEstrutura.BarramentoComando.Contratos;
using System;
using System.Collections.Generic;
using System.IO;
using System.Web;
using Unity;
using Xunit;

namespace Enterprise.Tests.InfraEstruturaGeral
{
    /// <summary>
    /// A command whose handler fails inside its transaction, sent through the data server's command bus during a
    /// request (so the error goes to the error log): the log keeps the handler's own error, and the next command saves.
    /// </summary>
    [Collection("BarramentoDados")]
    public class ComandoComErroTests
    {
        [Fact]
        public void ComandoQueFalhaNoEscopo_GuardaOProprioErroEOSeguinteGrava()
        {
            var inicio = DateTime.Now.AddSeconds(-1);
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://localhost/", ""), new HttpResponse(new StringWriter()));
            try
            {
                // the temporary route does not exist: the handler fails on it
                var resposta = ServidorDadosTeste.Container.Value.Resolve<IBarramentoComando>()
                    .EnviarComandoGenerico(new AtivarSetorRotaComando(799999, true, 1, 1, DateTime.Today));
                Assert.False(resposta.IsSucesso);
            }
            finally
            {
                HttpContext.Current = null;
            }

            var erros = new List<ErrorLogEntry>();
            ErrorLog.GetDefault(null).GetErrors(0, 20, erros);
            Assert.Contains(erros, e => e.Error.Time >= inicio && e.Error.Detail.Contains("AtivarSetorRotaManipulacaoComando.ExecutarComando"));
            var pasta = ServidorDadosApi.Post("Autenticador/Comando/SalvarPasta", new { PastaAutenticador = new { CodigoUsuarioAutenticador = 0, Descricao = "Pasta A" } }).Json();
            Assert.True((bool)pasta["Sucesso"]);
        }
    }
}
