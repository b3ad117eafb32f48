using Xunit;
using static Enterprise.Tests.Jobs.Dados;

namespace Enterprise.Tests.Jobs
{
    /// <summary>Comum: the common data the screens read (periods, settings, logos, permissions).</summary>
    public class ComumTests
    {
        [Fact]
        public void DadosComuns_Periodos_DaEmpresaComAgendaNaOperacao()
        {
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
            Linha("VIEW_LOGOTIPO_EMPRESAS", "CODIGO", Base + 1, "LOGOTIPO", new byte[] { 1, 2, 3 });

            var logotipo = ServidorDadosApi.Get("Comum/Consulta/CarregarLogotipoPorEmpresa?codigoEmpresa=" + (Base + 1)).Json();

            Assert.Equal("AQID", (string)logotipo["Logotipo"]);
        }

        [Fact]
        public void DadosComuns_Permissoes_SoPerfisWebDoTipoDeUsuario()
        {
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

            Assert.NotNull(configuracoes["tipoMapa"]);
        }
    }
}
