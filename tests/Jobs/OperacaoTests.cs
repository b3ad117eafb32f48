/*
 * Tests for the operation module. Most seed rows with Dados.Linha, such as vehicles, positions,
 * alarms, RFID reads, projects and line tables. They then call Operacao queries and commands on
 * the data server or pages on the site, and check the single row or the text that comes back.
 * Others build objects in process: an MVC controller with a hand-made HTTP context, SignalR users,
 * a memory cache with OperacaoCache over it, and two operation caches. Two tests wait for a
 * background link between the line service and the operation cache, polling each second up to a
 * minute.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using Area.Operacao.SignalR;
using Dalnolia.Infra.RabbitMQ.interfaces;
using Dominio.Operacao.Contratos.Dados;
using Enterprise.Tests.ServidorDados;
using InfraEstrutura.Geral;
using InfraEstrutura.SignalR;
using RalriLio.Processo;
using CyraVan.Controller;
using Unity;
using System.Net.Http;
using System.Text;
using Enterprise.Tests.Site;
using Xunit;
using static Enterprise.Tests.Jobs.Dados;

namespace Enterprise.Tests.Jobs
{
    /// <summary>Operacao: the integration and journey APIs, the panel's filters and positions, an FCV's alarms, RFID reads, vehicle swap, the exclusion list, vehicle images, the history of positions and the RalriLio bridge.</summary>
    public class OperacaoTests
    {
        /// <summary>
        /// Writes a vehicle of company Base + 1 with identifier "H8V" plus its code. It also writes
        /// one history position with the same code, at quando, with speed 42.
        /// </summary>
        private static void VeiculoComPosicao(int codigo, DateTime quando)
        {
            Linha("VEICULOS", "CODIGO", codigo, "IDENTIFICADOR", "H8V" + codigo, "CODIGOEMPRESA", Base + 1, "APAGADO", "F", "CODIGOTIPO", Base + 1);
            // Coordinates are stored as integers, and the integration API divides them by a
            // million: -23500000 comes back as "-23.5".
            Linha("RASTREAMENTO_HISTORICO", "CODIGO", codigo, "CODIGOVEICULO", codigo, "DATAHORA", quando, "LATITUDE", -23500000, "LONGITUDE", -46600000, "VELOCIDADE", 42,
                "SINALCELULAR", 0, "SINALGPS", 0, "CODIGO_PENDENCIA", 0, "PARADO", "F", "CODIGODISPOSITIVO", 0, "FRENAGEM", 0, "GIROMOTOR", 0);
        }

        /// <summary>
        /// Writes a user type and an alarm event, both coded fcv, and then one VEICULOS_ALARMES row
        /// per (code, status) pair. Every alarm is on vehicle 310011 of company 310001, and its
        /// CODIGOLINHA is fcv, the code the FCV queries filter on.
        /// </summary>
        private static void AlarmesDaFcv(int fcv, params (int Codigo, string Status)[] alarmes)
        {
            Linha("TIPOS_USUARIOS", "CODIGO", fcv, "DESCRICAO", "TIPO H3", "APAGADO", "F", "NIVEL_ACESSO", 1);
            Linha("ALARMES_EVENTOS", "CODIGO", fcv, "CODIGOEVENTO", fcv, "CODIGOTIPOUSUARIO", fcv, "ATIVAR_TELEMETRIA", "F", "NOTIFICAR_RAST_GERAL", "F",
                "NOTIFICAR_RAST_SETORES", "F");
            foreach (var (codigo, status) in alarmes)
                Linha("VEICULOS_ALARMES", "CODIGO", codigo, "CODIGOVEICULO", 310011, "CODIGOAVL", 0, "CODIGODISPOSITIVO", 0, "CODIGOALARMEEVENTO", fcv,
                    "CODIGOEMPRESA", 310001, "DATAHORA_ALARME", new DateTime(2026, 1, 6, 9, 0, 0), "DATAHORA_INSERCAO", new DateTime(2026, 1, 6, 9, 0, 0),
                    "STATUS", status, "ESTORNADO", "F", "CODIGOLINHA", fcv, "CODIGO_OPERACAO", 1, "LATITUDE", 0, "LONGITUDE", 0, "PROCESSADO", "T", "AGUARDO_HISTORICO", "F");
        }

        [Fact]
        public void ApiIntegracao_POS_DaAsPosicoesDoVeiculoNoPeriodo()
        {
            var quando = new DateTime(2026, 1, 2, 10, 0, 0);
            VeiculoComPosicao(Base + 1, quando);

            // The two timestamps in the path bound the seeded position with one hour on each side.
            // The reply is a JSON string keyed by "D" plus the position's timestamp.
            var resposta = ServidorDadosApi.Get("Operacao/Integracao/POS/H8V" + (Base + 1) + "/20260102090000/20260102110000");

            Assert.Contains("\"D20260102100000\":{\"latitude\":\"-23.5\"", (string)resposta.Json());
        }

        [Fact]
        public void Historico_Posicoes_DoVeiculo()
        {
            VeiculoComPosicao(Base + 2, new DateTime(2026, 1, 3, 10, 0, 0));

            var posicoes = ServidorDadosApi.Get("Operacao/Consulta/CarregarRastreamentosHistoricos?$filter=CodigoVeiculo eq " + (Base + 2)).Json();

            // The filter must match exactly one position, the one with speed 42.
            Assert.Equal(42, (int)Assert.Single(posicoes)["Velocidade"]);
        }

        [Fact]
        public void PainelTempoReal_FiltroTiposVeiculos_DaEmpresa()
        {
            Linha("TIPOS_VEICULOS", "CODIGO", Base + 1, "CODIGOEMPRESA", Base + 1, "APAGADO", "F", "DESCRICAO", "ONIBUS H8");

            var tipos = ServidorDadosApi.Get("Operacao/Consulta/CarregarTiposVeiculos?$filter=CodigoEmpresa eq " + (Base + 1)).Json();

            // Only the one type of company Base + 1 is expected.
            Assert.Equal("ONIBUS H8", (string)Assert.Single(tipos)["Descricao"]);
        }

        [Fact]
        public void DetalhesFcv_AlarmesDaFcvSemOsDescartados()
        {
            // Alarm 310011 is pending ("P") and 310012 has status "D".
            AlarmesDaFcv(310011, (310011, "P"), (310012, "D"));

            var alarmes = ServidorDadosApi.Get("Operacao/Consulta/CarregarAlarmesPorFCV?codigoFCV=310011").Json();

            // Only the alarm that is not discarded comes back.
            Assert.Equal(310011, (int)Assert.Single(alarmes)["Codigo"]);
        }

        [Fact]
        public void DetalhesFcv_BatidasRfidDoTerminal()
        {
            // One RFID read for terminal 310001.
            Linha("LINHAS_TERM_PONTO_ONIBUS_RFID", "CODIGO", 310001, "CODIGO_LINHAS_TERMINAIS", 310001, "CODIGO_LINHAS_TERM_PONTO_ONIBUS", 310002, "RFID", "RFID-H3");

            var batidas = ServidorDadosApi.Get("Operacao/Consulta/CarregarBatidasRFIDSPorTerminal?codigoTerminal=310001").Json();

            Assert.Equal("RFID-H3", (string)Assert.Single(batidas)["RFID"]);
        }

        [Fact]
        public void ListaExclusao_ProjetosFcvDaEmpresaNaoApagados()
        {
            Linha("PROJETOS", "CODIGO", 310001, "IDENTIFICADOR_LINHA", "L-H3", "APAGADO", "F", "CODIGO_EMPRESA", 310001);
            Linha("PROJETOS", "CODIGO", 310002, "IDENTIFICADOR_LINHA", "L-H3-APAGADO", "APAGADO", "T", "CODIGO_EMPRESA", 310001);

            var projetos = ServidorDadosApi.Get("Operacao/Consulta/CarregarProjetosFCV?codigoEmpresa=310001").Json();

            // The deleted project (APAGADO "T") is left out, so only "L-H3" is listed.
            Assert.Equal("L-H3", (string)Assert.Single(projetos)["IdentificadorLinha"]);
        }

        [Fact]
        public void ApiJornada_TrocaComDataPassada_ERecusada()
        {
            // The journey swap is posted with a DataExecucao already in the past.
            var resposta = SiteTeste.Post("api/Operacao/Jornada/Post", new StringContent(
                "{\"Codigo\":310001,\"CodigoVeiculo\":310001,\"DataExecucao\":\"2020-01-01T00:00:00\"}", Encoding.UTF8, "application/json"));

            // The reply is a JSON string literal, so the expected text includes its quotes.
            Assert.Equal("\"Erro, época/ano informado menor que a data atual.\"", resposta.Texto());
        }

        [Fact]
        public void TrocaVeiculo_VeiculosDisponiveisDoUsuario()
        {
            // The vehicle reaches user 310021 only through control group 310021, which links
            // vehicle and user.
            Linha("VEICULOS", "CODIGO", 310021, "IDENTIFICADOR", "H3V21", "CODIGOEMPRESA", 310001, "APAGADO", "F", "CODIGOTIPO", 310001);
            Linha("GRUPOSCONTROLE_VEICULOS", "CODIGO", 310021, "CODIGOGRUPOCONTROLE", 310021, "CODIGOVEICULO", 310021, "CODIGOOPERACOES", 1);
            Linha("USUARIOS_GRUPOSCONTROLE", "CODIGO", 310021, "CODIGOUSUARIO", 310021, "CODIGOGRUPOCONTROLE", 310021);

            var veiculos = ServidorDadosApi.Get("Operacao/Consulta/CarregarVeiculosDisponiveisTrocaLinhaTabela?codigoUsuario=310021").Json();

            Assert.Equal("H3V21", (string)Assert.Single(veiculos)["Identificador"]);
        }

        [Fact]
        public void Imagens_IconeDoTipoEmMovimento_NaPorcentagemPedida()
        {
            // The icon column holds the bytes of a PNG image given in Base64.
            Linha("TIPOS_VEICULOS", "CODIGO", 310031, "CODIGOEMPRESA", 310001, "APAGADO", "F", "DESCRICAO", "TIPO H3",
                "ICONE_DESLOCAMENTO", Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAgAAAAICAYAAADED76LAAAAEklEQVR4nGP4z8DwHx9mGBkKAMLXf4EvceABAAAAAElFTkSuQmCC"));

            // Asks for the icon of type 2 at 50 percent.
            var png = SiteTeste.Get("Operacao/SourceOperacao/VeiculoImgSourcePorTipo?codigo=310031&tipo=2&porcentagem=50").Content.ReadAsByteArrayAsync().Result;

            // In a PNG, bytes 16 to 19 hold the IHDR width as a big-endian integer. Byte 19 is its
            // low byte, so the scaled image must be 4 pixels wide.
            Assert.Equal(4, png[19]);
        }

        /// <summary>
        /// Reports whether the line service already holds a key with this FCV code.
        /// </summary>
        private static bool LinhaNoServicoDeLinhas(int codigo)
        {
            try
            {
                return CyraVanController.Instancia.CarregarChaves().Exists(c => c.CodigoFCV == codigo);
            }
            catch (InvalidOperationException)
            {
                // An InvalidOperationException from the line service counts as "not there yet", so
                // the wait loop keeps polling instead of failing.
                return false;
            }
        }

        [Fact]
        public void Bridge_LinhaTabelaDoServicoDeLinhasChegaAoCacheDaOperacao()
        {
            Linha("LINHAS_TABELAS", "CODIGO", 310071, "IDENTIFICADOR_LINHA", "L-H3", "IDENTIFICADOR_TABELA", "T1", "IDENTIFICADOR_JORNADA", "J1",
                "DESCRICAO_LINHA", "LINHA BRIDGE H3", "DATA_EXECUCAO", DateTime.Today, "DATA_HORA_INSERCAO", DateTime.Now);
            var container = ServidorDadosTeste.Container.Value;
            var consulta = container.Resolve<IOperacaoConsultaServicoDados>();
            // The FCV is removed from the operation cache first, so CarregarFCV stays null until
            // the bridge has loaded the new line table.
            consulta.RemoverFcv(310071);
            // the bridge loads every line table when it connects: once the line service has read the new one, it connects again
            for (var i = 0; i < 60 && !LinhaNoServicoDeLinhas(310071); i++)
                Thread.Sleep(1000);
            // The line service's instance is disposed before a new BridgeConector is built from
            // the container's services.
            CyraVanController.Instancia.Dispose();
            new BridgeConector(container.Resolve<IOperacaoRalriLioCache>(), consulta, container.Resolve<ICacheRedis>(), container.Resolve<IConnectionRabbitMQ>());
            // Waits up to 60 one-second rounds for the FCV to reach the operation cache.
            for (var i = 0; i < 60 && consulta.CarregarFCV(310071) == null; i++)
                Thread.Sleep(1000);

            // ?. gives null if the FCV never arrived, so that case shows up as a mismatch rather
            // than an exception.
            Assert.Equal("LINHA BRIDGE H3", consulta.CarregarFCV(310071)?.DescricaoLinha);
        }

        [Fact]
        public void PainelTempoReal_UltimaPosicaoDoVeiculo()
        {
            Linha("VEICULO_ULTIMA_POSICAO", "CODIGO", 310081, "CODIGOVEICULO", 310081, "CODIGODISPOSITIVO", 0, "DIRECAO", 90, "DATAHORA", new DateTime(2026, 1, 9, 10, 0, 0),
                "LATITUDE", -23500000, "LONGITUDE", -46600000, "VELOCIDADE", 37);

            var posicao = ServidorDadosApi.Get("Operacao/Consulta/CarregarVeiculoUltimaPosicao?$filter=CodigoVeiculo eq 310081").Json();

            // The filter must match the one last position, with speed 37.
            Assert.Equal(37, (int)Assert.Single(posicao)["Velocidade"]);
        }

        [Fact]
        public void DetalhesAlarme_Tratar_GravaOStatusEAObservacao()
        {
            // One pending alarm, 310013, of FCV 310013.
            AlarmesDaFcv(310013, (310013, "P"));

            // The command answers with a bare boolean.
            Assert.True((bool)ServidorDadosApi.Post("Operacao/Comando/TratarAlarmes", new
            {
                Codigo = 310013, Status = "T", Observacao = "TRATADO H3", CodigoLinha = 310013, CodigoUsuario = 310001
            }).Json());

            // Reading the FCV's alarms again shows the new status "T" and the observation on the
            // same single alarm.
            var alarme = Assert.Single(ServidorDadosApi.Get("Operacao/Consulta/CarregarAlarmesPorFCV?codigoFCV=310013").Json());
            Assert.Equal("T", (string)alarme["Status"]);
            Assert.Equal("TRATADO H3", (string)alarme["Observacao"]);
        }

        [Fact]
        public void Proxy_EnderecoDaRedeInterna_ERecusado()
        {
            var tela = Telas.Controller<Area.Operacao.Controllers.SourceOperacaoController>();
            // The request is built by hand with a callback and a url equal to the site's own
            // address in its query string.
            var pedido = new HttpContext(new HttpRequest("", "http://localhost/Operacao/SourceOperacao/Proxy", "callback=f&url=" + SiteTeste.Endereco),
                new HttpResponse(new StringWriter()));
            // The controller needs this context for Proxy to write to pedido.Response, which is
            // what the check reads.
            tela.ControllerContext = new ControllerContext(new HttpContextWrapper(pedido), new RouteData(), tela);

            tela.Proxy(SiteTeste.Endereco, "f");

            // The proxy answers 403 for that url.
            Assert.Equal(403, pedido.Response.StatusCode);
        }

        /// <summary>
        /// A SignalR user that belongs to another connection. It passes null as the base class's
        /// first argument and does nothing when disconnected.
        /// </summary>
        private class UsuarioDeOutraConexao : UsuarioSignalR
        {
            public UsuarioDeOutraConexao(string connectionId, int codigoUsuario) : base(null, connectionId, codigoUsuario) { }
            public override void UsuarioDesconectado() { }
        }

        [Fact]
        public void TempoReal_Solicitacao4_NaoTomaAConexaoDeOutroUsuario()
        {
            Telas.Controller<Area.Operacao.Controllers.SourceOperacaoController>();
            var online = UsuariosSingalROnline.Instance(TipoPersistenteConnection.TempoReal);
            // Connection "H3-310091" is registered for user 310091.
            online.Add("H3-310091", new UsuarioDeOutraConexao("H3-310091", 310091));

            // Connection "H3-310092" sends a type 4 request whose content names the other user's
            // connection.
            new TempoRealPC().ProcessarMensagemUsuario("{\"TipoSolicitacao\":\"4\",\"Conteudo\":\"H3-310091\"}", "H3-310092");

            // No user may end up registered under the sender's connection.
            Assert.Null(online.Get("H3-310092"));
        }

        [Fact]
        public void DetalhesEnlaces_JanelaDeHorario_SemOsTerminaisDeOutraOperacao()
        {
            var quando = new DateTime(2026, 1, 10, 10, 0, 0);
            Linha("OPERACOES", "CODIGO", 310095, "DESCRICAO", "OPERACAO H3", "CODIGOEMPRESA", 310001, "APAGADO", "F",
                "HORARIOVERAO_SERVIDOR_INICIO", quando.Date, "HORARIOVERAO_SERVIDOR_FIM", quando.Date);
            Linha("LINHAS", "CODIGO", 310095, "CODIGOEMPRESA", 310001, "DESCRICAO", "LINHA H3", "APAGADO", "F");
            Linha("LINHAS_TABELAS", "CODIGO", 310095, "CODIGO_LINHA", 310095, "DATA_EXECUCAO", quando.Date, "DATA_HORA_INSERCAO", quando.Date);
            // Two terminals of operation 310095, 30 minutes apart, in groups 310095 and 310096.
            for (var i = 0; i < 2; i++)
                Linha("LINHAS_TERMINAIS", "CODIGO", 310095 + i, "CODIGO_LINHAS_TABELAS", 310095, "CODIGO_LINHA", 310095, "CODIGO_OPERACAO", 310095,
                    "CODIGO_GRUPO_ENTIDADE", 310095 + i, "HORA_PREVISTA_CHEGADA", quando.AddMinutes(30 * i), "HORA_PREVISTA_SAIDA", quando.AddMinutes(30 * i));
            // An active link from the first terminal's group to the second's.
            Linha("LINHAS_ENLACES", "CODIGO", 310095, "CODIGOLINHA", 310095, "CODIGOGRUPOENTIDADEINI", 310095, "CODIGOGRUPOENTIDADEFIM", 310096,
                "DISTANCIATOTAL", 0, "VIGENCIA_DE", quando.Date, "ATIVO", "T", "APAGADO", "F");

            var enlaces = SiteTeste.Get("Operacao/DetalhesEnlaces/EnlacesTerminaisList?fcv=310095&codigosLinhas=310095&data=2026-01-10&horarioDe=10:00&horarioAte=10:30");

            // The window from 10:00 to 10:30 covers both terminals, yet the expected body is
            // empty.
            Assert.Equal(string.Empty, enlaces.Texto());
        }

        [Fact]
        public void TempoReal_FiltroDeUmUsuario_NaoCortaOsAlarmesDaFcvEmCacheDosOutros()
        {
            // Two alarms whose terminals belong to operations 1 and 2.
            var alarmes = new[] { 1, 2 }.Select(operacao => new global::Contexto.Operacao.Entidades.VeiculoAlarme
                { Codigo = 310200 + operacao, TerminalOcorrencia = new global::Contexto.Operacao.Entidades.LinhaTerminal { CodigoOperacao = operacao } }).ToList();
            var fcv = new global::Dominio.Operacao.ObjetoValor.FcvOP
            {
                // EnlaceAtual's operation is 0, so neither alarm's operation matches it.
                Codigo = 310201, ListaOperacoes = new System.Collections.Generic.List<global::Contexto.Operacao.Entidades.Operacoes>(),
                EnlaceAtual = new global::Dominio.Operacao.ObjetoValor.LinhaTerminalOP { CodigoOperacao = 0 }, VeiculosAlarmes = alarmes
            };
            // a memory cache of its own: the trip bus of this process reloads the trips of the default one
            var cache = new global::InfraEstrutura.CacheGenerico();
            // Sets the cache's _cache property through reflection to a new MemoryCache, so this
            // test's FCV is kept apart from the default cache.
            typeof(global::InfraEstrutura.CacheGenerico).GetProperty("_cache").SetValue(cache, new System.Runtime.Caching.MemoryCache("H3"));
            cache.Adicionar(global::Dominio.Comum.Especificacao.GerarChaveCache.ChaveFcvOP(310201), fcv);
            var servico = new global::Dominio.Operacao.Servicos.Aplicacao.OperacaoCache(cache);
            // Runs FiltrarFCVs for one connection, with each requested operation mapped to an
            // empty vehicle list, and expects exactly one FCV back.
            global::Dominio.Operacao.ObjetoValor.FcvOP Filtrar(string conexao, params int[] operacoes) =>
                Assert.Single(servico.FiltrarFCVs(conexao, new global::Contexto.Comum.Entidades.FiltroUsuario(),
                    operacoes.ToDictionary(c => c, c => new System.Collections.Generic.List<global::Contexto.Comum.Entidades.Veiculo>()), 0));

            // User "H3-A", with operation 1 only, sees one alarm.
            Assert.Single(Filtrar("H3-A", 1).VeiculosAlarmes);

            // User "H3-B" then sees both alarms. This runs after "H3-A", so the first filter must
            // not have trimmed the cached FCV.
            Assert.Equal(2, Filtrar("H3-B", 1, 2).VeiculosAlarmes.Count);
        }

        [Fact]
        public void Historico_TerminalAindaNaoAlcancado_NaoDerrubaABusca()
        {
            var quando = new DateTime(2026, 1, 10, 10, 0, 0);
            // Two terminals of FCV 310110, the second one 30 minutes after the first.
            for (var i = 0; i < 2; i++)
                Linha("LINHAS_TERMINAIS", "CODIGO", 310110 + i, "CODIGO_LINHAS_TABELAS", 310110, "CODIGO_LINHA", 310110, "CODIGO_OPERACAO", 310110,
                    "CODIGO_GRUPO_ENTIDADE", 310110 + i, "HORA_PREVISTA_CHEGADA", quando.AddMinutes(30 * i), "HORA_PREVISTA_SAIDA", quando.AddMinutes(30 * i));

            // Asks for the history at the second terminal, 310111.
            var resposta = SiteTeste.Get("Operacao/Historico/BuscarHistoricoTerminal?codigoVeiculo=310011&codigoFcv=310110&codigoTerminal=310111");

            // Only the HTTP status is checked: 200 instead of an error.
            Assert.Equal(System.Net.HttpStatusCode.OK, resposta.StatusCode);
        }

        /// <summary>Two processes share the trip sheets' code list: each one's store and removal keeps the sheets the other one stored.</summary>
        [Fact]
        public void RalriLioCache_ArmazenarERemover_MantemAsFichasDoOutroProcesso()
        {
            // The container's cache is cast to its class so it can be used beside a second
            // instance built directly.
            var cache = (global::Dominio.Operacao.Servicos.Dados.OperacaoRalriLioCache)ServidorDadosTeste.Container.Value.Resolve<IOperacaoRalriLioCache>();
            // This second instance plays the other process; both read and write the same list of
            // codes.
            var outroProcesso = new global::Dominio.Operacao.Servicos.Dados.OperacaoRalriLioCache();
            global::Dominio.Operacao.ObjetoValor.FcvOP Ficha(int codigo) => new global::Dominio.Operacao.ObjetoValor.FcvOP { Codigo = codigo };

            // After each process stores one FCV, the container's cache lists the other process's
            // FCV too.
            outroProcesso.ArmazenarFCV(Ficha(310301));
            cache.ArmazenarFCV(Ficha(310302));
            Assert.Contains(310301, cache.CarregarFCVs().Select(f => f.Codigo));

            // The other process stores 310303, and then this cache removes its own 310302.
            outroProcesso.ArmazenarFCV(Ficha(310303));
            cache.RemoverFCV(310302);
            // Sorted, the remaining codes are 310301 and 310303. So the removal kept both of the
            // other process's FCVs, including the one stored after this cache last stored.
            Assert.Equal(new[] { 310301, 310303 }, cache.CarregarFCVs().Select(f => f.Codigo).OrderBy(c => c));
        }
    }
}
