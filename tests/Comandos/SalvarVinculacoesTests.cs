using Contexto.Controle.Entidades.TabelasVerticais;
using Dominio.Controle.Comandos;
using Dominio.Controle.Contratos.Dados;
using Dominio.Controle.ObjetoValor;
using Enterprise.Tests.ServidorDados;
using Enterprise.Tests.Site;
using System;
using Unity;
using Xunit;
using AplicacaoControle = Dominio.Controle.ObjetoValor.Aplicacao;

namespace Enterprise.Tests.Comandos
{
    /// <summary>
    /// Saving an application's link of two vertical tables answers the link response the
    /// configuration screen reads, and keeps the link.
    /// </summary>
    public class SalvarVinculacoesTests
    {
        [Fact]
        public void SalvarVinculacoes_RespondeAVinculacaoSalva()
        {
            const int codigo = 700002;
            // An earlier run's link is cleared, so the count at the end is exactly one.
            SiteTeste.Sql("delete from config_app_vinculacao where codigo_configuracao_app = @p0", codigo);
            var aplicacao = new AplicacaoControle
            {
                Codigo = codigo,
                TabelasVinculacao = new[] { new AplicacaoVinculacao
                {
                    CodigoVinculacaoTabelas = codigo, Descricao = "Vinculacao 700002", Identificador = "V700002",
                    CamposVinculacaoPaiDireita = new[] { new TabelaVerticalCampo { Codigo = codigo, Identificador = "PAI", CodigoCampoTipo = 2 } },
                    CamposVinculacaoFilhoDireita = new[] { new TabelaVerticalCampo { Codigo = codigo + 1, Identificador = "FILHO", CodigoCampoTipo = 1 } }
                } }
            };

            var resposta = ServidorDadosTeste.Container.Value.Resolve<IControleComandoServicoDados>().SalvarVinculacoes(new SalvarVinculacoesComando(aplicacao));

            // Checked before IsSucesso, so a null response fails as an assertion rather than a
            // NullReferenceException.
            Assert.NotNull(resposta);
            Assert.True(resposta.IsSucesso);
            Assert.Equal(1, Convert.ToInt32(SiteTeste.Sql("select count(*) from config_app_vinculacao where codigo_configuracao_app = @p0", codigo)));
        }
    }
}
