using System.Collections.Generic;
using System.Linq;
using Dominio.Comum.Contratos.Dados;
using Enterprise.Tests.ServidorDados;
using InfraEstrutura.Util;
using Unity;
using Xunit;

namespace Enterprise.Tests.Geocode
{
    /// <summary>
    /// The address, city and route look-ups of the data server, through the geocoding service at the
    /// DalnoliaGeocodeApiUrl setting (the stand-in that start.sh starts on 127.0.0.1:10161).
    /// </summary>
    public class GeocodeTests
    {
        /// <summary>
        /// Resolved from the shared container on each call.
        /// </summary>
        private static IComumConsultaServicoDados Servico()
        {
            return ServidorDadosTeste.Container.Value.Resolve<IComumConsultaServicoDados>();
        }

        [Fact]
        public void ConsultaGeocode_DaOEnderecoDoTexto()
        {
            var endereco = Servico().ConsultaGeocode("Avenida Afonso Pena, 100, Belo Horizonte");

            // The expected label is the one the service at DalnoliaGeocodeApiUrl answers for this
            // text, with neighbourhood and state added.
            Assert.Equal("Avenida Afonso Pena, 100, Centro, Belo Horizonte - MG", endereco.ToString());
            // An address the service does not find comes back as null, not as an exception.
            Assert.Null(Servico().ConsultaGeocode("Rua Inexistente, 1"));
        }

        [Fact]
        public void BuscarCidade_DaACidadeDoTexto()
        {
            var cidade = Servico().BuscarCidade("Campinas");

            Assert.Equal("SP", cidade.Estado);
            // Exact double comparison, with no precision argument.
            Assert.Equal(-22.9099, cidade.Latitude);
        }

        [Fact]
        public void ConsultaLocalidade_SugereOsLugaresQueComecamPeloTexto()
        {
            var sugestoes = Servico().ConsultaLocalidade("av pa");

            // each listed by its label
            Assert.Equal(new[] { "Avenida Paulista, 1578, Bela Vista, São Paulo - SP" }, sugestoes.Select(e => e.Descricao));
        }

        [Fact]
        public void ConsultaRevGeo_DaARuaMaisProximaDoPonto()
        {
            var endereco = Servico().ConsultaRevGeo(-19.92, -43.94);

            Assert.Equal("Rua da Bahia", endereco.Rua);
        }

        [Fact]
        public void BuscarRota_DaOsPontosDaOrigemAoDestino()
        {
            // Origin and destination go in as the two points of the list.
            var rota = ((IEnumerable<Posicao>)Servico().BuscarRota(new List<Posicao> { new Posicao(-19.92, -43.94), new Posicao(-19.93, -43.93) })).ToList();

            // The route holds 11 points, from the origin's longitude to the destination's
            // latitude. Coordinates are compared to 6 decimals.
            Assert.Equal(11, rota.Count);
            Assert.Equal(-43.94, rota.First().Longitude, 6);
            Assert.Equal(-19.93, rota.Last().Latitude, 6);
        }
    }
}
