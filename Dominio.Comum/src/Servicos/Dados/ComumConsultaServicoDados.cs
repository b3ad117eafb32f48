/*
 * Serves read-side data for the shared domain from three sources: an external geocoding HTTP API,
 * a database-backed query service, and a cache layer built over that same database service.
 * Geocoding calls build a URL from the configured base address and service name, attach a Base64
 * Authorization header, download JSON and deserialize it. Database and cache calls are thin
 * pass-throughs. Most public methods catch every exception, log it and return a fallback (an empty
 * collection, null or 0), so callers cannot tell an error from an empty result.
 */
using Contexto.Comum.DB;
using Contexto.Comum.Entidades;
using Dominio.Comum.Contratos.Dados;
using Dominio.Comum.ObjetoValor;
using InfraEstrutura;
using InfraEstrutura.Dapper;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.Dominio.Contexto;
using InfraEstrutura.Util;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Text;

namespace Dominio.Comum.Servicos.Dados
{
    [ActiveClassUnityDados]
    public class ComumConsultaServicoDados : IComumConsultaServicoDados, IDisposable
    {
        #region Atributos

        private readonly IConsultaEntidadesDominioServico<ContextoComum> _servicoBD;
        /// <summary>
        /// This field is not readonly because Dispose sets it to null.
        /// </summary>
        private ComumConsultaServicoDadosBD _servicoComumBD;
        private readonly ComumConsultaServicoDadosCache _servicoComumCache;
        /// <summary>
        /// The API URL, service name and password are read from app settings once, at construction.
        /// The user and company settings, by contrast, are read on every AuthToken access.
        /// </summary>
        private readonly string _dalnoliaGeocodeApiUrl;
        private readonly string _dalnoliaGeocodeService;
        private readonly string _dalnoliaGeocodePassword;
        private IRepositoryDapper _repositoryDapper;

        #endregion Atributos

        #region Construcao

        public ComumConsultaServicoDados(IConsultaEntidadesDominioServico<ContextoComum> servicoBD, ICache cache,
            IRepositoryDapper repositoryDapper)
        {
            _servicoBD = servicoBD;
            _repositoryDapper = repositoryDapper;
            _servicoComumBD = new ComumConsultaServicoDadosBD(_servicoBD, _repositoryDapper);
            // The cache wrapper is built over the same database service instance this class calls
            // directly, so cached and uncached reads share one set of database access objects.
            _servicoComumCache = new ComumConsultaServicoDadosCache(_servicoComumBD, cache);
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
                // The header value is GerarBase64 applied, with UTF-8, to password + ";$" + user +
                // ";" + company. For example, parts p, u and c give the text "p;$u;c". A missing
                // setting contributes an empty segment, because C# concatenation treats null as
                // empty.
                return (_dalnoliaGeocodePassword + ";$" + usuario + ";" + empresa).GerarBase64(Encoding.UTF8);
            }
        }

        /// <summary>
        /// Must run before each download, because every request here uses a fresh WebClient;
        /// without it the request goes out with no Authorization header.
        /// </summary>
        private void PrepareWebClient(WebClient wc)
        {
            wc.Encoding = Encoding.UTF8;
            wc.Headers.Add("Authorization", AuthToken);
        }

        /// <summary>
        /// Shared by the three single-address lookups. It performs one GET, deserializes the JSON
        /// into Endereco, and returns null after logging on any network or parse failure.
        /// </summary>
        private Endereco BuscarEndereco(string url)
        {
            try
            {
                using (var wc = new WebClient())
                {
                    PrepareWebClient(wc);
                    var jsonEndereco = wc.DownloadString(url);
                    return jsonEndereco.FromJson<Endereco>();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        public Endereco ConsultaRevGeo(double lat, double lng)
        {
            // The path is base + /Map/{service}/GeocodeReverso/{lat},{lng}, with each coordinate
            // rendered through ToJson. Unlike the text lookups, the coordinates are not
            // percent-escaped.
            var url = _dalnoliaGeocodeApiUrl + "/Map/" + _dalnoliaGeocodeService +
                      "/GeocodeReverso/" + lat.ToJson() + "," + lng.ToJson();

            return BuscarEndereco(url);
        }

        public Endereco ConsultaGeocode(string endereco)
        {
            // The address is percent-escaped so spaces and slashes cannot break the path; for
            // example, "Rua A 10" becomes "Rua%20A%2010". A null address yields a URL ending in
            // "/Geocode/".
            var url = _dalnoliaGeocodeApiUrl + "/Map/" + _dalnoliaGeocodeService + "/Geocode/" + Uri.EscapeDataString(endereco ?? string.Empty);
            return BuscarEndereco(url);
        }

        public Endereco BuscarCidade(string cidade)
        {
            // Uses the same escaping and null handling as ConsultaGeocode, against the /Cidade/
            // route.
            var url = _dalnoliaGeocodeApiUrl + "/Map/" + _dalnoliaGeocodeService + "/Cidade/" + Uri.EscapeDataString(cidade ?? string.Empty);

            return BuscarEndereco(url);
        }

        /// <summary>
        /// Returned as object, so callers must cast. Success yields a lazy IEnumerable of Posicao;
        /// failure yields a List of Posicao.
        /// </summary>
        public object BuscarRota(List<Posicao> pontos)
        {
            try
            {
                // Only the first and last positions go into the route request; any intermediate
                // points in the list are ignored. A null list makes FirstOrDefault throw inside
                // the try, which ends in the empty-list fallback.
                var first = pontos.FirstOrDefault().Latitude.ToJson();
                var second = pontos.FirstOrDefault().Longitude.ToJson();
                var third = pontos.LastOrDefault().Latitude.ToJson();
                var fourth = pontos.LastOrDefault().Longitude.ToJson();
                var url = _dalnoliaGeocodeApiUrl + "/Map/" + _dalnoliaGeocodeService + "/Rota/" + first + "," + second + ";" + third + "," + fourth;
                using (var wc = new WebClient())
                {
                    PrepareWebClient(wc);
                    var jsonRota = wc.DownloadString(url);
                    var points = jsonRota.FromJson<List<PontoRota>>();
                    // The projection is lazy but runs over the already-deserialized list, so it
                    // does not touch the disposed WebClient. Each point's Y is passed as the first
                    // Posicao argument and X as the second.
                    return points.Select(ponto => new Posicao(ponto.Y, ponto.X));
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<Posicao>();
            }
        }

        public List<Endereco> ConsultaLocalidade(string endereco)
        {
            try
            {
                var url = _dalnoliaGeocodeApiUrl + "/Map/" + _dalnoliaGeocodeService + "/GeocodeAutoComplete/" + Uri.EscapeDataString(endereco ?? string.Empty);
                using (var wc = new WebClient())
                {
                    PrepareWebClient(wc);
                    var jsonEndereco = wc.DownloadString(url);
                    var localidades = jsonEndereco.FromJson<Endereco[]>();
                    // Caps suggestions at five. If the JSON deserializes to null, Take throws, and
                    // the catch returns an empty list.
                    return localidades.Take(5).ToList();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<Endereco>();
            }
        }

        public IEnumerable<Perfil> CarregaPermissoesPorTipoUsuario(int codigoTipoUsuario)
        {
            try
            {
                // Database-only pass-through that bypasses the cache wrapper. The logo,
                // vehicles-by-operation, access-level, company-map and real-time driver lookups go
                // the same way.
                return _servicoComumBD.CarregaPermissoesPorTipoUsuario(codigoTipoUsuario);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<Perfil>();
            }
        }

        public LogotipoEmpresa CarregarLogotipoPorEmpresa(int codigoEmpresa)
        {
            try
            {
                return _servicoComumBD.CarregarLogotipoPorEmpresa(codigoEmpresa);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        #region IDisposable

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposes the injected database service, which this class receives rather than creates.
        /// The finalizer calls this with false, which does nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_servicoBD != null)
                    _servicoBD.Dispose();

                // Only drops this class's reference; the cache wrapper built in the constructor
                // still holds its own.
                if (_servicoComumBD != null)
                    _servicoComumBD = null;
            }
        }

        ~ComumConsultaServicoDados()
        {
            Dispose(false);
        }

        #endregion IDisposable

        public IEnumerable<Empresa> CarregarEmpresas()
        {
            try
            {
                // Cache-backed loaders from here on go through the wrapper built in the
                // constructor rather than the database service directly.
                return _servicoComumCache.CarregarEmpresas();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<Empresa>();
            }
        }

        public List<SetorCache> CarregarSetores(int codigoEmpresa)
        {
            try
            {
                return _servicoComumCache.CarregarSetores(codigoEmpresa);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<SetorCache>();
            }
        }

        public List<VeiculoCache> CarregarVeiculos(int codigoEmpresa)
        {
            try
            {
                return _servicoComumCache.CarregarVeiculos(codigoEmpresa);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<VeiculoCache>();
            }
        }

        public List<MotoristaCache> CarregarMotoristas(int codigoEmpresa)
        {
            try
            {
                return _servicoComumCache.CarregarMotoristas(codigoEmpresa);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<MotoristaCache>();
            }
        }

        public List<FlagStatusCache> CarregarFlagStatus()
        {
            try
            {
                return _servicoComumCache.CarregarFlagStatus();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<FlagStatusCache>();
            }
        }

        public void AtualizarCache()
        {
            try
            {
                // Errors while refreshing are logged and swallowed, so the caller, such as the
                // recycle task, gets no signal that the refresh failed.
                _servicoComumCache.AtualizarCache();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        public List<PeriodosCache> CarregarPeriodos(int codigoEmpresa)
        {
            try
            {
                return _servicoComumCache.CarregarPeriodos(codigoEmpresa);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<PeriodosCache>();
            }
        }

        public Dictionary<int, List<Veiculo>> CarregarVeiculosPorOperacao(int codigoUsuario)
        {
            try
            {
                return _servicoComumBD.CarregarVeiculosPorOperacao(codigoUsuario);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new Dictionary<int, List<Veiculo>>();
            }
        }

        public IEnumerable<MotoristaTabVert> CarregarMotoristaTabelaVertical(int codigoEmpresa)
        {
            try
            {
                return _servicoComumCache.CarregarMotoristaTabelaVertical(codigoEmpresa);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<MotoristaTabVert>();
            }
        }

        public MotoristaTabVert CarregarMotoristaPorCracha(int codigoEmpresa, string cracha, int? codigoOperacao = null)
        {
            try
            {
                // codigoOperacao defaults to null and is passed on unchanged to the cache layer.
                return _servicoComumCache.CarregarMotoristaPorCracha(codigoEmpresa, cracha, codigoOperacao);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        public List<JustificativaCache> CarregarJustificativas(int codigoEmpresa,
            Dominio.Comum.Enumeradores.TabelasVerticaisConfiguracao tabela)
        {
            try
            {
                return _servicoComumCache.CarregarJustificativas(codigoEmpresa, tabela);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<JustificativaCache>();
            }
        }

        public MotoristaTabVert CarregarMotoristaPorMatricula(int codigoEmpresa, string matricula)
        {
            try
            {
                return _servicoComumCache.CarregarMotoristaPorMatricula(codigoEmpresa, matricula);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        public MotoristaTabVert CarregarMotoristaPorRegra(int codigoEmpresa, string valor)
        {
            try
            {
                return _servicoComumCache.CarregarMotoristaPorRegra(codigoEmpresa, valor);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        public int GetNivelAcesso(int codigoUsuario)
        {
            try
            {
                return _servicoComumBD.GetNivelAcesso(codigoUsuario);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                // 0 doubles as the failure value, so a user whose level is 0 cannot be told apart
                // from a failed lookup.
                return 0;
            }
        }

        public EmpresaMapa CarregarEmpresaMapa(int codigoEmpresa)
        {
            try
            {
                return _servicoComumBD.CarregarEmpresaMapa(codigoEmpresa);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        public IEnumerable<EstatisticosAvlsSessoes> CarregarMotoristasVeiculosTempoReal()
        {
            try
            {
                return _servicoComumCache.CarregarMotoristasVeiculosTempoReal();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                // Unlike most loaders here, this one returns null on failure rather than an empty
                // sequence, so callers must check for null.
                return null;
            }
        }

        public IEnumerable<EstatisticosAvlsSessoes> CarregarMotoristasTempoReal()
        {
            try
            {
                return _servicoComumBD.CarregarMotoristasTempoReal();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                // Same as above: failure returns null, not an empty sequence.
                return null;
            }
        }
    }
}
