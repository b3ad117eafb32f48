using System.Linq;
using System.Net;
using Enterprise.Tests.Site;
using Xunit;

namespace Enterprise.Tests.Operacao
{
    /// <summary>
    /// The Operacao screens on the running data server, signed in as the sign-in stand-in's user.
    /// </summary>
    [Collection("DadosOperacao")]
    public class OperacaoTests
    {
        [Fact]
        public void ListaExclusao_Index_AbreATelaPelaRotaDaArea()
        {
            var resposta = SiteTeste.Get("Operacao/ListaExclusao/Index");

            Assert.Equal(HttpStatusCode.OK, resposta.StatusCode);
            Assert.Contains("Lista de exclusão", resposta.Texto());
        }

        [Fact]
        public void Historico_BuscarPorPeriodo_DevolveOsPontosDoPeriodo()
        {
            // The rows must be in place before the query, or the period has no points to return.
            DadosOperacaoTeste.Inserir();

            // The period runs from 2026-12-10 to 2026-12-11, 00:00 to 23:00, so it covers all
            // three seeded points.
            var texto = SiteTeste.Get("Operacao/Historico/BuscarPor?veiculo=" + DadosOperacaoTeste.Veiculo
                + "&buscarPor=periodo&arg1=2026-12-10&arg2=2026-12-11&arg3=00:00&arg4=23:00&extraTempo=true&fcv=0").Texto();

            Assert.StartsWith("[", texto);
            Assert.Contains("\"Ponto\"", texto);
        }

        [Fact]
        public void Historico_ContextoPorFcv_FcvDesconhecidaDevolveVazio()
        {
            // 299999 is outside every seeded code. The action must answer OK with an empty body
            // rather than fail.
            var resposta = SiteTeste.Get("Operacao/Historico/ContextoPorFcv?pFcv=299999&terminalInicial=1&terminalFinal=2");

            Assert.Equal(HttpStatusCode.OK, resposta.StatusCode);
            Assert.Equal(string.Empty, resposta.Texto());
        }

        [Fact]
        public void Detalhes_AprovarEFinalizar_AlarmeOuFcvDesconhecidosNaoSaoDadosComoGravados()
        {
            // For unknown codes, approval answers "false" and finishing the alarm shows the error
            // message instead of a success.
            Assert.Equal("false", SiteTeste.Get("Operacao/Detalhes/AprovarFCV?codigo=299999").Texto());

            var resposta = SiteTeste.Post("Operacao/Detalhes/FinalizarAlarme", "CodigoAlarme", "299999", "CodigoFCv", "299999",
                "TipoAlarme", "QuebraSequencia", "JustificativaSelecionada", "0", "JustificativaInvalidacaoSelecionada", "0",
                "Status", "T", "StatusSelecionado", "T", "Observacao", "teste", "Edicao", "false");

            Assert.Contains("Erro ao tratar alarme!", resposta.Texto());
        }

        [Fact]
        public void Detalhes_Index_AbreComOUsuarioDoLogin()
        {
            // With fcv=0 there is no sheet, yet the page must still open for the signed-in user.
            var resposta = SiteTeste.Get("Operacao/Detalhes/Index?fcv=0");

            Assert.Equal(HttpStatusCode.OK, resposta.StatusCode);
            Assert.Contains("Detalhes da FCV", resposta.Texto());
        }

        /// <summary>A sheet's line listed twice is shown once.</summary>
        [Fact]
        public void LinhasDaFcv_MesmaLinhaRepetida_FicaUmaSo()
        {
            var linhas = new[] { new Dominio.Operacao.ObjetoValor.LinhaDE { Codigo = 5 }, new Dominio.Operacao.ObjetoValor.LinhaDE { Codigo = 5 } };

            // The comparer merges the two rows by their equal Codigo; Distinct with it must leave
            // exactly one.
            Assert.Single(linhas.Distinct(Dominio.Operacao.Especificacao.Comparador.ComparadorLinhaDE.Instance));
        }
    }
}
