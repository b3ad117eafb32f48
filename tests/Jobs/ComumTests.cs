using Dominio.Comum.Alarmes.Contrato.Aplicacao;
using Dominio.Comum.Alarmes.Task;
using Dominio.Comum.Helpers;
using Enterprise.Tests.ServidorDados;
using Enterprise.Tests.Site;
using Enterprise.Tests.Tarefas;
using InfraEstrutura;
using InfraEstrutura.Geral;
using Unity;
using Unity.Injection;
using Xunit;
using static Enterprise.Tests.Jobs.Dados;

namespace Enterprise.Tests.Jobs
{
    /// <summary>Comum: the common data the screens read (periods, drivers, settings, logos, permissions) and the alarm-cache task.</summary>
    public class ComumTests
    {
        [Fact]
        public void DadosComuns_Periodos_DaEmpresaComAgendaNaOperacao()
        {
            // The period reaches its operation through its visit agenda Base + 2. That agenda is
            // the CODIGOAGENDA of the operation sector, whose operation Base + 3 is what the
            // period reports.
            Linha("PERIODOS", "CODIGO", Base + 1, "DESCRICAO", "MANHA H8", "CODIGOEMPRESA", Base + 1, "APAGADO", "F");
            Linha("PERIODOS_VISITA_AGENDA", "CODIGO", Base + 1, "CODIGOPERIODO", Base + 1, "CODIGOPERIODOVISITA", Base + 2, "APAGADO", "F");
            Linha("OPERACOES_SETORES", "CODIGO", Base + 1, "CODIGOOPERACAO", Base + 3, "CODIGOSETOR", Base + 4, "CODIGOAGENDA", Base + 2);

            var periodos = ServidorDadosApi.Get("Comum/Consulta/CarregarPeriodos?codigoEmpresa=" + (Base + 1)).Json();

            var periodo = Assert.Single(periodos);
            Assert.Equal("MANHA H8", (string)periodo["Descricao"]);
            Assert.Equal(Base + 3, (int)periodo["CodigoOperacao"]);
        }

        [Fact]
        public void DadosComuns_Logotipo_DaEmpresa()
        {
            // The logo bytes come back in base64: bytes 1, 2, 3 read as "AQID".
            Linha("VIEW_LOGOTIPO_EMPRESAS", "CODIGO", Base + 1, "LOGOTIPO", new byte[] { 1, 2, 3 });

            var logotipo = ServidorDadosApi.Get("Comum/Consulta/CarregarLogotipoPorEmpresa?codigoEmpresa=" + (Base + 1)).Json();

            Assert.Equal("AQID", (string)logotipo["Logotipo"]);
        }

        [Fact]
        public void DadosComuns_Permissoes_SoPerfisWebDoTipoDeUsuario()
        {
            // Both profiles belong to the same user type, but only the one with WEB T is returned,
            // so the single Tag is 8001.
            Linha("PERFIL", "CODIGO", Base + 1, "DESCRICAO", "WEB H8", "WEB", "T", "TAG", 8001);
            Linha("PERFIL", "CODIGO", Base + 2, "DESCRICAO", "DESKTOP H8", "WEB", "F", "TAG", 8002);
            Linha("PERMISSOES", "CODIGO", Base + 1, "CODIGOTIPOUSUARIO", Base + 1, "CODIGOPERFIL", Base + 1);
            Linha("PERMISSOES", "CODIGO", Base + 2, "CODIGOTIPOUSUARIO", Base + 1, "CODIGOPERFIL", Base + 2);

            var perfis = ServidorDadosApi.Get("Comum/Consulta/CarregarPermissoesPorTipoUsuario?codigoTipoUsuario=" + (Base + 1)).Json();

            Assert.Equal(8001, (int)Assert.Single(perfis)["Tag"]);
        }

        [Fact]
        public void DadosComuns_ConfiguracaoMapa_DaEmpresa()
        {
            Linha("EMPRESAS_MAPA", "CODIGO", Base + 1, "CODIGOEMPRESA", Base + 1, "TIPO", "HERE", "CHAVE", "CHAVE-H8");

            var mapa = ServidorDadosApi.Get("Comum/Consulta/CarregarEmpresaMapa?codigoEmpresa=" + (Base + 1)).Json();

            Assert.Equal("CHAVE-H8", (string)mapa["Chave"]);
        }

        [Fact]
        public void DadosComuns_TelaConfiguracoesGerais_DaUmTipoDeMapa()
        {
            var configuracoes = Telas.Json(Telas.Controller<Area.Comum.Controllers.ComumController>().CarregarConfiguracoesGerais());

            // Only the key's presence is checked, because its value depends on the settings.
            Assert.NotNull(configuracoes["tipoMapa"]);
        }

        [Fact]
        public void DadosComuns_Motoristas_DaTabelaVerticalDaEmpresa()
        {
            // These rows make up the vertical-table configuration for company 310001 that the
            // drivers query reads.
            const int codigo = 310001;
            Linha("CONFIG_APP", "CODIGO", codigo, "NOME_APLICATIVO", "CADASTROS_TABVERMOTORISTA", "CODIGO_EMPRESA", codigo);
            Linha("CONFIG_APP_TABELAS", "CODIGO", codigo, "CODIGO_TABELAS_VERTICAIS", codigo, "IDENTIFICADOR", "TB_MOTORISTAS_VERT", "CODIGO_CONFIG_APP", codigo);
            // Per the asserts, the field with return key type 2 (CPO_CRACHA) is read as Matricula
            // and the one with type 1 (CPO_NOME) as Nome.
            Linha("CONFIG_APP_TABELAS_CAMPOS", "CODIGO", codigo, "CODIGO_CONFIG_APP_TABELA", codigo, "CODIGO_CAMPO_TABELA_VERTICAL", codigo,
                "TIPO_CAMPO_CHAVE_RETORNO", 2, "TIPO_CAMPO_TABELA_VERTICAL", 1, "IDENTIFICADOR", "CPO_CRACHA");
            Linha("CONFIG_APP_TABELAS_CAMPOS", "CODIGO", codigo + 1, "CODIGO_CONFIG_APP_TABELA", codigo, "CODIGO_CAMPO_TABELA_VERTICAL", codigo + 1,
                "TIPO_CAMPO_CHAVE_RETORNO", 1, "TIPO_CAMPO_TABELA_VERTICAL", 1, "IDENTIFICADOR", "CPO_NOME");
            // Both values share group 310001, so they form a single driver.
            Linha("TAB_VERT_REPOSITORIO", "CODIGO", codigo, "CODIGO_GRUPO", codigo, "APAGADO", "F", "CODIGO_TABELA", codigo, "CODIGO_CAMPO", codigo, "VALOR_STRING", "C310");
            Linha("TAB_VERT_REPOSITORIO", "CODIGO", codigo + 1, "CODIGO_GRUPO", codigo, "APAGADO", "F", "CODIGO_TABELA", codigo, "CODIGO_CAMPO", codigo + 1, "VALOR_STRING", "MOTORISTA H3");

            var motorista = Assert.Single(ServidorDadosApi.Get("Comum/Consulta/CarregarMotoristas?codigoEmpresa=" + codigo).Json());

            Assert.Equal("MOTORISTA H3", (string)motorista["Nome"]);
            Assert.Equal("C310", (string)motorista["Matricula"]);
        }

        [Fact]
        public void TarefaCacheAlarmes_GuardaADescricaoDoUsuarioDoEvento()
        {
            Linha("DISPOSITIVOS_EVENTOS", "CODIGO", 310001, "DESCRICAO", "EVENTO H3", "APAGADO", "F");
            Linha("ALARMES_EVENTOS", "CODIGO", 310001, "CODIGOEVENTO", 310001, "DESCRICAO_USUARIO", "ALARME H3");
            // A child container keeps this client registration out of the shared container.
            var escopo = ServidorDadosTeste.Container.Value.CreateChildContainer();
            // The alarms query service reaches the site's api through this client.
            escopo.RegisterType<IClienteGenerico, ClienteGenerico>(new InjectionConstructor(SiteTeste.Endereco + "api/"));

            // run is called directly with a null argument, so no timer is involved.
            TarefaSemTimer.Criar<TaskRecycleCacheHelperAlarmeEvento>(escopo.Resolve<IAlarmesConsultaServico>()).run(null);

            // The cache is keyed by event code and holds the alarm's user description, not the
            // device event's description.
            Assert.Equal("ALARME H3", HelperAlarmeEvento.AlarmeEvento[310001].Descricao);
        }
    }
}
