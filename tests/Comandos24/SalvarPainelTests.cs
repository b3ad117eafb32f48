using Dominio.Terminais.Comandos;
using Dominio.Terminais.ObjetoValor;
using Enterprise.Tests.ServidorDados;
using InfraEstrutura.BarramentoComando.Contratos;
using Enterprise.Tests.Site;
using System;
using Unity;
using Xunit;

namespace Enterprise.Tests.Comandos24
{
    /// <summary>
    /// A panel save that fails part way (the template's default configuration has no company
    /// settings to copy) must leave no panel behind.
    /// </summary>
    public class SalvarPainelTests
    {
        [Fact]
        public void SalvarPainel_QueFalha_NaoDeixaLinhas()
        {
            const int codigo = 700001;
            SiteTeste.Sql("delete from painel_template where codigo_template_config in (select codigo from template_config where codigo_template = @p0)", codigo);
            SiteTeste.Sql("delete from template_config where codigo_template = @p0", codigo);
            SiteTeste.Sql("delete from paineis where codigo_empresa = @p0", codigo);
            SiteTeste.Sql("insert into template_config (codigo, codigo_template, customizado) values (@p0, @p0, 0)", codigo);

            var barramento = ServidorDadosTeste.Container.Value.Resolve<IBarramentoComando>();
            var resposta = barramento.EnviarComandoGenerico(new SalvarPainelComando(new PainelAdministrativo
            {
                CodigoEmpresa = codigo, CodigoTemplate = codigo, CodigoDispositivo = codigo, CodigoLocal = "L", DescricaoLocal = "Local"
            }));

            Assert.False(resposta.IsSucesso);
            Assert.Equal(0, Convert.ToInt32(SiteTeste.Sql("select count(*) from paineis where codigo_empresa = @p0", codigo)));
            Assert.Equal(1, Convert.ToInt32(SiteTeste.Sql("select count(*) from template_config where codigo_template = @p0", codigo)));
        }
    }
}
