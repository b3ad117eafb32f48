/*
 * Checks the Veiculos area: data server queries and commands, site posts, a consultation service
 * resolved from a child container that calls the test site, and two in-process pieces, the alarm
 * lock cache and the message listener that updates grid counters. Tests lay out rows with Linha
 * under fixed codes and check them through JSON or SQL. Like VeiculosGenericoTests it belongs to
 * the GradeDeVeiculos collection, since both replace the MemoryCache.Default grid entry. The last
 * two tests run entirely in process, with no data rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Caching;
using Dalnolia.Infra.RabbitMQ;
using Dalnolia.Infra.RabbitMQ.interfaces;
using Dominio.Comum.Especificacao;
using Dominio.Veiculos.Contratos.Aplicacao;
using Dominio.Veiculos.ObjetoValor;
using Dominio.Veiculos.Tasks;
using Enterprise.Tests.ServidorDados;
using Enterprise.Tests.Tarefas;
using InfraEstrutura;
using InfraEstrutura.Geral;
using Unity;
using Unity.Injection;
using Enterprise.Tests.Site;
using Xunit;
using static Enterprise.Tests.Jobs.Dados;

namespace Enterprise.Tests.Jobs
{
    /// <summary>Veiculos: the vehicles panel (lines, user filters, pass control) a vehicle's details (history, statistics) and the grid's cache task.</summary>
    [Collection("GradeDeVeiculos")]
    public class VeiculosTests
    {
        [Fact]
        public void PainelVeiculos_Linhas_DaEmpresa()
        {
            Linha("LINHAS", "CODIGO", Base + 21, "CODIGOEMPRESA", Base + 21, "DESCRICAO", "LINHA VEICULOS H8", "IDENTIFICADOR", "H8-L21",
                "APAGADO", "F", "ATIVO", "T", "TIPOCOMBOIO", "N", "ATUALIZADO", "F");

            // Contains is used rather than Single because company Base + 21 may also have lines
            // left from other runs.
            Assert.Contains(ServidorDadosApi.Get("Veiculos/Consulta/CarregarLinhas?codigoEmpresa=" + (Base + 21)).Json(),
                l => (string)l["Descricao"] == "LINHA VEICULOS H8");
        }

        [Fact]
        public void PainelVeiculos_ManterFiltroUsuario_GuardaOFiltro()
        {
            // Clears the filters of user Base + 2 so Assert.Single below sees only this run's
            // filter.
            SiteTeste.Sql("delete from \"FILTROS_USUARIOS_VEICULOS\" where \"CODIGO_USUARIO\" = @p0", Base + 2);

            Assert.True((bool)ServidorDadosApi.Post("Veiculos/Comando/ManterFiltroUsuarioVeiculo", new
            {
                CodigoUsuario = Base + 2, Veiculos = "803", Operacoes = "9", DataHora = DateTime.Today, StatusAlarme = "P"
            }).Json());

            var filtro = ServidorDadosApi.Get("Veiculos/Consulta/CarregarFiltrosUsuariosVeiculos?$filter=CodigoUsuario eq " + (Base + 2)).Json();
            Assert.Equal("803", (string)Assert.Single(filtro)["Veiculos"]);
        }

        [Fact]
        public void Alarmes_ManterVideo_GuardaOLinkDoVideo()
        {
            // Clears earlier integration rows for vehicle Base + 24 so the scalar select reads the
            // URL posted here.
            Apagar("VEICULOS_ALARMES_INTEGRACAO", "CODIGOVEICULO", Base + 24);

            // The form fields go as name/value pairs, with Data formatted yyyy-MM-dd.
            SiteTeste.Post("Veiculos/Veiculos/ManterVideo", "Token", "fleetify-local", "CodigoVeiculo", (Base + 24).ToString(), "Data", DateTime.Today.ToString("yyyy-MM-dd"), "Url", "http://video/h8.mp4");

            Assert.Equal("http://video/h8.mp4", SiteTeste.Sql("select URL from VEICULOS_ALARMES_INTEGRACAO where CODIGOVEICULO = @p0", Base + 24));
        }

        /// <summary>Editing alarms skips a code with no alarm and still edits the next one: it is reversed and its clone carries the edit.</summary>
        [Fact]
        public void Alarmes_EditarAlarmes_CodigoSemAlarmeNaoParaOLote()
        {
            // Code Base + 4472 is removed so it has no alarm. Clones of Base + 4471 from earlier
            // runs (CODIGO_ALARME_ORIGEM) are removed so the final select finds only this run's
            // clone.
            Apagar("VEICULOS_ALARMES", "CODIGO", Base + 4472);
            Apagar("VEICULOS_ALARMES", "CODIGO_ALARME_ORIGEM", Base + 4471);
            // The alarm to edit, already treated (STATUS "T") and not reversed (ESTORNADO "F").
            Linha("VEICULOS_ALARMES", "CODIGO", Base + 4471, "CODIGOVEICULO", Base + 4471, "CODIGOAVL", 0, "CODIGODISPOSITIVO", 0, "CODIGOALARMEEVENTO", 0,
                "CODIGOEMPRESA", 310001, "DATAHORA_ALARME", new DateTime(2026, 1, 9, 9, 0, 0), "DATAHORA_INSERCAO", new DateTime(2026, 1, 9, 9, 0, 0),
                "STATUS", "T", "OBSERVACAO", "TRATADO H44", "ESTORNADO", "F", "CODIGO_OPERACAO", 1, "LATITUDE", 0, "LONGITUDE", 0, "PROCESSADO", "T", "AGUARDO_HISTORICO", "F");

            // The code with no alarm comes first in Codigos, so a pass shows the batch went on
            // past it.
            Assert.True((bool)ServidorDadosApi.Post("Veiculos/Comando/EditarAlarmesVeiculo", new
            {
                Codigos = new[] { Base + 4472, Base + 4471 }, Status = "I", Observacao = "EDITADO H44", CodigoUsuario = 310001
            }).Json());

            // Editing reverses the original (ESTORNADO becomes "T") and puts the new observation
            // on a clone whose CODIGO_ALARME_ORIGEM is the original's code.
            Assert.Equal("T", SiteTeste.Sql("select ESTORNADO from VEICULOS_ALARMES where CODIGO = @p0", Base + 4471));
            Assert.Equal("EDITADO H44", SiteTeste.Sql("select OBSERVACAO from VEICULOS_ALARMES where CODIGO_ALARME_ORIGEM = @p0", Base + 4471));
        }

        [Fact]
        public void ControlePassagem_GruposDosUsuariosDoTipo()
        {
            Linha("USUARIOS", "CODIGO", 310041, "NOME", "USUARIO H3", "CODIGOTIPOUSUARIO", 310041, "APAGADO", "F", "NIVEL_ACESSO", 1, "CODIGOEMPRESA", 310001);
            Linha("GRUPOSCONTROLE", "CODIGO", 310041, "DESCRICAO", "GRUPO H3", "APAGADO", "F");
            // The user of type 310041 is placed in group 310041, which is the link the permission
            // query follows.
            Linha("USUARIOS_GRUPOSCONTROLE", "CODIGO", 310041, "CODIGOUSUARIO", 310041, "CODIGOGRUPOCONTROLE", 310041);

            var permissoes = ServidorDadosApi.Get("Veiculos/Consulta/CarregarPermissoesControlePassagemTipoUsuario?codigoTipoUsuario=310041").Json();

            // Permissions come keyed by user name, each with its group's description.
            Assert.Equal("GRUPO H3", (string)permissoes["permissoes"]["USUARIO H3"]);
        }

        [Fact]
        public void DetalhesVeiculo_HistoricoNoPeriodo()
        {
            Linha("VEICULOS", "CODIGO", 310042, "IDENTIFICADOR", "H3V42", "CODIGOEMPRESA", 310001, "APAGADO", "F", "CODIGOTIPO", 310001);
            // Two points on consecutive days at 10:00, with speeds 50 and 51. The queried period
            // covers only the first day, so only speed 50 must come back.
            for (var i = 0; i < 2; i++)
                Linha("RASTREAMENTO_HISTORICO", "CODIGO", 310042 + i, "CODIGOVEICULO", 310042, "DATAHORA", new DateTime(2026, 1, 7 + i, 10, 0, 0),
                    "VELOCIDADE", 50 + i, "LATITUDE", 0, "LONGITUDE", 0, "SINALCELULAR", 0, "SINALGPS", 0, "CODIGO_PENDENCIA", 0, "PARADO", "F",
                    "CODIGODISPOSITIVO", 0, "FRENAGEM", 0, "GIROMOTOR", 0);

            var posicoes = ServidorDadosApi.Get("Veiculos/Consulta/CarregarRastreamentosHistoricos?codigoVeiculo=310042&dataInicio=2026-01-07T00:00:00&dataFim=2026-01-07T23:00:00&timezoneInicial=0&timezoneFinal=0").Json();

            Assert.Equal(50, (int)Assert.Single(posicoes)["Velocidade"]);
        }

        [Fact]
        public void DetalhesVeiculo_EstatisticasDasSessoesDeMotoristas()
        {
            Linha("VEICULOS", "CODIGO", 310044, "IDENTIFICADOR", "H3V44", "CODIGOEMPRESA", 310001, "APAGADO", "F", "CODIGOTIPO", 310001);
            Linha("ESTATISTICOS_AVLS_SESSOES_MOTOR", "CODIGO", 310044, "CODIGOVEICULO", 310044, "MOTORISTA", "C310", "DATAHORA", DateTime.Today);

            // The query takes no filter, so the test picks its own row by Codigo with Single.
            var sessoes = ServidorDadosApi.Get("Veiculos/Consulta/CarregarEstatisticosSessoesMotoristasEventos").Json();

            // The MOTORISTA column comes back as CodigoMotorista.
            Assert.Equal("C310", (string)sessoes.Single(s => (int)s["Codigo"] == 310044)["CodigoMotorista"]);
        }

        /// <summary>Treating an alarm loads the justifications of its origin rule through the data server client: a rule named with '&' still finds its justification.</summary>
        [Fact]
        public void TratarAlarme_JustificativasDaRegraOrigem_NomeComEComercial()
        {
            const int empresa = Base + 4473;
            Linha("CONFIG_APP", "CODIGO", empresa, "NOME_APLICATIVO", "APL_VEI", "CODIGO_EMPRESA", empresa);
            Linha("CONFIG_APP_VINCULACAO", "CODIGO", empresa, "CODIGO_VINCULACOES_TABELAS", empresa, "IDENTIFICADOR", "VIN_OJU", "CODIGO_CONFIGURACAO_APP", empresa);
            // The rule name contains '&', the case under test. The configuration rows tie company
            // Base + 4473's binding VIN_OJU to this justification view row.
            Linha("VIEW_JUSTIFICATIVAS", "CODIGO", empresa, "CODIGO_VINCULACAO", empresa, "REGRA_ORIGEM", "ALARME & FALHA", "CODIGO_JUSTIFICATIVA", empresa,
                "DESCRICAO_JUSTIFICATIVA", "PNEU FURADO H44");
            var escopo = ServidorDadosTeste.Container.Value.CreateChildContainer();
            escopo.RegisterType<IClienteGenerico, ClienteGenerico>(new InjectionConstructor(SiteTeste.Endereco + "api/"));

            // The service is resolved from the child container, so it uses the IClienteGenerico
            // registered just above.
            var justificativas = escopo.Resolve<IVeiculosConsultaServico>().CarregarPorCodigoVinculacaoJustificativaRegraOrigem("ALARME & FALHA", empresa);

            Assert.Single(justificativas.Justificativas);
        }

        [Fact]
        public void TarefaCacheGrid_RecarregaOGridQueOPainelLe()
        {
            // This vehicle uses its own codes (310046) and type 310045, apart from the
            // VeiculosGenerico grid test.
            Linha("VEICULOS", "CODIGO", 310046, "IDENTIFICADOR", "H3V46", "CODIGOEMPRESA", 310001, "APAGADO", "F", "CODIGOTIPO", 310045);
            Linha("DISPOSITIVOS", "CODIGO", 310046, "NUMERO_SERIE", "SERIE-H3", "APAGADO", "F", "CODIGOTIPODISPOSITIVO", 1, "STATUS_IGNICAO", "L");
            Linha("VEICULOS_DISPOSITIVOS", "CODIGO", 310046, "CODIGOVEICULO", 310046, "CODIGODISPOSITIVO", 310046, "REMOVIDO", "F", "DATAHORA_ATIVACAO", new DateTime(2026, 1, 1));
            var escopo = ServidorDadosTeste.Container.Value.CreateChildContainer();
            escopo.RegisterType<IClienteGenerico, ClienteGenerico>(new InjectionConstructor(SiteTeste.Endereco + "api/"));
            var consulta = escopo.Resolve<IVeiculosConsultaServico>();
            // An empty grid is stored first, so vehicle 310046 can only appear if
            // TaskRecycleCacheVeiculosGrid reloaded it.
            MemoryCache.Default.Set(GerarChaveCache.GetKeyVeiculosGridSinVeiculos(), new List<VeiculoItemGrid>(), new CacheItemPolicy());

            TarefaSemTimer.Criar<TaskRecycleCacheVeiculosGrid>(consulta).run(null);

            Assert.Contains(consulta.CarregarVeiculosPeriodicosGrid(), v => v.CodigoVeiculo == 310046);
        }

        /// <summary>A connection that disconnects after its lock expired and another connection locked the alarm leaves that other connection's lock.</summary>
        [Fact]
        public void TravaAlarme_DesconectarComTravaExpirada_MantemATravaDaOutra()
        {
            // Works only in process: the lock service and the test share one CacheGenerico, so the
            // test can drop a key to act as an expired lock.
            var cache = new CacheGenerico();
            var travas = new Dominio.Veiculos.Servicos.Aplicacao.VeiculosComandoServicoCache(cache);
            var chave = GerarChaveCache.ChaveTravaAlarmeVeiculo(440421);

            // Connection A locks alarm 440421, the test removes the lock key, and connection B
            // then locks the same alarm.
            Assert.True(travas.TravarAlarmeVeiculoUsuario("CONEXAO H41 A", new List<int> { 440421 }));
            cache.RemoverCache(chave);
            Assert.True(travas.TravarAlarmeVeiculoUsuario("CONEXAO H41 B", new List<int> { 440421 }));
            // A disconnects last. Validar(chave) must still be true, meaning A's cleanup left B's
            // lock in place.
            travas.RemoverTravaAlarmeVeiculoUsuario("CONEXAO H41 A");

            Assert.True(cache.Validar(chave));
        }

        /// <summary>An alarm's status change heard by two users' listeners moves the vehicle's shared counters once.</summary>
        [Fact]
        public void QuantidadeAlarmesOperacao_DoisUsuariosConectados_ContaUmaVez()
        {
            var escopo = ServidorDadosTeste.Container.Value.CreateChildContainer();
            escopo.RegisterType<IClienteGenerico, ClienteGenerico>(new InjectionConstructor(SiteTeste.Endereco + "api/"));
            var consulta = escopo.Resolve<IVeiculosConsultaServico>();
            // The grid row starts with 3 pending and 5 valid alarms.
            var veiculo = new VeiculoItemGrid { Codigo = 440421, CodigoVeiculo = 440421, InfoOperacao = new Dominio.Operacao.ObjetoValor.LinhaTabelaAtualInfo { QtdAlarmesPendentes = 3, QtdAlarmesValidos = 5 } };
            var observavel = Dominio.Veiculos.Eventos.DBClientMQObservable.Instance(consulta, escopo.Resolve<Dominio.VeiculosGenerico.Contratos.Aplicacao.IVeiculosGenericoConsultaServico>(),
                escopo.Resolve<IConnectionRabbitMQ>());
            // Two users, 440421 and 440422, each on its own connection id, are created against the
            // same consultation service before the message arrives.
            var usuarios = new[] { 440421, 440422 }.Select(u => new Dominio.Veiculos.Infra.UsuarioVeiculo(u, new List<int>(), null, "CONEXAO H42 " + u, false, consulta,
                escopo.Resolve<Dominio.Comum.Contratos.Aplicacao.IComumConsultaServico>(), 0, new List<int>())).ToList();

            // The cache holds this same VeiculoItemGrid instance, so the test reads the listener's
            // changes straight from veiculo.
            MemoryCache.Default.Set(GerarChaveCache.GetKeyVeiculosGridSinVeiculos(), new List<VeiculoItemGrid> { veiculo }, new CacheItemPolicy());
            // The event is serialised twice: QuantidadeAlarmesOperacao goes into
            // PacoteVeiculo.Mensagem, and the package goes into MessageRabbitMQ. It is handed
            // straight to ProcessarMensagemRecebida.
            observavel.ProcessarMensagemRecebida(new MessageRabbitMQ(new PacoteVeiculo
            {
                TipoEvento = TipoEventoVeiculo.QuantidadeAlarmesOperacao.ToString(),
                Mensagem = new Dominio.Comum.ObjetoValor.QuantidadeAlarmesOperacao { CodigoVeiculo = 440421, StatusAntigo = "P", StatusNovo = "A" }.ToJson()
            }.ToJson()));
            // Waits up to 300 × 100 ms = 30 s for QtdAlarmesValidos to leave 5, then 1 s more so a
            // second update would have time to show.
            for (var i = 0; i < 300 && veiculo.InfoOperacao.QtdAlarmesValidos == 5; i++)
                System.Threading.Thread.Sleep(100);
            System.Threading.Thread.Sleep(1000);
            // Disconnects both users before the assertions.
            usuarios.ForEach(u => u.UsuarioDesconectado());

            // P to A counted once gives pending 3 − 1 = 2 and valid 5 + 1 = 6; counted by both
            // users it would be 1 and 7.
            Assert.Equal(2, veiculo.InfoOperacao.QtdAlarmesPendentes);
            Assert.Equal(6, veiculo.InfoOperacao.QtdAlarmesValidos);
        }
    }
}
