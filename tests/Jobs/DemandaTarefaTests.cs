/*
 * Exercises the demand-and-task commands and queries through the data server's HTTP API, the
 * site's screen controllers and pages, and the field app's API, checking results by reading rows
 * back. Each test seeds its own rows with Dados.Linha, which deletes a row of the same code before
 * inserting it, so the codes Base + n and Grupo + n mark this file's data and let tests run again.
 * Every task seeded by Tarefa sits in neighbourhood Base + 2, which TarefaDoBairro queries. The
 * report tests share the vertical-table setup built by TabelasVerticais. Screen tests act as the
 * signed-in user and temporarily widen that user's neighbourhood access, restoring it afterwards.
 */
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using Enterprise.Tests.Site;
using Xunit;
using static Enterprise.Tests.Jobs.Dados;

namespace Enterprise.Tests.Jobs
{
    /// <summary>DemandaTarefa: demands and tasks (save, delete, send, detail, photos, reports) and the field app's API.</summary>
    public class DemandaTarefaTests
    {
        /// <summary>
        /// A demand of the given code in neighbourhood Base + 1 with status 3 "ABERTA" and
        /// observation "DEMANDA H8"; its other codes are 0, and its GUID is "H8" followed by the
        /// code, so each demand's GUID differs.
        /// </summary>
        private static void Demanda(int codigo, int empresa = Base + 1) =>
            Linha("DEMANDAS", "CODIGO", codigo, "CODIGO_BAIRRO", Base + 1, "CODIGO_MACRO_SETOR", 0, "CODIGO_SETOR", 0, "CODIGO_REGIAO", 0,
                "CODIGO_TIPO_SERVICO", 0, "CODIGO_SUB_TIPO_SERVICO", 0, "CODIGO_RESPONSAVEL", 0, "QTD_APONTAMENTOS", 0, "CODIGO_EMPRESA", empresa, "CODIGO_FISCAL", 0, "STATUS", 3,
                "NOME_STATUS", "ABERTA", "OBSERVACAO", "DEMANDA H8", "PRIORIDADE", "BAIXA", "DATA_ABERTURA", DateTime.Today, "GUID", "H8" + codigo, "ORIGEM", "W");

        /// <summary>
        /// A task in neighbourhood Base + 2, the one TarefaDoBairro lists, running from midnight to
        /// 8:00 today with STATUS_AGENDAMENTO "F"; callers may override its status and company.
        /// </summary>
        private static void Tarefa(int codigo, int status = 3, int empresa = Base + 1) =>
            Linha("TAREFAS", "CODIGO", codigo, "CODIGO_BAIRRO", Base + 2, "CODIGO_MACRO_SETOR", 0, "CODIGO_SETOR", 0, "CODIGO_REGIAO", 0, "CODIGO_EQUIPE", 0, "CODIGO_EMPRESA", empresa, "CODIGO_FISCAL", 0, "STATUS", status,
                "NOME_STATUS", "AGENDADA", "OBSERVACAO", "TAREFA H8", "DATA_HORA_INICIO", DateTime.Today, "DATA_HORA_FIM", DateTime.Today.AddHours(8),
                "STATUS_AGENDAMENTO", "F", "GUID", "H8" + codigo, "QTD_APONTAMENTOS", 0);

        /// <summary>A demand with one time entry (same code) and its photos.</summary>
        private static void DemandaComFotos(int codigo, params int[] fotos)
        {
            Demanda(codigo);
            // The single time entry takes the demand's own code, so DemandaComFotos(800006, ...)
            // creates both demand 800006 and entry 800006.
            Linha("DEMANDAS_APONTAMENTOS", "CODIGO", codigo, "CODIGO_DEMANDA", codigo, "DATA", DateTime.Today, "CODIGO_TIPO_SERVICO", 0, "CODIGO_SUB_TIPO_SERVICO", 0,
                "STATUS", 3, "CODIGO_FISCAL", 0, "ENDERECO_PROSPECTADO", 0, "GUID", "H8A" + codigo);
            // Each photo is linked to that entry and starts with RELATORIO 0, the value that the
            // visibility toggle changes.
            foreach (var foto in fotos)
                Linha("DEMANDAS_APONTAMENTOS_FOTOS", "CODIGO", foto, "DATA", DateTime.Today, "CODIGO_APONTAMENTO_DEMANDA", codigo, "URL", "h8-" + foto + ".jpg", "LATITUDE", 0, "LONGITUDE", 0,
                    "CODIGO_TIPO_SERVICO", 0, "CODIGO_SUB_TIPO_SERVICO", 0, "ENDERECO_PROSPECTADO", 0, "RELATORIO", 0);
        }

        /// <summary>Company, group and code of the reports' rows.</summary>
        private const int Grupo = Base + 12;

        /// <summary>
        /// The company's field-app configuration (APL_SDT) with one group (Grupo) in each vertical table the reports
        /// join: a key field holding Grupo and a text field describing it ("TBL_BAI H8").
        /// </summary>
        private static void TabelasVerticais()
        {
            // The company Grupo's application named "APL_SDT"; the table rows below hang off it
            // through CODIGO_CONFIG_APP.
            Linha("CONFIG_APP", "CODIGO", Grupo, "NOME_APLICATIVO", "APL_SDT", "CODIGO_EMPRESA", Grupo);
            var tabelas = new[] { "TBL_MAC", "TBL_REG", "TBL_SET", "TBL_BAI", "TBL_EQU", "TBL_TSE", "TBL_SUB", "TBL_UNM" };
            for (var i = 0; i < tabelas.Length; i++)
            {
                // Codes per table i are: table Base + 100 + i, key field Base + 110 + 2i, and
                // return field one above that. For TBL_BAI (i = 3) that gives 800103, 800116 and
                // 800117, so no two tables share a field code.
                int tabela = Base + 100 + i, chave = Base + 110 + 2 * i, retorno = chave + 1;
                Linha("CONFIG_APP_TABELAS", "CODIGO", tabela, "CODIGO_TABELAS_VERTICAIS", tabela, "IDENTIFICADOR", tabelas[i], "CODIGO_CONFIG_APP", Grupo);
                // Key field (TIPO_CAMPO_CHAVE_RETORNO 2) and return field (1) of the table; each
                // field's own code is reused as its vertical-table field code.
                Linha("CONFIG_APP_TABELAS_CAMPOS", "CODIGO", chave, "CODIGO_CONFIG_APP_TABELA", tabela, "CODIGO_CAMPO_TABELA_VERTICAL", chave, "TIPO_CAMPO_CHAVE_RETORNO", 2, "TIPO_CAMPO_TABELA_VERTICAL", 0);
                Linha("CONFIG_APP_TABELAS_CAMPOS", "CODIGO", retorno, "CODIGO_CONFIG_APP_TABELA", tabela, "CODIGO_CAMPO_TABELA_VERTICAL", retorno, "TIPO_CAMPO_CHAVE_RETORNO", 1, "TIPO_CAMPO_TABELA_VERTICAL", 1);
                // The group's key value is Grupo itself and its return value is the table name
                // plus " H8". A record whose vertical codes are all Grupo therefore resolves to
                // texts such as "TBL_BAI H8".
                Linha("TAB_VERT_REPOSITORIO", "CODIGO", chave, "CODIGO_GRUPO", Grupo, "APAGADO", "F", "VALOR_INTEIRO", Grupo, "CODIGO_CAMPO", chave, "CODIGO_TABELA", tabela);
                Linha("TAB_VERT_REPOSITORIO", "CODIGO", retorno, "CODIGO_GRUPO", Grupo, "APAGADO", "F", "VALOR_STRING", tabelas[i] + " H8", "CODIGO_CAMPO", retorno, "CODIGO_TABELA", tabela);
            }
        }

        /// <summary>
        /// Demand Grupo of company Grupo whose neighbourhood, sectors, region, service types and
        /// responsible user all point at Grupo, so the reports can resolve each of them through the
        /// vertical tables and USUARIOS.
        /// </summary>
        private static void DemandaDoRelatorio()
        {
            TabelasVerticais();
            Linha("USUARIOS", "CODIGO", Grupo, "NOME", "RESPONSAVEL H8", "CODIGOEMPRESA", Grupo, "NIVEL_ACESSO", 0, "APAGADO", "F");
            Linha("DEMANDAS", "CODIGO", Grupo, "CODIGO_BAIRRO", Grupo, "CODIGO_MACRO_SETOR", Grupo, "CODIGO_SETOR", Grupo, "CODIGO_REGIAO", Grupo, "CODIGO_TIPO_SERVICO", Grupo,
                "CODIGO_SUB_TIPO_SERVICO", Grupo, "CODIGO_RESPONSAVEL", Grupo, "QTD_APONTAMENTOS", 0, "CODIGO_EMPRESA", Grupo, "CODIGO_FISCAL", 0, "STATUS", 3, "NOME_STATUS", "ABERTA",
                "PRIORIDADE", "BAIXA", "DATA_ABERTURA", DateTime.Today, "ORIGEM", "W", "LATITUDE", -23500000, "LONGITUDE", -46600000);
        }

        /// <summary>
        /// Looks a task up in the listing of neighbourhood Base + 2, where every Tarefa row goes;
        /// null means it is no longer listed.
        /// </summary>
        private static JToken TarefaDoBairro(int codigo) =>
            ServidorDadosApi.Get("DemandaTarefa/Consulta/CarregarTarefasPorBairro?codigoBairro=" + (Base + 2)).Json()
                .Children().FirstOrDefault(t => (int)t["Codigo"] == codigo);

        /// <summary>
        /// Reads one column of a demand straight from the database rather than through the API
        /// under test.
        /// </summary>
        private static object CampoDemanda(string coluna, int codigo) =>
            SiteTeste.Sql("select \"" + coluna + "\" from \"DEMANDAS\" where \"CODIGO\" = @p0", codigo);

        /// <summary>Runs a screen's step with the signed-in user given access to the tasks' neighbourhood (Base + 2).</summary>
        private static void ComAcessoAoBairroDasTarefas(Action passo)
        {
            // The signed-in user object is changed in place and shared by later steps, so its
            // original list is kept and put back in finally.
            var usuario = (global::InfraEstrutura.Acesso.UsuarioMembership)System.Web.Security.Membership.GetUser();
            var niveis = usuario.NivelAcessoBairros;
            // A new list copies the existing grants and adds neighbourhood Base + 2, so the
            // original list object is not altered.
            usuario.NivelAcessoBairros = new System.Collections.Generic.List<global::Contexto.DemandaTarefa.ObjetoValor.ControleAcesso.NivelAcessoBairro>(niveis)
                { new global::Contexto.DemandaTarefa.ObjetoValor.ControleAcesso.NivelAcessoBairro { CodigoBairro = Base + 2 } };
            try { passo(); }
            finally { usuario.NivelAcessoBairros = niveis; }
        }

        [Fact]
        public void Demandas_Excluir_CancelaADemanda()
        {
            Demanda(Base + 2);

            Assert.True((bool)ServidorDadosApi.Post("DemandaTarefa/Comando/ExcluirDemanda", new { CodigoDemanda = Base + 2 }).Json()["Sucesso"]);

            // Deletion changes the status instead of removing the row: the row stays, with
            // NOME_STATUS "DELETADA".
            Assert.Equal("DELETADA", CampoDemanda("NOME_STATUS", Base + 2));
        }

        [Fact]
        public void Demandas_TelaExcluir_CancelaPeloServidorDeDados()
        {
            // a demand of the signed-in company (2), in a neighbourhood the user has access to
            Demanda(Base + 5, 2);
            var tela = Telas.Controller<Area.DemandaTarefa.Controllers.DemandaController>();
            var usuario = (global::InfraEstrutura.Acesso.UsuarioMembership)System.Web.Security.Membership.GetUser();
            var niveis = usuario.NivelAcessoBairros;
            // The same grant as ComAcessoAoBairroDasTarefas, but for neighbourhood Base + 1, where
            // Demanda puts its demands.
            usuario.NivelAcessoBairros = new System.Collections.Generic.List<global::Contexto.DemandaTarefa.ObjetoValor.ControleAcesso.NivelAcessoBairro>(niveis)
                { new global::Contexto.DemandaTarefa.ObjetoValor.ControleAcesso.NivelAcessoBairro { CodigoBairro = Base + 1 } };
            try
            {
                var resposta = Telas.Json(tela.ExcluirDemanda(Base + 5));

                Assert.True((bool)resposta["Sucesso"]);
                Assert.Equal("DELETADA", CampoDemanda("NOME_STATUS", Base + 5));
            }
            finally
            {
                usuario.NivelAcessoBairros = niveis;
            }
        }

        [Fact]
        public void Demandas_SalvarNova_GravaADemanda()
        {
            // Removes any demand left in neighbourhood Base + 3 by earlier runs, since each save
            // creates a new code.
            Apagar("DEMANDAS", "CODIGO_BAIRRO", Base + 3);
            var resposta = ServidorDadosApi.Post("DemandaTarefa/Comando/SalvarDemanda", new
            {
                CodigoUsuario = Base + 1,
                Demanda = new { CodigoBairro = Base + 3, CodigoEmpresa = Base + 1, Status = 3, Prioridade = "BAIXA", Observacao = "NOVA DEMANDA H8", DataAbertura = DateTime.Today, Origem = "W" }
            }).Json();

            // The server's error message is shown if the save fails.
            Assert.True((bool)resposta["Sucesso"], (string)resposta["MensagemErro"]);
            // The new code comes from the response's Objeto and is used to read the stored
            // observation back.
            Assert.Equal("NOVA DEMANDA H8", CampoDemanda("OBSERVACAO", (int)resposta["Objeto"]["Codigo"]));
        }

        [Fact]
        public void Tarefas_Excluir_SaiDasTarefasDoBairro()
        {
            Tarefa(Base + 1);
            // Checked before deleting, so the Null afterwards means the task left the listing
            // rather than that it was never seeded.
            Assert.NotNull(TarefaDoBairro(Base + 1));

            Assert.True((bool)ServidorDadosApi.Post("DemandaTarefa/Comando/ExcluirTarefa", new { CodigoTarefa = Base + 1 }).Json()["Sucesso"]);

            Assert.Null(TarefaDoBairro(Base + 1));
        }

        [Fact]
        public void Tarefas_TelaExcluir_SoExcluiTarefaDaEmpresa()
        {
            // a task of the signed-in company (2) and one of another company, in the same neighbourhood
            Tarefa(Base + 5, empresa: 2);
            // Task Base + 6 keeps the default company, Base + 1.
            Tarefa(Base + 6);
            var tela = Telas.Controller<Area.DemandaTarefa.Controllers.TarefaController>();
            ComAcessoAoBairroDasTarefas(() =>
            {
                // For the other company's task, the screen returns an empty string instead of a
                // JSON result.
                Assert.Equal(string.Empty, tela.ExcluirTarefa(Base + 6));
                Assert.True((bool)Telas.Json(tela.ExcluirTarefa(Base + 5))["Sucesso"]);
            });

            // The refused task must still be listed, and the own-company one must be gone.
            Assert.NotNull(TarefaDoBairro(Base + 6));
            Assert.Null(TarefaDoBairro(Base + 5));
        }

        [Fact]
        public void Tarefas_TelaDetalhesBairro_SoTrazTarefasDaEmpresa()
        {
            Tarefa(Base + 7, empresa: 2);
            Tarefa(Base + 8);
            var tela = Telas.Controller<Area.DemandaTarefa.Controllers.TarefaController>();
            JToken detalhes = null;
            // The details are read inside the access scope; assigning them to a variable outside
            // the lambda lets them be checked after the grant is undone.
            ComAcessoAoBairroDasTarefas(() => detalhes = Telas.Json(tela.CarregarDetalhesBairro(Base + 2, 0)));

            // Base + 7 belongs to company 2 and Base + 8 to Base + 1. Both sit in the same
            // neighbourhood, so only the company filter separates them.
            var codigos = detalhes["Tarefas"].Select(t => (int)t["Codigo"]).ToList();
            Assert.Contains(Base + 7, codigos);
            Assert.DoesNotContain(Base + 8, codigos);
        }

        [Fact]
        public void Tarefas_Grid_SoAsAbertasDaEmpresa()
        {
            TabelasVerticais();
            // Two open tasks on the Grupo vertical codes: Grupo + 20 in company Grupo and Grupo +
            // 21 in company Base + 1; only the first may be listed for company Grupo.
            foreach (var (codigo, empresa) in new[] { (Grupo + 20, Grupo), (Grupo + 21, Base + 1) })
                Linha("TAREFAS", "CODIGO", codigo, "CODIGO_BAIRRO", Grupo, "CODIGO_MACRO_SETOR", Grupo, "CODIGO_SETOR", Grupo, "CODIGO_REGIAO", Grupo, "CODIGO_EQUIPE", Grupo,
                    "CODIGO_EMPRESA", empresa, "CODIGO_FISCAL", 0, "STATUS", 3, "NOME_STATUS", "AGENDADA", "DATA_HORA_INICIO", DateTime.Today, "STATUS_AGENDAMENTO", "F", "QTD_APONTAMENTOS", 0);

            var codigos = ServidorDadosApi.Get("DemandaTarefa/Consulta/CarregarTarefas?codigoEmpresa=" + Grupo).Json().Select(t => (int)t["Codigo"]).ToList();

            Assert.Contains(Grupo + 20, codigos);
            Assert.DoesNotContain(Grupo + 21, codigos);
        }

        [Fact]
        public void Tarefas_Historico_BairroQueNaoExisteMaisNaoDerrubaOHistorico()
        {
            TabelasVerticais();
            Linha("USUARIOS", "CODIGO", Grupo, "NOME", "RESPONSAVEL H8", "CODIGOEMPRESA", Grupo, "NIVEL_ACESSO", 0, "APAGADO", "F");
            // A log entry for task Grupo by user Grupo. Its one change moves CodigoBairro from
            // Grupo + 99, a group no repository row has, to Grupo, which does resolve.
            Linha("DEMANDA_TAREFA_LOG", "CODIGO", Grupo, "CODIGO_TAREFA", Grupo, "DATAHORA", DateTime.Today, "CODIGO_USUARIO", Grupo);
            Linha("DEMANDA_TAREFA_LOG_ALTERACOES", "CODIGO", Grupo, "CODIGO_DEMANDA_TAREFA_LOG", Grupo, "CAMPO", "CodigoBairro", "VALOR_ANTERIOR", (Grupo + 99).ToString(), "VALOR_ATUAL", Grupo.ToString());

            var historico = ServidorDadosApi.Get("DemandaTarefa/Consulta/CarregarHistoricoAlteracoesTarefa?codigoTarefa=" + Grupo + "&codigoEmpresa=" + Grupo).Json();

            // The history still returns its one entry and one change, with the current
            // neighbourhood named "TBL_BAI H8".
            Assert.Equal("TBL_BAI H8", (string)Assert.Single(Assert.Single(historico)["Alteracoes"])["ValorAtual"]);
        }

        [Fact]
        public void Tarefas_Salvar_AlteraAObservacao()
        {
            Tarefa(Base + 2);
            // The task is fetched as the listing returns it, then posted back whole with only
            // Observacao changed.
            var tarefa = (JObject)TarefaDoBairro(Base + 2);
            tarefa["Observacao"] = "TAREFA H8 ALTERADA";

            var resposta = ServidorDadosApi.Post("DemandaTarefa/Comando/SalvarTarefa", new { CodigoUsuario = Base + 1, Tarefa = tarefa }).Json();

            Assert.True((bool)resposta["Sucesso"], (string)resposta["MensagemErro"]);
            Assert.Equal("TAREFA H8 ALTERADA", (string)TarefaDoBairro(Base + 2)["Observacao"]);
        }

        /// <summary>A save that fails after the measurements were written leaves the task and its measurements as they were.</summary>
        [Fact]
        public void Tarefas_SalvarQueFalhaDepoisDosApontamentos_NaoGravaNada()
        {
            Tarefa(Base + 13);
            // Task Base + 13 gets one measurement entry and one collaborator, all with code Base +
            // 13, holding the values that the failed save must leave untouched.
            Linha("TAREFAS_APONTAMENTOS", "CODIGO", Base + 13, "CODIGO_TAREFA", Base + 13, "CODIGO_MACRO_SETOR", 0, "CODIGO_SETOR", 0, "CODIGO_REGIAO", 0, "CODIGO_BAIRRO", Base + 2,
                "DATA", DateTime.Today, "STATUS", 3, "CODIGO_TIPO_SERVICO", 0, "CODIGO_SUB_TIPO_SERVICO", 0, "GUID", "H8A" + (Base + 13), "ENDERECO_PROSPECTADO", 0, "OBSERVACAO", "APONTAMENTO H8");
            Linha("TAREFAS_COLABORADORES", "CODIGO", Base + 13, "CODIGO_TAREFA", Base + 13, "MATRICULA_COLABORADOR", "M13", "NOME_COLABORADOR", "COLABORADOR H8",
                "DATA_HORA", DateTime.Today, "TIPO", 1, "GUID", "H8C" + (Base + 13));
            var tarefa = (JObject)TarefaDoBairro(Base + 13);
            tarefa["Observacao"] = "TAREFA H8 ALTERADA";
            // The posted task changes both its own observation and its entry's observation, so a
            // partial write would show in either one.
            tarefa["ApontamentoTarefas"] = new JArray(new JObject { ["Codigo"] = Base + 13, ["Observacao"] = "APONTAMENTO H8 ALTERADO" });
            // a collaborator without registration number: the collaborators' step throws after the measurements' save
            tarefa["Colaboradores"] = new JArray(new JObject { ["Nome"] = "SEM MATRICULA H8", ["DataHora"] = DateTime.Today });

            Assert.False((bool)ServidorDadosApi.Post("DemandaTarefa/Comando/SalvarTarefa", new { CodigoUsuario = Base + 1, Tarefa = tarefa }).Json()["Sucesso"]);

            Assert.Equal("TAREFA H8", (string)TarefaDoBairro(Base + 13)["Observacao"]);
            // Both the task's and the measurement's observations keep their seeded values, so
            // neither write remains after the failure.
            Assert.Equal("APONTAMENTO H8", SiteTeste.Sql("select OBSERVACAO from TAREFAS_APONTAMENTOS where CODIGO = @p0", Base + 13));
        }

        [Fact]
        public void Tarefas_TelaAprovar_TerminadaSemApontamentos_Aprova()
        {
            // A task of company 2 that already ended normally, fetched through the listing and
            // turned into the domain object the screen action takes.
            Tarefa(Base + 9, status: (int)global::Contexto.DemandaTarefa.Tipos.StatusTarefa.TerminadaNormalmente, empresa: 2);
            var tarefa = TarefaDoBairro(Base + 9).ToObject<Dominio.DemandaTarefa.ObjetoValor.TarefaOV>();
            tarefa.CodigoFiscal = Base + 1;
            // An inspector is set and the entries are removed, so the approval runs with no time
            // entries.
            tarefa.ApontamentoTarefas = null;

            var resposta = Telas.Json(Telas.Controller<Area.DemandaTarefa.Controllers.TarefaController>().AprovarTarefa(tarefa));

            Assert.True((bool)resposta["Sucesso"], resposta.ToString());
            Assert.Equal((int)global::Contexto.DemandaTarefa.Tipos.StatusTarefa.Aprovada, (int)TarefaDoBairro(Base + 9)["Status"]);
        }

        [Fact]
        public void Tarefas_Enviar_AgendaComOFimInformado()
        {
            Tarefa(Base + 4);
            // Ten hours after midnight, which differs from the seeded end of eight, so the stored
            // end shows that the sent value was applied.
            var fim = DateTime.Today.AddHours(10);

            Assert.True((bool)ServidorDadosApi.Post("DemandaTarefa/Comando/EnviarTarefas", new { Tarefas = new[] { new { Codigo = Base + 4, DataHoraFim = fim } } }).Json()["Sucesso"]);

            var tarefa = TarefaDoBairro(Base + 4);
            // Sending flips the scheduling flag from "F" to "T".
            Assert.Equal("T", (string)tarefa["StatusAgendamento"]);
            Assert.Equal(fim, (DateTime)tarefa["DataHoraFim"]);
        }

        [Fact]
        public void Demandas_Detalhe_ContaAsFotosDosApontamentos()
        {
            // The demand, its entry and the first photo all take code Base + 6; the second photo
            // is Base + 7.
            DemandaComFotos(Base + 6, Base + 6, Base + 7);

            var detalhe = ServidorDadosApi.Get("DemandaTarefa/Consulta/CarregarDetalheDemanda?codigoDemanda=" + (Base + 6)).Json();

            // QuantidadeApontamentos counts the two photos, while ApontamentoDemandas holds the
            // one entry.
            Assert.Equal(2, (int)detalhe["QuantidadeApontamentos"]);
            Assert.Equal(Base + 6, (int)Assert.Single(detalhe["ApontamentoDemandas"])["Codigo"]);
        }

        [Fact]
        public void Demandas_Fotos_AlternaAVisibilidadeNoRelatorio()
        {
            // Demand Base + 7 with a single photo, Base + 8, seeded with RELATORIO 0.
            DemandaComFotos(Base + 7, Base + 8);

            Assert.True((bool)ServidorDadosApi.Post("DemandaTarefa/Comando/AlterarVisibilidadeFotoDemanda", new { CodigoFoto = Base + 8 }).Json()["Sucesso"]);

            var foto = Assert.Single(ServidorDadosApi.Get("DemandaTarefa/Consulta/CarregarFotosDemanda?codigoDemanda=" + (Base + 7) + "&codigoEmpresa=" + (Base + 1)).Json());
            // After one toggle, the photo's Relatorio is 1.
            Assert.Equal(1, (int)foto["Relatorio"]);
        }

        [Fact]
        public void Demandas_Relatorio_JuntaAsTabelasVerticaisDaEmpresa()
        {
            DemandaDoRelatorio();

            var demanda = Assert.Single(ServidorDadosApi.Get("DemandaTarefa/Consulta/RelatorioDemanda?listaDemandas=" + Grupo + "&codigoEmpresa=" + Grupo).Json());

            // The neighbourhood name comes from the vertical repository and the responsible user's
            // name from USUARIOS, both joined on Grupo.
            Assert.Equal("TBL_BAI H8", (string)demanda["Bairro"]);
            Assert.Equal("RESPONSAVEL H8", (string)demanda["Responsavel"]);
        }

        [Fact]
        public void Demandas_RelatorioExcel_JuntaOResponsavelEOBairro()
        {
            DemandaDoRelatorio();

            // The Excel report takes the same parameters in the other order and returns the
            // responsible user as ResponsavelAbertura.
            var linha = Assert.Single(ServidorDadosApi.Get("DemandaTarefa/Consulta/RelatorioDemandaExcel?codigoEmpresa=" + Grupo + "&listaDemandas=" + Grupo).Json());

            Assert.Equal("RESPONSAVEL H8", (string)linha["ResponsavelAbertura"]);
            Assert.Equal("TBL_BAI H8", (string)linha["Bairro"]);
        }

        [Fact]
        public void Tarefas_Relatorio_JuntaAsTabelasVerticaisDaEmpresa()
        {
            TabelasVerticais();
            // Task Grupo whose team and location codes are all Grupo, so the team resolves through
            // TBL_EQU and the neighbourhood through TBL_BAI.
            Linha("TAREFAS", "CODIGO", Grupo, "CODIGO_BAIRRO", Grupo, "CODIGO_MACRO_SETOR", Grupo, "CODIGO_SETOR", Grupo, "CODIGO_REGIAO", Grupo, "CODIGO_EQUIPE", Grupo,
                "CODIGO_EMPRESA", Grupo, "CODIGO_FISCAL", 0, "STATUS", 3, "NOME_STATUS", "AGENDADA", "DATA_HORA_INICIO", DateTime.Today, "STATUS_AGENDAMENTO", "F", "QTD_APONTAMENTOS", 0);

            var tarefa = Assert.Single(ServidorDadosApi.Get("DemandaTarefa/Consulta/RelatorioTarefa?listaTarefas=" + Grupo + "&codigoEmpresa=" + Grupo).Json());

            Assert.Equal("TBL_EQU H8", (string)tarefa["Equipe"]);
            Assert.Equal("TBL_BAI H8", (string)tarefa["Bairro"]);
        }

        [Fact]
        public void Demandas_DetalheComMedida_SegueRespondendoAposASincronizacaoDoAppDeCampo()
        {
            DemandaDoRelatorio();
            // the company's unit of measure (group Grupo) linked to its service type (group Grupo), an entry measured in it
            // and an inspector's field-app session
            Linha("CONFIG_APP_VINCULACAO", "CODIGO", Grupo, "CODIGO_VINCULACOES_TABELAS", Grupo, "IDENTIFICADOR", "VIN_UMT", "CODIGO_CONFIGURACAO_APP", Grupo);
            // One grouping of that linkage, with one record whose parent and child groups are both
            // Grupo.
            Linha("VINCULACOES_AGRUPAMENTOS", "CODIGO", Grupo, "CODIGO_VINCULACAO_TABELA", Grupo, "APAGADO", "F");
            Linha("VINCULACOES_REGISTROS", "CODIGO", Grupo, "CODIGO_GRUPO_PAI", Grupo, "CODIGO_GRUPO_FILHO", Grupo, "CODIGO_VINCULACAO_AGRUPAMENTO", Grupo, "APAGADO", "F");
            // The entry is measured (MEDIDA 2.5) in unit Grupo, which the detail page shows as
            // "TBL_UNM H8".
            Linha("DEMANDAS_APONTAMENTOS", "CODIGO", Grupo, "CODIGO_DEMANDA", Grupo, "DATA", DateTime.Today, "CODIGO_TIPO_SERVICO", Grupo, "CODIGO_SUB_TIPO_SERVICO", 0,
                "STATUS", 3, "CODIGO_FISCAL", 0, "ENDERECO_PROSPECTADO", 0, "CODIGO_MEDIDA", Grupo, "MEDIDA", 2.5);
            // A session whose token is "H8" followed by Grupo's digits, the value that the
            // Authorization header below presents.
            Linha("FISCOLAPP_SESSOES", "CODIGO", Grupo, "TOKEN", "H8" + Grupo, "CODIGO_USUARIO", Grupo, "CODIGO_EMPRESA", Grupo, "DATA_HORA_LOGIN", DateTime.Now, "DATA_HORA_ULTIMO_ACESSO", DateTime.Now);
            var detalhe = "DemandaTarefa/Demanda/CarregarDetalheDemanda?codigoDemanda=" + Grupo;
            // The unit's name must appear on the detail page before the sync, as a baseline.
            Assert.Contains("TBL_UNM H8", SiteTeste.Get(detalhe).Texto());

            var sincronizacao = new System.Net.Http.HttpRequestMessage(System.Net.Http.HttpMethod.Get, "api/DemandaTarefa/DadosApoio/Get");
            sincronizacao.Headers.TryAddWithoutValidation("Authorization", "Bearer=H8" + Grupo + ", id=H8");
            // The sync returns one measure, whose TiposServicos is keyed by service-type code as
            // text and must hold Grupo.
            var medida = SiteTeste.Enviar(sincronizacao).Json()["Medidas"].Single();
            Assert.NotNull(medida["TiposServicos"][Grupo.ToString()]);

            // The same detail request after the sync must still succeed and still show the unit.
            var resposta = SiteTeste.Get(detalhe);
            Assert.Equal(System.Net.HttpStatusCode.OK, resposta.StatusCode);
            Assert.Contains("TBL_UNM H8", resposta.Texto());
        }

        [Fact]
        public void Demandas_FormaDaEntidade_TrazAsCoordenadas()
        {
            // Shape Base + 90 of company Base + 1, with three coordinates (Base + 91 to 93) at
            // latitudes -23.51, -23.52 and -23.53 in sequence 1 to 3.
            Linha("FORMAS", "CODIGO", Base + 90, "COR", "#FF0000", "TIPO", 0, "APAGADO", "F", "CODIGOEMPRESA", Base + 1, "DESCRICAO", "FORMA H8");
            for (var i = 1; i <= 3; i++)
                Linha("FORMAS_COORDENADAS", "CODIGO", Base + 90 + i, "CODIGOFORMA", Base + 90, "LATITUDE", -23.5 - i / 100.0, "LONGITUDE", -46.6, "SEQUENCIA", i, "AGRUPAMENTO", 1);
            // Links the shape to group Base + 90, the code the query is called with.
            Linha("TAB_VERT_REP_FORMAS", "CODIGO", Base + 90, "CODIGO_FORMA", Base + 90, "CODIGO_GRUPO", Base + 90, "APAGADO", "F");

            // The screen action returns a JSON array, and its single shape must carry all three
            // coordinates.
            var forma = JArray.Parse(SiteTeste.Get("DemandaTarefa/Demanda/CarregarFormaPorEntidade?codigoGrupo=" + (Base + 90)).Texto()).Single();

            Assert.Equal("FORMA H8", (string)forma["Descricao"]);
            Assert.Equal(3, forma["Coordenadas"].Count());
        }

        [Theory]
        [InlineData("Status/Post", System.Net.HttpStatusCode.Unauthorized)]
        [InlineData("DadosApoio/Get", System.Net.HttpStatusCode.Forbidden)]
        public void AppCampo_SemToken_Recusa(string acao, System.Net.HttpStatusCode recusa)
        {
            // Actions ending in "Post" are posted with an empty body, and the others are fetched;
            // neither kind sends a token.
            var resposta = acao.EndsWith("Post") ? ServidorDadosApi.Post("DemandaTarefa/" + acao, new { }) : ServidorDadosApi.Get("DemandaTarefa/" + acao);

            // Without a token, Status/Post gives 401 and DadosApoio/Get gives 403.
            Assert.Equal(recusa, resposta.StatusCode);
        }
    }
}
