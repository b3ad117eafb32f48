/*
 * Serves the alert screen and its JSON endpoints, scoping each data action to the company of the
 * signed-in Membership user. Listing passes paging and sort values straight to the query service
 * together with the user's CodigoEmpresa. Saving stamps that company onto the incoming alert
 * before the command service stores it. Loading and deleting by code first fetch the alert and
 * return null when it belongs to another company, and results from both services go back
 * serialized with ToJson.
 */
using Dominio.Controle.Contratos.Aplicacao;
using Dominio.Controle.ObjetoValor;
using System.Web.Mvc;
using InfraEstrutura.Acesso;
using System.Web.Security;
using InfraEstrutura;
using Contexto.Controle.Entidades;
namespace AssistenteDeOperacao.Controllers
{
    public class AlertasController : Controller
    {
        /// <summary>
        /// Reads go through the query service and changes through the command service, both
        /// supplied by the constructor.
        /// </summary>
        private IControleConsultaServico _servico;
        private IControleComandoServico _servicoComando;

       public AlertasController(IControleConsultaServico servico,
			IControleComandoServico servicoComando)
        {
            _servicoComando = servicoComando;
			_servico = servico;
        }
        public ActionResult Index()
        {
            return View();
        }

        [HttpGet]
        public string CarregarAlertas(int take,int skip, string typeOrder, bool orderAsc)
        {
            var user = Membership.GetUser() as UsuarioMembership;

            var alertas = _servico.CarregarAlertas(take, skip, typeOrder, orderAsc, user.CodigoEmpresa);
            return alertas.ToJson();
        }

        [HttpPost]
        public string ExcluirAlerta(int codigo)
        {
            var user = Membership.GetUser() as UsuarioMembership;
            var existente = _servico.CarregarAlertaPorCodigo(codigo);
            if (existente != null && existente.CodigoEmpresa != user.CodigoEmpresa)
                return null;
            var alertas = _servicoComando.ExcluirAlerta(codigo);
            return alertas.ToJson();
        }

        [HttpPost]
        public string SalvarAlerta(Dominio.Controle.ObjetoValor.Alerta alerta)
        {
            var user = Membership.GetUser() as UsuarioMembership;
            // Overwriting CodigoEmpresa here means any company value posted by the client is
            // ignored, so the alert is saved under the caller's company.
            alerta.CodigoEmpresa = user.CodigoEmpresa;
            var resposta = _servicoComando.SalvarAlerta(alerta);
            return resposta.ToJson();
        }

        [HttpGet]
        public string CarregarAlertaPorCodigo(int codigo)
        {
            var user = Membership.GetUser() as UsuarioMembership;
            var alerta = _servico.CarregarAlertaPorCodigo(codigo);
            if (alerta != null && alerta.CodigoEmpresa != user.CodigoEmpresa)
                return null;
            return alerta.ToJson();
        }
    }
}
