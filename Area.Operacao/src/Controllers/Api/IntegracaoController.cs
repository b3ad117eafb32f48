/*
 * Exposes two GET endpoints that forward a vehicle and a start/end pair of numeric timestamps to
 * the query service, differing only in the request kind they pass, and return its string
 * unchanged.
 */
using System.Net.Http;
using System.Web;
using System.Web.Http;
using Dominio.Operacao.Contratos.Dados;

namespace Area.Operacao.Controllers.Api
{
    public class IntegracaoController : ApiController
    {
        #region Propriedades

        private readonly IOperacaoConsultaServicoDados _servico;

        #endregion

        #region Construtores

        public IntegracaoController(IOperacaoConsultaServicoDados servico)
        {
            _servico = servico;
        }

        #endregion

        #region Métodos

        [HttpGet]
        public string POS(string veiculo, long dtInicio, long dtFim)
        {
            // The dates are bound as long and passed on as their decimal text.
            return _servico.CarregarSolicitacaoCortex("POS", veiculo, dtInicio.ToString(), dtFim.ToString());
        }

        [HttpGet]
        public string INF(string veiculo, long dtInicio, long dtFim)
        {
            return _servico.CarregarSolicitacaoCortex("INF", veiculo, dtInicio.ToString(), dtFim.ToString());
        }

        #endregion
    }
}
