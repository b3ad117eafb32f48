using System;
using System.Linq;
using Enterprise.Tests.Site;
using Xunit;

namespace Enterprise.Tests.Jobs
{
    /// <summary>SetoresShape: the shape map's sectors and its settings (markers, stopped time, tools) per company and user, a vehicle's details and history, and the vehicle images.</summary>
    public class SetoresShapeTests
    {
        /// <summary>
        /// Deletes every user setting of the company, so reads fall back to defaults and saves
        /// start from nothing.
        /// </summary>
        private static void SemConfiguracoes(int codigoEmpresa) =>
            SiteTeste.Sql("delete from \"USUARIOS_CONFIGURACAO\" where \"CODIGO_EMPRESA\" = @p0", codigoEmpresa);

        [Fact]
        public void ConfiguracoesMapa_Markers_SalvosParaOUsuarioEPadraoSemEles()
        {
            SemConfiguracoes(Dados.Base + 1);
            var caminho = "SetoresShape/Consulta/CarregarConfiguracaoMarkerUsuario?codigoUsuario=" + (Dados.Base + 1) + "&codigoEmpresa=" + (Dados.Base + 1);
            // With no saved settings, Deslize is the default 50.
            Assert.Equal(50, (int)ServidorDadosApi.Get(caminho).Json()["Deslize"]);

            Assert.True((bool)ServidorDadosApi.Post("SetoresShape/Comando/SalvarConfiguracoesMarkers",
                new { Agrupamento = 7, Deslize = 30, CodigoUsuario = Dados.Base + 1, CodigoEmpresa = Dados.Base + 1 }).Json()["IsSucesso"]);

            var marker = ServidorDadosApi.Get(caminho).Json();
            Assert.Equal(7, (int)marker["Agrupamento"]);
            Assert.Equal(30, (int)marker["Deslize"]);
        }

        [Fact]
        public void ConfiguracoesMapa_TempoVeiculoParado_DaEmpresa()
        {
            SemConfiguracoes(Dados.Base + 2);

            Assert.True((bool)ServidorDadosApi.Post("SetoresShape/Comando/SalvarTempoVeiculoParado", new
            {
                TempoParadoApartir = "2026-01-01T00:05:00", TempoParadoAcima = "2026-01-01T00:20:00", CodigoEmpresa = Dados.Base + 2
            }).Json()["IsSucesso"]);

            var configuracao = ServidorDadosApi.Get("SetoresShape/Consulta/CarregarConfiguracaoUsuario?codigoEmpresa=" + (Dados.Base + 2)).Json();
            // The stopped time is kept as a full DateTime, date included, and comes back as sent.
            Assert.Equal(new System.DateTime(2026, 1, 1, 0, 20, 0), (System.DateTime)configuracao["TempoVeiculoParadoAcima"]);
        }

        [Fact]
        public void ConfiguracoesMapa_FerramentasVisiveis_DaEmpresa()
        {
            SemConfiguracoes(Dados.Base + 3);

            Assert.True((bool)ServidorDadosApi.Post("SetoresShape/Comando/SalvarFerramenasVisiveis",
                new { FerramentoLocalizacao = "T", Deslize = 20, CodigoEmpresa = Dados.Base + 3 }).Json()["IsSucesso"]);

            // The saved "T" is read back as FerramentaVisivelLocalizacao.
            Assert.Equal("T", (string)ServidorDadosApi.Get("SetoresShape/Consulta/CarregarConfiguracaoUsuario?codigoEmpresa=" + (Dados.Base + 3)).Json()["FerramentaVisivelLocalizacao"]);
        }

        [Fact]
        public void HistoricoShape_PosicoesDoVeiculo()
        {
            Dados.Linha("VEICULOS", "CODIGO", Dados.Base + 81, "IDENTIFICADOR", "H8V81", "CODIGOEMPRESA", Dados.Base + 1, "APAGADO", "F");
            Dados.Linha("RASTREAMENTO_HISTORICO", "CODIGO", Dados.Base + 81, "CODIGOVEICULO", Dados.Base + 81, "DATAHORA", new System.DateTime(2026, 1, 4, 8, 0, 0),
                "VELOCIDADE", 33, "LATITUDE", 0, "LONGITUDE", 0, "SINALCELULAR", 0, "SINALGPS", 0, "CODIGO_PENDENCIA", 0, "PARADO", "F", "CODIGODISPOSITIVO", 0,
                "FRENAGEM", 0, "GIROMOTOR", 0);

            var posicoes = ServidorDadosApi.Get("SetoresShape/Consulta/CarregarHistoricoVeiculo?$filter=CodigoVeiculo eq " + (Dados.Base + 81)).Json();

            Assert.Equal(33, (int)Assert.Single(posicoes)["Velocidade"]);
        }

        /// <summary>A vehicle whose positions span less than the metres asked gives each of them once.</summary>
        [Fact]
        public void HistoricoPorMetros_PosicoesAquemDosMetros_CadaUmaUmaVez()
        {
            // Clears this vehicle's history first, so only the three positions below exist.
            Dados.Linha("VEICULOS", "CODIGO", 440401, "IDENTIFICADOR", "H44V401", "CODIGOEMPRESA", 310001, "APAGADO", "F");
            Dados.Apagar("RASTREAMENTO_HISTORICO", "CODIGOVEICULO", 440401);
            // Latitudes step by 200 units of 1/1,000,000 degree, about 22 m each, or about 44 m in
            // all. That is less than the 100 m asked, so every position is returned once, in time
            // order.
            foreach (var n in new[] { 0, 1, 2 })
                Dados.Linha("RASTREAMENTO_HISTORICO", "CODIGO", 440401 + n, "CODIGOVEICULO", 440401, "DATAHORA", new DateTime(2026, 1, 4, 8, n, 0),
                    "VELOCIDADE", 10, "LATITUDE", -23550000 - 200 * n, "LONGITUDE", -46630000, "SINALCELULAR", 0, "SINALGPS", 0, "CODIGO_PENDENCIA", 0, "PARADO", "F",
                    "CODIGODISPOSITIVO", 0, "FRENAGEM", 0, "GIROMOTOR", 0);

            var posicoes = ServidorDadosApi.Get("SetoresShape/Consulta/CarregarRastreamentoHistoricoPorMetros?metros=100&codigoVeiculo=440401").Json();

            Assert.Equal(new[] { 440401, 440402, 440403 }, posicoes.Select(p => (int)p["Codigo"]));
        }

        /// <summary>
        /// Gives vehicle `codigo` a type with a 24×24 SVG icon and a device with serial SERIE-H3
        /// and ignition "L". The device link is active (REMOVIDO "F").
        /// </summary>
        private static void VeiculoComTipoSvg(int codigo)
        {
            Dados.Linha("TIPOS_VEICULOS", "CODIGO", codigo, "CODIGOEMPRESA", 310001, "APAGADO", "F", "DESCRICAO", "TIPO SHAPE H3", "ICONE",
                System.Text.Encoding.UTF8.GetBytes("<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"24\" height=\"24\"><rect width=\"24\" height=\"24\" fill=\"#000000\"/><text x=\"2\" y=\"16\">X</text></svg>"));
            Dados.Linha("VEICULOS", "CODIGO", codigo, "IDENTIFICADOR", "H3V" + codigo, "CODIGOEMPRESA", 310001, "APAGADO", "F", "CODIGOTIPO", codigo);
            Dados.Linha("DISPOSITIVOS", "CODIGO", codigo, "NUMERO_SERIE", "SERIE-H3", "APAGADO", "F", "CODIGOTIPODISPOSITIVO", 1, "STATUS_IGNICAO", "L");
            Dados.Linha("VEICULOS_DISPOSITIVOS", "CODIGO", codigo, "CODIGOVEICULO", codigo, "CODIGODISPOSITIVO", codigo, "REMOVIDO", "F", "DATAHORA_ATIVACAO", new DateTime(2026, 1, 1));
        }

        [Fact]
        public void DetalhesShape_VeiculoComTipoEDispositivo()
        {
            VeiculoComTipoSvg(310061);

            var veiculo = ServidorDadosApi.Get("SetoresShape/Consulta/CarregarVeiculoGridComPeriodico?codigoVeiculo=310061").Json();

            Assert.Equal("TIPO SHAPE H3", (string)veiculo["TipoDeVeiculo"]);
            Assert.Equal("SERIE-H3", (string)veiculo["NumeroSerie"]);
        }

        [Fact]
        public void Imagens_IconeDoTipoNaCorDoMovimento()
        {
            VeiculoComTipoSvg(310062);
            Func<bool, byte[]> imagem = temVelocidade => SiteTeste.Get("SetoresShape/SourceShape/CarregarImgVeiculoPorTipo?codigoTipo=310062&statusIgnicao=L&label=H3&temVelocidade="
                + temVelocidade).Content.ReadAsByteArrayAsync().Result;

            var emMovimento = imagem(true);

            // Byte 19 is the low byte of the PNG width. 24 matches the SVG's own width.
            Assert.Equal(24, emMovimento[19]);
            // The image with speed must differ from the one without, or the colour for movement
            // would not be applied.
            Assert.False(emMovimento.SequenceEqual(imagem(false)));
        }

        [Fact]
        public void MapaShape_SetorComAreaEAsCoordenadasEmOrdem()
        {
            Dados.Linha("SETORES_TIPO", "CODIGO", 310063, "CODIGOEMPRESA", 310001, "DESCRICAO", "TIPO SETOR H3", "APAGADO", "F");
            Dados.Linha("SETORES", "CODIGO", 310063, "DESCRICAO", "SETOR SHAPE H3", "APAGADO", "F", "ATIVO", "T", "CODIGOMACROSETOR", 0, "CODIGOTIPO", 310063, "COR", 0);
            Dados.Linha("SETORES_AREAS", "CODIGO", 310063, "CODIGOSETOR", 310063, "DESCRICAO", "AREA H3");
            // Coordinate 310064 is inserted before 310063, yet they must come back as 310063,
            // 310064. Insertion order must not decide the order.
            Dados.Linha("SETORES_AREAS_COORDENADAS", "CODIGO", 310064, "CODIGOAREA", 310063, "LATITUDE", -23.5, "LONGITUDE", -46.6);
            Dados.Linha("SETORES_AREAS_COORDENADAS", "CODIGO", 310063, "CODIGOAREA", 310063, "LATITUDE", -23.4, "LONGITUDE", -46.5);

            // The endpoint returns all sectors, so this one is picked out by code.
            var setor = ServidorDadosApi.Get("SetoresShape/Consulta/CarregarSetoresAreasECoordenadas").Json().Single(x => (int)x["Codigo"] == 310063);

            Assert.Equal(new[] { 310063, 310064 }, Assert.Single(setor["Areas"])["Coordenadas"].Select(c => (int)c["Codigo"]));
        }
    }
}
