/*
 * Checks the VeiculosGenerico area through the data server API, the site and, for the cache task,
 * a consultation service resolved from a child of the data server container. Tests lay out rows
 * with Linha under fixed codes (Base + n or 31005x), query them back and compare JSON fields.
 * VeiculoComDispositivo is the shared setup for a vehicle with one device. The GradeDeVeiculos
 * collection keeps xUnit from running these tests in parallel with VeiculosTests, which replaces
 * the same MemoryCache.Default grid entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Caching;
using Dominio.VeiculosGenerico.Contratos.Aplicacao;
using Dominio.VeiculosGenerico.Enumeradores;
using Dominio.VeiculosGenerico.Especificacao;
using Dominio.VeiculosGenerico.ObjetoValor;
using Dominio.VeiculosGenerico.Tasks;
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
    /// <summary>VeiculosGenerico: the vehicles panel (grid, user filters) a vehicle's details (latest positions, alarm treatment, references, measuring tool) and the grid's cache task.</summary>
    [Collection("GradeDeVeiculos")]
    public class VeiculosGenericoTests
    {
        [Fact]
        public void PainelVeiculos_ManterFiltroUsuario_GuardaOFiltro()
        {
            // Clears this user's saved filters first, so Assert.Single below sees only the filter
            // saved in this run.
            SiteTeste.Sql("delete from \"FILTROS_USUARIOS_VEICULOS\" where \"CODIGO_USUARIO\" = @p0", Base + 1);

            // The command answers a bare boolean, cast directly rather than read from a Sucesso
            // field.
            Assert.True((bool)ServidorDadosApi.Post("VeiculosGenerico/Comando/ManterFiltroUsuarioVeiculo", new
            {
                CodigoUsuario = Base + 1, Veiculos = "801,802", Operacoes = "9", DataHora = DateTime.Today, StatusAlarme = "P"
            }).Json());

            // The query narrows the filters with an OData $filter on CodigoUsuario, Base + 1.
            var filtro = ServidorDadosApi.Get("VeiculosGenerico/Consulta/CarregarFiltrosUsuariosVeiculos?$filter=CodigoUsuario eq " + (Base + 1)).Json();
            Assert.Equal("801,802", (string)Assert.Single(filtro)["Veiculos"]);
        }

        [Fact]
        public void DetalhesVeiculo_UltimasPosicoes_AsMaisNovasEmOrdem()
        {
            Linha("VEICULOS", "CODIGO", Base + 11, "IDENTIFICADOR", "H8V" + (Base + 11), "CODIGOEMPRESA", Base + 1, "APAGADO", "F");
            // Three positions at hours 10, 11 and 12, with speeds 0, 10 and 20. DATAHORA_GMT is
            // three hours later on each one.
            for (var i = 0; i < 3; i++)
                Linha("RASTREAMENTO_HISTORICO", "CODIGO", Base + 11 + i, "CODIGOVEICULO", Base + 11, "DATAHORA", new DateTime(2026, 1, 1, 10 + i, 0, 0),
                    "DATAHORA_GMT", new DateTime(2026, 1, 1, 13 + i, 0, 0), "VELOCIDADE", 10 * i, "LATITUDE", 0, "LONGITUDE", 0, "SINALCELULAR", 0, "SINALGPS", 0,
                    "CODIGO_PENDENCIA", 0, "PARADO", "F", "CODIGODISPOSITIVO", 0, "FRENAGEM", 0, "GIROMOTOR", 0);

            // With quantidade=2 the two newest points are speeds 10 and 20. The oldest point
            // (speed 0) must be dropped, and the expected sequence puts them oldest first.
            var posicoes = ServidorDadosApi.Get("VeiculosGenerico/Consulta/CarregarUltimosHistoricosPorQuantidade?codigoVeiculo=" + (Base + 11) + "&quantidade=2").Json();

            Assert.Equal(new[] { 10, 20 }, posicoes.Select(p => (int)p["Velocidade"]));
        }

        [Fact]
        public void DetalhesVeiculo_TelaUltimasPosicoes_PontoSemCoordenadasVemSemPosicao()
        {
            Linha("VEICULOS", "CODIGO", Base + 14, "IDENTIFICADOR", "H8V" + (Base + 14), "CODIGOEMPRESA", Base + 1, "APAGADO", "F");
            // LATITUDE, LONGITUDE and the signal columns are not set on this point; this is the
            // "no coordinates" case.
            Linha("RASTREAMENTO_HISTORICO", "CODIGO", Base + 14, "CODIGOVEICULO", Base + 14, "DATAHORA", new DateTime(2026, 1, 1, 10, 0, 0),
                "DATAHORA_GMT", new DateTime(2026, 1, 1, 13, 0, 0), "VELOCIDADE", 30, "PARADO", "F", "CODIGO_PENDENCIA", 0, "CODIGODISPOSITIVO", 0);

            // Goes through the site's details screen, whose answer wraps the points in a Lista
            // field.
            var historico = Newtonsoft.Json.Linq.JToken.Parse(SiteTeste.Get("VeiculosGenerico/VeiculoGenericoDetalhes/BuscarUltimosHistoricosPorQuantidade?codigoVeiculo=" + (Base + 14) + "&quantidade=1").Texto());

            Assert.Equal(30, (int)Assert.Single(historico["Lista"])["Velocidade"]);
        }

        /// <summary>The extra history after a date gives the points right after it, oldest first, even when the rows were stored out of time order.</summary>
        [Fact]
        public void DetalhesVeiculo_HistoricoAdicionalPosterior_OsPontosLogoAposAData()
        {
            Linha("VEICULOS", "CODIGO", Base + 4474, "IDENTIFICADOR", "H44V74", "CODIGOEMPRESA", 310001, "APAGADO", "F", "CODIGOTIPO", 310001);
            // Rows are written newest first, and each CODIGO is Base + 4464 + hour (Base + 4477
            // down to Base + 4474), so neither write order nor code order follows time. VELOCIDADE
            // equals the hour, so a speed names its point.
            foreach (var hora in new[] { 13, 12, 11, 10 })
                Linha("RASTREAMENTO_HISTORICO", "CODIGO", Base + 4464 + hora, "CODIGOVEICULO", Base + 4474, "DATAHORA", new DateTime(2026, 1, 10, hora, 0, 0),
                    "VELOCIDADE", hora, "LATITUDE", 0, "LONGITUDE", 0, "SINALCELULAR", 0, "SINALGPS", 0, "CODIGO_PENDENCIA", 0, "PARADO", "F",
                    "CODIGODISPOSITIVO", 0, "FRENAGEM", 0, "GIROMOTOR", 0);

            // Searching after 09:30 with quantidade 2 must give the 10:00 and 11:00 points, in
            // that order: speeds 10 then 11.
            var posicoes = ServidorDadosApi.Get("VeiculosGenerico/Consulta/CarregarHistoricoAdicional?codigoVeiculo=" + (Base + 4474)
                + "&dataBusca=2026-01-10T09:30:00&condicaoBuscaHistorico=" + (int)CondicaoBuscaHistorico.Posterior + "&quantidade=2").Json();

            Assert.Equal(new[] { 10, 11 }, posicoes.Select(p => (int)p["Velocidade"]));
        }

        /// <summary>
        /// Vehicle, device (serial SERIE-H3) and vehicle–device link all share the same code, with
        /// REMOVIDO "F" on the link.
        /// </summary>
        private static void VeiculoComDispositivo(int codigo)
        {
            Linha("VEICULOS", "CODIGO", codigo, "IDENTIFICADOR", "H3V" + codigo, "CODIGOEMPRESA", 310001, "APAGADO", "F", "CODIGOTIPO", 310001);
            Linha("DISPOSITIVOS", "CODIGO", codigo, "NUMERO_SERIE", "SERIE-H3", "APAGADO", "F", "CODIGOTIPODISPOSITIVO", 1, "STATUS_IGNICAO", "L");
            Linha("VEICULOS_DISPOSITIVOS", "CODIGO", codigo, "CODIGOVEICULO", codigo, "CODIGODISPOSITIVO", codigo, "REMOVIDO", "F", "DATAHORA_ATIVACAO", new DateTime(2026, 1, 1));
        }

        [Fact]
        public void PainelVeiculos_Grid_VeiculoComSeuDispositivo()
        {
            VeiculoComDispositivo(310051);

            // The grid row for one vehicle joins in the device, which is how NumeroSerie comes to
            // be SERIE-H3.
            var veiculo = ServidorDadosApi.Get("VeiculosGenerico/Consulta/CarregarVeiculoGridSinVeiculosComPeriodico?codigoVeiculo=310051").Json();

            Assert.Equal("H3V310051", (string)veiculo["Identificador"]);
            Assert.Equal("SERIE-H3", (string)veiculo["NumeroSerie"]);
        }

        [Fact]
        public void DetalhesVeiculo_Referencias_PelaDescricaoNaEmpresa()
        {
            Linha("REFERENCIAS_TIPO", "CODIGO", 310051, "CODIGOEMPRESA", 310051, "APAGADO", "F", "DESCRICAO", "TIPO REFERENCIA H3");
            Linha("REFERENCIAS", "CODIGO", 310051, "DESCRICAO", "Padaria Central H3", "CODIGOEMPRESA", 310051, "APAGADO", "F", "CODIGOTIPOREFERNCIA", 310051,
                "LATITUDE", 0, "LONGITUDE", 0, "RAIO", 50);

            // "padaria" is lower case and only part of "Padaria Central H3", and the single
            // expected match must still be found within company 310051.
            var referencias = ServidorDadosApi.Get("VeiculosGenerico/Consulta/ConsultaReferencias?valor=padaria&codigoEmpresa=310051").Json();

            // Tipo is the REFERENCIAS_TIPO description reached through CODIGOTIPOREFERNCIA 310051.
            Assert.Equal("TIPO REFERENCIA H3", (string)Assert.Single(referencias)["Tipo"]);
        }

        [Fact]
        public void FerramentaTrena_DistanciasDoVeiculoComODelta()
        {
            Linha("VEICULOS", "CODIGO", 310052, "IDENTIFICADOR", "H3V52", "CODIGOEMPRESA", 310001, "APAGADO", "F", "CODIGOTIPO", 310001);
            // The history row carries TRENA 1200.
            Linha("RASTREAMENTO_HISTORICO", "CODIGO", 310052, "CODIGOVEICULO", 310052, "DATAHORA", new DateTime(2026, 1, 8, 10, 0, 0), "TRENA", 1200,
                "VELOCIDADE", 0, "LATITUDE", 0, "LONGITUDE", 0, "SINALCELULAR", 0, "SINALGPS", 0, "CODIGO_PENDENCIA", 0, "PARADO", "F", "CODIGODISPOSITIVO", 0,
                "FRENAGEM", 0, "GIROMOTOR", 0);
            // An info row on that history row, with IDENTIFICADOR "54" and VALOR 35, is what comes
            // back as TrenaDelta.
            Linha("RASTREAMENTO_HISTORICO_INFO", "CODIGO", 310052, "CODIGOHISTORICO", 310052, "IDENTIFICADOR", "54", "VALOR", 35);

            // The period covers only the day of the single history row, so exactly one result is
            // expected.
            var trena = Assert.Single(ServidorDadosApi.Get("VeiculosGenerico/Consulta/CarregarDadosTrena?codigoVeiculo=310052&dataInicio=2026-01-08T00:00:00&dataFim=2026-01-08T23:00:00").Json());

            Assert.Equal(1200, (int)trena["Trena"]);
            Assert.Equal(35, (int)trena["TrenaDelta"]);
        }

        [Fact]
        public void TarefaCacheGrid_RecarregaOGridQueOPainelLe()
        {
            VeiculoComDispositivo(310053);
            // A child container keeps the IClienteGenerico registration, which points at the test
            // site's api/ route, out of the shared data server container.
            var escopo = ServidorDadosTeste.Container.Value.CreateChildContainer();
            escopo.RegisterType<IClienteGenerico, ClienteGenerico>(new InjectionConstructor(SiteTeste.Endereco + "api/"));
            var consulta = escopo.Resolve<IVeiculosGenericoConsultaServico>();
            // Stores an empty grid first, so vehicle 310053 can be in the grid afterwards only if
            // the task reloaded it.
            MemoryCache.Default.Set(GerarChaveCache.GetKeyVeiculosGridSinVeiculos(), new List<VeiculoItemGrid>(), new CacheItemPolicy());

            // Runs the task body once by calling run(null); the assertion reads the grid straight
            // after.
            TarefaSemTimer.Criar<TaskRecycleCacheHelperVeiculosGrid>(consulta).run(null);

            Assert.Contains(consulta.CarregarVeiculosPeriodicosGrid(), v => v.CodigoVeiculo == 310053);
        }

        [Fact]
        public void DetalhesVeiculo_TratarAlarmes_GravaOStatusEAObservacao()
        {
            Linha("TIPOS_USUARIOS", "CODIGO", 310055, "DESCRICAO", "TIPO H3", "APAGADO", "F", "NIVEL_ACESSO", 1);
            Linha("ALARMES_EVENTOS", "CODIGO", 310055, "CODIGOEVENTO", 310055, "CODIGOTIPOUSUARIO", 310055, "ATIVAR_TELEMETRIA", "F", "NOTIFICAR_RAST_GERAL", "F",
                "NOTIFICAR_RAST_SETORES", "F");
            // The vehicle alarm starts pending (STATUS "P") and links to alarm event 310055, whose
            // user type 310055 is set up just above.
            Linha("VEICULOS_ALARMES", "CODIGO", 310055, "CODIGOVEICULO", 310051, "CODIGOAVL", 0, "CODIGODISPOSITIVO", 0, "CODIGOALARMEEVENTO", 310055,
                "CODIGOEMPRESA", 310001, "DATAHORA_ALARME", new DateTime(2026, 1, 6, 9, 0, 0), "DATAHORA_INSERCAO", new DateTime(2026, 1, 6, 9, 0, 0),
                "STATUS", "P", "ESTORNADO", "F", "CODIGO_OPERACAO", 1, "LATITUDE", 0, "LONGITUDE", 0, "PROCESSADO", "T", "AGUARDO_HISTORICO", "F");

            // The command's answer is not checked; the read-back below shows whether STATUS and
            // OBSERVACAO were written.
            ServidorDadosApi.Post("VeiculosGenerico/Comando/TratarAlarmesVeiculo", new
            {
                Codigos = new[] { 310055 }, Status = "T", Observacao = "TRATADO H3", CodigoUsuario = 310001
            }).Json();

            var alarme = Assert.Single(ServidorDadosApi.Get("VeiculosGenerico/Consulta/CarregarVeiculosAlarmes?$filter=Codigo eq 310055").Json());
            Assert.Equal("T", (string)alarme["Status"]);
            Assert.Equal("TRATADO H3", (string)alarme["Observacao"]);
        }
    }
}
