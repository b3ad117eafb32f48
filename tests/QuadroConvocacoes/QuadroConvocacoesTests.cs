using Contexto.Motoristas.Entidades;
using Dominio.Motoristas.Contratos.Dados;
using Dominio.Motoristas.Especificacao.Comandos;
using Dominio.Motoristas.ObjetoValor;
using Dominio.Motoristas.Tasks;
using Enterprise.Tests.ServidorDados;
using Enterprise.Tests.Site;
using Newtonsoft.Json.Linq;
using System;
using System.Linq;
using System.Net.Http;
using System.Text;
using Unity;
using Xunit;

namespace Enterprise.Tests.QuadroConvocacoes
{
    /// <summary>
    /// The summons board of company 2 (the signed-in user's), on rows of codes 300001.. : an operation, an alarm
    /// pattern (300011) with two alarm types that can summon (300001 FREADA, 300002 EXCESSO), and summons 300001
    /// with one link to each type.
    /// </summary>
    public class QuadroConvocacoesTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts from these rows.
        /// Dependent tables are cleared before the tables they refer to.
        /// </summary>
        public QuadroConvocacoesTests()
        {
            // Summons of driver '300002' in company 2 are also removed, because the task tests
            // create them with codes outside the 300000 range. The TIPOS_ALARMES_MOTORISTAS
            // inserts name no columns, so they follow the table's column order.
            foreach (var sql in new[] {
                "DELETE FROM VINCULOS_CONVOCACOES_ALARMES WHERE CODIGO BETWEEN 300000 AND 309999 OR CODIGO_ALARME BETWEEN 300000 AND 309999",
                "DELETE FROM CONVOCACOES_MOTORISTAS WHERE CODIGO BETWEEN 300000 AND 309999 OR CODIGO_EMPRESA = 2 AND MATRICULA_MOTORISTA = '300002'",
                "DELETE FROM PROCESSO_CONVOCACAO WHERE CODIGO BETWEEN 300000 AND 309999",
                "DELETE FROM VEICULOS_ALARMES WHERE CODIGO BETWEEN 300000 AND 309999",
                "DELETE FROM TIPOS_ALARMES_MOTORISTAS WHERE CODIGO_ALARME_EVENTO BETWEEN 300000 AND 309999",
                "DELETE FROM ALARMES_EVENTOS WHERE CODIGO BETWEEN 300000 AND 309999",
                "DELETE FROM DISPOSITIVOS_EVENTOS WHERE CODIGO BETWEEN 300000 AND 309999",
                "DELETE FROM ALARMES WHERE CODIGO BETWEEN 300000 AND 309999",
                "DELETE FROM OPERACOES WHERE CODIGO BETWEEN 300000 AND 309999",
                "INSERT INTO OPERACOES (CODIGO, DESCRICAO, CODIGOEMPRESA, APAGADO, HORARIOVERAO_SERVIDOR_INICIO, HORARIOVERAO_SERVIDOR_FIM) VALUES (300001, 'OPERACAO H3', 2, 'F', CURRENT_TIMESTAMP, CURRENT_TIMESTAMP)",
                "INSERT INTO ALARMES (CODIGO, DESCRICAO, CODIGOEMPRESA, APAGADO) VALUES (300011, 'PADRAO H3', 2, 'F')",
                "INSERT INTO DISPOSITIVOS_EVENTOS (CODIGO, DESCRICAO, APAGADO, INATIVO) VALUES (300001, 'EVENTO H3', 'F', 'F')",
                "INSERT INTO ALARMES_EVENTOS (CODIGO, CODIGOALARME, CODIGOEVENTO, ALARME, CODIGOTIPOUSUARIO, DESCRICAO_USUARIO, ATIVAR_TELEMETRIA, NOTIFICAR_RAST_GERAL, NOTIFICAR_RAST_SETORES) VALUES (300001, 300011, 300001, 1, NULL, 'FREADA H3', 'F', 'F', 'F')",
                "INSERT INTO ALARMES_EVENTOS (CODIGO, CODIGOALARME, CODIGOEVENTO, ALARME, CODIGOTIPOUSUARIO, DESCRICAO_USUARIO, ATIVAR_TELEMETRIA, NOTIFICAR_RAST_GERAL, NOTIFICAR_RAST_SETORES) VALUES (300002, 300011, 300001, 1, NULL, 'EXCESSO H3', 'F', 'F', 'F')",
                "INSERT INTO TIPOS_ALARMES_MOTORISTAS VALUES (300001, 'FREADA H3', 'T', 2, 300001, 'F')",
                "INSERT INTO TIPOS_ALARMES_MOTORISTAS VALUES (300002, 'EXCESSO H3', 'T', 2, 300001, 'F')",
                "INSERT INTO CONVOCACOES_MOTORISTAS (CODIGO, NOME_MOTORISTA, DATA_ABERTURA, NUMERO_OCORRENCIAS, STATUS, CODIGO_EMPRESA, MATRICULA_MOTORISTA, FINALIZADO) VALUES (300001, 'MOTORISTA H3', CURRENT_TIMESTAMP, 2, 'V', 2, '300001', 'F')",
                "INSERT INTO VINCULOS_CONVOCACOES_ALARMES (CODIGO, CODIGO_CONVOCACAO, CODIGO_ALARME_EVENTO, DATA_ALARME, OCORRENCIA, REINCIDENTE, STATUS, CODIGO_EMPRESA, CODIGO_ALARME, APAGADO, CODIGO_OPERACAO_VEICULO, CODIGO_VEICULO) VALUES (300001, 300001, 300001, CURRENT_TIMESTAMP, 'FREADA H3', 1, 'F', 2, 300011, 'F', 300001, 300001)",
                "INSERT INTO VINCULOS_CONVOCACOES_ALARMES (CODIGO, CODIGO_CONVOCACAO, CODIGO_ALARME_EVENTO, DATA_ALARME, OCORRENCIA, REINCIDENTE, STATUS, CODIGO_EMPRESA, CODIGO_ALARME, APAGADO, CODIGO_OPERACAO_VEICULO, CODIGO_VEICULO) VALUES (300002, 300001, 300002, CURRENT_TIMESTAMP, 'EXCESSO H3', 1, 'F', 2, 300012, 'F', 300001, 300001)" })
                SiteTeste.Sql(sql);
        }

        [Fact]
        public void FiltroConvocacaoMotoristas_ListaCadaConvocacaoUmaVez()
        {
            // Summons 300001 has two links. It must still appear once, not once per link.
            var filtro = ServidorDadosTeste.Container.Value.Resolve<IMotoristaConsultaServidoDados>().CarregarConvocacoesFiltro(new FiltroConvocacao(2, 1705));

            Assert.Equal(1, filtro.ListaConvocacoes.Count(c => c.Codigo == 300001));
        }

        [Fact]
        public void SalvarAlarmesPassiveisConvocacao_DesmarcaOTipoDeAlarmeDaArvore()
        {
            // The top node with value "300001" has a single dependent, pattern 300011, and the
            // alarm types sit below that pattern.
            var arvore = ServidorDadosTeste.Container.Value.Resolve<IMotoristaConsultaServidoDados>().CarregarTiposAlarmesMotorista(2);
            var padrao = arvore.Single(o => o.Value == "300001").Dependentes.Single();
            var freada = padrao.Dependentes.Single(t => t.Text == "FREADA H3");
            Assert.Equal("300011", padrao.Value);
            // Only FREADA is unselected and sent. EXCESSO is not sent, so it must keep its 'T'.
            freada.Selected = false;

            var resposta = ServidorDadosTeste.Container.Value.Resolve<IMotoristaComandoServicoDados>()
                .SalvarAlarmesPassiveisConvocacao(new SalvarAlarmesPassiveisConvocacaoComando(1705, new[] { freada }));

            Assert.True(resposta.Sucesso, resposta.MensagemErro);
            Assert.Equal("F", SiteTeste.Sql("SELECT PERMITIR_CONVOCACAO FROM TIPOS_ALARMES_MOTORISTAS WHERE CODIGO_ALARME_EVENTO = 300001"));
            Assert.Equal("T", SiteTeste.Sql("SELECT PERMITIR_CONVOCACAO FROM TIPOS_ALARMES_MOTORISTAS WHERE CODIGO_ALARME_EVENTO = 300002"));
        }

        [Fact]
        public void AnexosConvocacao_DownloadDevolveOArquivoEAExclusaoOApaga()
        {
            // The Guid makes the content differ on each run, so a file left by an earlier run
            // cannot pass the comparison.
            var conteudo = Encoding.UTF8.GetBytes("termo da convocacao 300001 " + Guid.NewGuid());
            var formulario = new MultipartFormDataContent { { new StringContent("300001"), "codigo" }, { new ByteArrayContent(conteudo), "arquivo", "termo300001.pdf" } };
            Assert.Contains("\"Sucesso\":true", SiteTeste.Post("QuadroConvocacoes/QuadroConvocacoes/SalvarAnexosConvocacao", formulario).Texto());
            // The stored name is "conv_" plus the summons code, "_" and the sent file name:
            // conv_300001_termo300001.pdf.
            const string download = "QuadroConvocacoes/QuadroConvocacoes/Download?nome=conv_300001_termo300001.pdf";
            Assert.Equal(conteudo, SiteTeste.Get(download).Content.ReadAsByteArrayAsync().Result);

            // Takes the last listed attachment, expected to be the one just sent; its code and
            // name identify it for deletion.
            var anexo = JArray.Parse(SiteTeste.Get("QuadroConvocacoes/QuadroConvocacoes/CarregarAnexosConvocacao?codigoConvocacao=300001").Texto()).Last();
            Assert.Contains("\"Sucesso\":true", SiteTeste.Post("QuadroConvocacoes/QuadroConvocacoes/DeletaAnexoConvocacao",
                "codigo", (string)anexo["Codigo"], "nome", (string)anexo["NomeArquivo"]).Texto());
            // After deletion the download answers with an empty body.
            Assert.Empty(SiteTeste.Get(download).Content.ReadAsByteArrayAsync().Result);
        }

        [Fact]
        public void TaskProcessoConvocacao_GeraAConvocacaoComOVinculoDoAlarmePendente()
        {
            // Pending alarm of type 300002 (EXCESSO, which may summon) for driver '300002'. One
            // run must create the summons, link the alarm to it, and remove the process row.
            SiteTeste.Sql("INSERT INTO VEICULOS_ALARMES (CODIGO, CODIGOVEICULO, CODIGOALARMEEVENTO, CODIGOEMPRESA, DATAHORA_ALARME, STATUS, ESTORNADO, MOTORISTA, NAOTELEMETRIA) VALUES (300001, 300001, 300002, 2, CURRENT_TIMESTAMP, 'F', 'F', '300002', 'F')");
            SiteTeste.Sql("INSERT INTO PROCESSO_CONVOCACAO (CODIGO, CODIGO_ALARME, PROCESSANDO) VALUES (300001, 300001, 'F')");

            TaskProcessoConvocacao.CreateInstance(ServidorDadosTeste.Container.Value.Resolve<IMotoristaComandoServicoDados>()).run(null);

            var convocacao = SiteTeste.Sql("SELECT CODIGO FROM CONVOCACOES_MOTORISTAS WHERE CODIGO_EMPRESA = 2 AND MATRICULA_MOTORISTA = '300002'");
            Assert.NotNull(convocacao);
            Assert.Equal(convocacao, SiteTeste.Sql("SELECT CODIGO_CONVOCACAO FROM VINCULOS_CONVOCACOES_ALARMES WHERE CODIGO_ALARME = 300001"));
            Assert.Null(SiteTeste.Sql("SELECT CODIGO FROM PROCESSO_CONVOCACAO WHERE CODIGO = 300001"));
        }

        [Fact]
        public void TaskProcessoConvocacao_VinculaNaRodadaSeguinteOAlarmeQueGanhouMotorista()
        {
            // This alarm has no driver. The first run must leave its process row in place for a
            // later run.
            SiteTeste.Sql("INSERT INTO VEICULOS_ALARMES (CODIGO, CODIGOVEICULO, CODIGOALARMEEVENTO, CODIGOEMPRESA, DATAHORA_ALARME, STATUS, ESTORNADO, NAOTELEMETRIA) VALUES (300002, 300001, 300002, 2, CURRENT_TIMESTAMP, 'F', 'F', 'F')");
            SiteTeste.Sql("INSERT INTO PROCESSO_CONVOCACAO (CODIGO, CODIGO_ALARME, PROCESSANDO) VALUES (300002, 300002, 'F')");
            var tarefa = TaskProcessoConvocacao.CreateInstance(ServidorDadosTeste.Container.Value.Resolve<IMotoristaComandoServicoDados>());
            tarefa.run(null);
            Assert.NotNull(SiteTeste.Sql("SELECT CODIGO FROM PROCESSO_CONVOCACAO WHERE CODIGO = 300002"));

            // The same task instance runs again once the driver is set, and only then links the
            // alarm and removes the row.
            SiteTeste.Sql("UPDATE VEICULOS_ALARMES SET MOTORISTA = '300002' WHERE CODIGO = 300002");
            tarefa.run(null);

            Assert.NotNull(SiteTeste.Sql("SELECT CODIGO_CONVOCACAO FROM VINCULOS_CONVOCACOES_ALARMES WHERE CODIGO_ALARME = 300002"));
            Assert.Null(SiteTeste.Sql("SELECT CODIGO FROM PROCESSO_CONVOCACAO WHERE CODIGO = 300002"));
        }
    }
}
