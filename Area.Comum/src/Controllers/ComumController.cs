using System.Collections.Generic;
using System.Web.Mvc;
using System.Web.Security;
using InfraEstrutura;
using InfraEstrutura.Acesso;
using InfraEstrutura.Geral;
using InfraEstrutura.Util;
using Dominio.Comum.ObjetoValor;
using Dominio.Comum.Contratos.Aplicacao;
using Dominio.Comum.Enumeradores;
using Area.Comum.Models;

namespace Area.Comum.Controllers
{
    /// <summary>
    /// Serves map and geocoding data to the client as JSON strings. Per-company settings come from
    /// the cache first and fall back to the process-wide ConfiguracoesGerais.
    /// </summary>
    public class ComumController : Controller
    {
        private readonly IComumConsultaServico _servico;
        private readonly ICache cache;


        public ComumController(IComumConsultaServico servico, ICache cache)
        {
            _servico = servico;
            this.cache = cache;
        }

        [HttpGet]
        public string BuscarEndereco(double lat, double lng)
        {
            // When Google is the configured geocoder, the service is not called and the response
            // is an empty string. The same happens when the lookup finds nothing.
            if (!VerificarSeUsaGoogleParaGeoCode())
            {
                var endereco = _servico.ConsultaRevGeo(lat, lng);
                if (endereco != null)
                    return endereco.ToJson();
            }

            return string.Empty;
        }

        [HttpGet]
        public string BuscarGeocode(string endereco)
        {
            if (!VerificarSeUsaGoogleParaGeoCode())
            {
                Endereco resultado = _servico.PesquisarEndereco(endereco);
                if (resultado != null)
                    return resultado.ToJson();
            }

            return string.Empty;
        }

        [HttpGet]
        public string CarregarMotoristas()
        {
            // Drivers are limited to the current user's company.
            var user = Membership.GetUser() as UsuarioMembership;
            return _servico.CarregarMotoristas(user.CodigoEmpresa).ToJson();
        }


        [HttpGet]
        public string BuscarCidade(string cidade)
        {
            if (!VerificarSeUsaGoogleParaGeoCode())
            {
                var resultado = _servico.BuscarCidade(cidade);
                if (resultado != null)
                    return resultado.ToJson();
            }

            return string.Empty;
        }

        [HttpPost]
        public string BuscarRota(List<InfraEstrutura.Util.Posicao> pontos)
        {
            if (!VerificarSeUsaGoogleParaGeoCode())
            {
                var rota = _servico.BuscarRota(pontos);
                if (rota != null)
                    return rota.ToJson();
            }

            return string.Empty;
        }


        [HttpGet]
        public string CarregarConfiguracaoMapa()
        {
            var cache = BuscaConfiguracoesGeraisCache();
            // Only the geocoder flag is taken from the company cache. The map id and code always
            // come from the static settings.
            var config = new ConfiguracaoMapa(cache?.UsarGoogleParaGeoCode ?? ConfiguracoesGerais.UsarGoogleParaGeoCode, ConfiguracoesGerais.HereMapId, ConfiguracoesGerais.HereMapCode);
            return config.ToJson();
        }

        public string CarregarConfiguracoesGerais()
        {
            var cache = BuscaConfiguracoesGeraisCache();

            // Each value falls back to its static setting on its own whenever there is no
            // logged-in user or no cached entry for the company.
            return ConfigJson(
                cache?.UsarGoogleParaGeoCode ?? ConfiguracoesGerais.UsarGoogleParaGeoCode,
                cache?.Key ?? ConfiguracoesGerais.GetKeyMap(),
                cache?.MapType ?? ConfiguracoesGerais.GetMapType()
               );
        }

        /// <summary>
        /// Returns null when nobody is logged in or nothing is cached under the company key. For
        /// example, company 2 reads "ConfiguracaoGeral-Empresa2".
        /// </summary>
        private ConfiguracoesGeraisCache BuscaConfiguracoesGeraisCache()
        {
            var user = Membership.GetUser() as UsuarioMembership;

            if (user == null)
                return null;

            var key = Area.Comum.Models.ConfiguracoesGeraisCache.KeyConfiguracaoGerais(user.CodigoEmpresa);
            return cache.Carregar<Area.Comum.Models.ConfiguracoesGeraisCache>(key);
        }

        /// <summary>
        /// The company cache takes precedence. The static setting applies only when that cache is
        /// absent.
        /// </summary>
        private bool VerificarSeUsaGoogleParaGeoCode()
        {
            var cache = BuscaConfiguracoesGeraisCache();
            return cache?.UsarGoogleParaGeoCode ?? ConfiguracoesGerais.UsarGoogleParaGeoCode;
        }

        private string ConfigJson(bool usarGoogleParaGeoCode, string chaveMapa, EMapType tipoMapa)
        {
            var config = new
            {
                usarGoogleParaGeoCode,
                chaveMapa,
                tipoMapa
            };

            return config.ToJson();
        }
    }
}
