using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Text;
using Dominio.Comum.ObjetoValor;
using InfraEstrutura;
using InfraEstrutura.Util;

namespace Dominio.Comum.Servicos.Dados
{
    /// <summary>
    /// Cliente da API de geocode da Dalnolia ({url}/Map/{servico}/...), com as mesmas chaves de
    /// configuração e o mesmo token de autorização que ComumConsultaServicoDados usa. Falhas de
    /// rede ou de JSON chegam ao chamador.
    /// </summary>
    internal class ClienteGeocode
    {
        #region Atributos

        private readonly string _dalnoliaGeocodeApiUrl;
        private readonly string _dalnoliaGeocodeService;
        private readonly string _dalnoliaGeocodePassword;

        #endregion Atributos

        #region Construcao

        public ClienteGeocode()
        {
            _dalnoliaGeocodeApiUrl = ConfigurationManager.AppSettings["DalnoliaGeocodeApiUrl"];
            _dalnoliaGeocodeService = ConfigurationManager.AppSettings["DalnoliaGeocodeService"];
            _dalnoliaGeocodePassword = ConfigurationManager.AppSettings["DalnoliaGeocodePassword"];
        }

        #endregion Construcao

        private string AuthToken
        {
            get
            {
                string usuario = ConfigurationManager.AppSettings["DalnoliaGeocodeUsuario"];
                string empresa = ConfigurationManager.AppSettings["DalnoliaGeocodeEmpresa"];
                return (_dalnoliaGeocodePassword + ";$" + usuario + ";" + empresa).GerarBase64(Encoding.UTF8);
            }
        }

        /// <summary>
        /// GET de {url}/Map/{servico}/{rota}, com a resposta JSON lida como T.
        /// </summary>
        private T Consultar<T>(string rota)
        {
            using (var wc = new WebClient())
            {
                wc.Encoding = Encoding.UTF8;
                wc.Headers.Add("Authorization", AuthToken);
                var json = wc.DownloadString(_dalnoliaGeocodeApiUrl + "/Map/" + _dalnoliaGeocodeService + "/" + rota);
                return json.FromJson<T>();
            }
        }

        public Endereco ConsultaRevGeo(double lat, double lng)
        {
            return Consultar<Endereco>("GeocodeReverso/" + lat.ToJson() + "," + lng.ToJson());
        }

        public Endereco ConsultaGeocode(string endereco)
        {
            return Consultar<Endereco>("Geocode/" + System.Uri.EscapeDataString(endereco ?? string.Empty));
        }

        public Endereco BuscarCidade(string cidade)
        {
            return Consultar<Endereco>("Cidade/" + System.Uri.EscapeDataString(cidade ?? string.Empty));
        }

        /// <summary>
        /// Only the first and last points are sent; the route comes back as X/Y points.
        /// </summary>
        public List<Posicao> BuscarRota(List<Posicao> pontos)
        {
            var origem = pontos.First();
            var destino = pontos.Last();
            var pontosRota = Consultar<List<PontoRota>>("Rota/" + origem.Latitude.ToJson() + "," + origem.Longitude.ToJson() + ";" + destino.Latitude.ToJson() + "," + destino.Longitude.ToJson());

            return pontosRota.Select(ponto => new Posicao(ponto.Y, ponto.X)).ToList();
        }

        /// <summary>
        /// At most five suggestions.
        /// </summary>
        public List<Endereco> ConsultaLocalidade(string endereco)
        {
            return Consultar<Endereco[]>("GeocodeAutoComplete/" + System.Uri.EscapeDataString(endereco ?? string.Empty)).Take(5).ToList();
        }
    }
}
