using Dominio.Terminais.Comandos;
using Dominio.Terminais.Contratos.Dados;
using Dominio.Terminais.ObjetoValor;
using Enterprise.Tests.ServidorDados;
using Enterprise.Tests.Site;
using System;
using Unity;
using Xunit;

namespace Enterprise.Tests.Comandos
{
    /// <summary>
    /// A panel save that fails part way (the template's default configuration has no company
    /// settings to copy) answers its failure and leaves no panel, device link or configuration behind.
    /// </summary>
    public class SalvarPainelTests
    {
        [Fact]
        public void SalvarPainel_QueFalha_NaoDeixaLinhas()
        {
            const int codigo = 700001;
            // Rows from an earlier run are cleared in child-to-parent order, all keyed by the same
            // code.
            SiteTeste.Sql("delete from painel_dispositivos where codigo_dispositivo = @p0", codigo);
            SiteTeste.Sql("delete from painel_template where codigo_template_config in (select codigo from template_config where codigo_template = @p0)", codigo);
            SiteTeste.Sql("delete from template_config where codigo_template = @p0", codigo);
            SiteTeste.Sql("delete from paineis where codigo_empresa = @p0", codigo);
            // Only a template configuration is set up, with nothing for the save to copy, so the
            // save fails after it has begun writing.
            SiteTeste.Sql("insert into template_config (codigo, codigo_template, customizado) values (@p0, @p0, 0)", codigo);

            var resposta = ServidorDadosTeste.Container.Value.Resolve<ITerminaisComandoServicoDados>().SalvarPainel(new SalvarPainelComando(new PainelAdministrativo
            {
                CodigoEmpresa = codigo, CodigoTemplate = codigo, CodigoDispositivo = codigo, CodigoLocal = "L", DescricaoLocal = "Local"
            }));

            Assert.False(resposta.Sucesso);
            Assert.NotEmpty(resposta.MensagemErro);
            Assert.Equal(0, Convert.ToInt32(SiteTeste.Sql("select count(*) from paineis where codigo_empresa = @p0", codigo)));
            Assert.Equal(0, Convert.ToInt32(SiteTeste.Sql("select count(*) from painel_dispositivos where codigo_dispositivo = @p0", codigo)));
            // The configuration row set up above survives; only what the failed save wrote is
            // undone.
            Assert.Equal(1, Convert.ToInt32(SiteTeste.Sql("select count(*) from template_config where codigo_template = @p0", codigo)));
        }
    }
}
