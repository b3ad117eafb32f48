using Dominio.EditorRotas.Comandos;
using Dominio.EditorRotas.ObjetoValor;
using Enterprise.Tests.ServidorDados;
using Enterprise.Tests.Site;
using InfraEstrutura.BarramentoComando.Contratos;
using System;
using Unity;
using Xunit;

namespace Enterprise.Tests.Comandos
{
    /// <summary>
    /// The route editor's commands that write on their own Dapper transaction inside the command's
    /// scope: the points of step 1 are saved, and the route advances to its segments and then to
    /// its pacmans (a new live route); a live route is cloned into a temporary one.
    /// </summary>
    [Collection("BarramentoDados")]
    public class EditorRotasTests
    {
        [Fact]
        public void SalvarEtapa1_EAvancarEtapa_GravamPontosERota()
        {
            const int codigo = 700001;
            // The child rows (points, segments, then the live route under this sector code) are
            // cleared before rotas_temp, so a rerun starts from the same empty state. The one code
            // serves as route code and sector code.
            SiteTeste.Sql("delete from rotas_pontos_tmp where codigo_rota_tmp = @p0", codigo);
            SiteTeste.Sql("delete from rotas_trechos_tmp where codigo_rota_tmp = @p0", codigo);
            SiteTeste.Sql("delete from setores_rotas where codigosetor = @p0", codigo);
            SiteTeste.Sql("delete from rotas_temp where codigo = @p0", codigo);
            // This keeps the sector row whether or not an earlier run left it, so the insert below
            // never meets a missing sector.
            SiteTeste.Sql("update or insert into setores (codigo, codigomacrosetor, codigotipo, descricao, apagado, ativo) values (@p0, 1, 1, 'Setor 700001', 'F', 'T') matching (codigo)", codigo);
            // The route starts at estado 'T' with ultimoponto 1. The first advance below must turn
            // estado into 'S'.
            SiteTeste.Sql("insert into rotas_temp (codigo, codigosetor, descricao, apelido, apagado, estado, ultimoponto) values (@p0, @p0, 'Rota 700001', 'R7', 'F', 'T', 1)", codigo);
            var barramento = ServidorDadosTeste.Container.Value.Resolve<IBarramentoComando>();

            // There are three points, and the last two share Trecho 1. The save must give three
            // point rows and only one segment row.
            var pontos = new[] {
                new PontosTrecho { Latitude = -23550000, Longitude = -46630000 },
                new PontosTrecho { Latitude = -23551000, Longitude = -46631000, Trecho = 1, Distancia = 150 },
                new PontosTrecho { Latitude = -23552000, Longitude = -46632000, Trecho = 1, Distancia = 150 } };
            var resposta = barramento.EnviarComandoGenerico(new SalvarEtapa1Comando(pontos, codigo, "T"));
            Assert.True(resposta.IsSucesso);
            Assert.Equal(3, Convert.ToInt32(SiteTeste.Sql("select count(*) from rotas_pontos_tmp where codigo_rota_tmp = @p0", codigo)));
            Assert.Equal(1, Convert.ToInt32(SiteTeste.Sql("select count(*) from rotas_trechos_tmp where codigo_rota_tmp = @p0", codigo)));

            // Each advance moves one step. The first sets estado to 'S'. The second marks
            // pacmans_criados and adds exactly one setores_rotas row for the sector, which is the
            // new live route.
            Assert.True(barramento.EnviarComandoGenerico(new AvancarEtapaComando(codigo)).IsSucesso);
            Assert.Equal("S", SiteTeste.Sql("select estado from rotas_temp where codigo = @p0", codigo));
            Assert.True(barramento.EnviarComandoGenerico(new AvancarEtapaComando(codigo)).IsSucesso);
            Assert.Equal("T", SiteTeste.Sql("select pacmans_criados from rotas_temp where codigo = @p0", codigo));
            Assert.Equal(1, Convert.ToInt32(SiteTeste.Sql("select count(*) from setores_rotas where codigosetor = @p0", codigo)));
        }

        [Fact]
        public void ClonarRota_DaARotaAtivaUmaCopiaTemporaria()
        {
            const int codigo = 700002;
            // Temporary copies from earlier runs are removed by their codigo_rota_ativa, so the
            // count at the end sees only this run's clone.
            SiteTeste.Sql("delete from rotas_temp where codigo_rota_ativa = @p0", codigo);
            SiteTeste.Sql("delete from setores_rotas_trechos_pontos where codigorota = @p0", codigo);
            SiteTeste.Sql("delete from setores_rotas_trechos where codigorota = @p0", codigo);
            SiteTeste.Sql("delete from setores_rotas where codigo = @p0", codigo);
            SiteTeste.Sql("insert into setores_rotas (codigo, codigosetor, descricao, apelido, apagado, ativo, ultimo_ponto, pacman_seletivo) values (@p0, 1, 'Rota 700002', 'R72', 'F', 'T', 2, 'F')", codigo);
            SiteTeste.Sql("insert into setores_rotas_trechos (codigo, codigorota, sequencia, rua, distancia, pt_inicio, pt_fim, pacman_ativo, instrucao, tipo) values (@p0, @p0, 1, 'Rua R72', 150, 1, 2, 'T', 'Siga', 'DS')", codigo);
            // This adds two points, codigo + 1 and codigo + 2, both in segment and route codigo,
            // with sequence 1 and 2. The clone must copy both.
            for (var i = 1; i <= 2; i++)
                SiteTeste.Sql("insert into setores_rotas_trechos_pontos (codigo, codigotrecho, latitude, longitude, codigorota, sequencia) values (@p0, @p1, @p2, @p2, @p1, @p3)", codigo + i, codigo, -23550000 - i, i);

            var resposta = ServidorDadosTeste.Container.Value.Resolve<IBarramentoComando>().EnviarComandoGenerico(new ClonarRotaComando(codigo));

            Assert.True(resposta.IsSucesso);
            Assert.Equal(2, Convert.ToInt32(SiteTeste.Sql("select count(*) from rotas_pontos_tmp p join rotas_temp r on r.codigo = p.codigo_rota_tmp where r.codigo_rota_ativa = @p0", codigo)));
        }

        /// <summary>A route's length up to a kilometre is shown in metres as stored.</summary>
        [Fact]
        public void InformacaoRota_KmTotal_MostraOsMetros()
        {
            Assert.Equal("800 m", new InformacaoRota { _KmTotal = 800 }.KmTotal);
        }
    }
}
