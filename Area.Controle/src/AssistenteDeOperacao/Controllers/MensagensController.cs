/*
 * Backs the quick-message screen with JSON endpoints that follow the same pattern as the alerts
 * controller: list with paging and sort, load, save and delete, each limited to the signed-in
 * user's company. The query service supplies listings and single messages, the command service
 * saves and deletes them, and every result is returned serialized with ToJson.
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
    public class MensagensController : Controller
    {
		private IControleConsultaServico _servico;
		private IControleComandoServico _servicoComando;

       public MensagensController(IControleConsultaServico servico,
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
        public string CarregarMensagensRapidas(int take, int skip, string typeOrder, bool orderAsc)
        {
            var user = Membership.GetUser() as UsuarioMembership;

            var mensagensRapidas = _servico.CarregarMensagensRapidas(take, skip, typeOrder, orderAsc, user.CodigoEmpresa);
            return mensagensRapidas.ToJson();
        }

        [HttpPost]
        public string ExcluirMensagem(int codigo)
        {
            var user = Membership.GetUser() as UsuarioMembership;
            var mensagem = _servico.CarregarMensagemPorCodigo(codigo);
            // Unlike loading, deleting another company's message is refused with an HTTP 403
            // instead of a null body, and the check runs before the command service is called, so
            // nothing is removed.
            if (mensagem != null && mensagem.CodigoEmpresa != user.CodigoEmpresa)
                throw new System.Web.HttpException(403, "Acesso negado");
            var excluiu = _servicoComando.ExcluirMensagem(codigo);
            return excluiu.ToJson();
        }

        [HttpPost]
        public string SalvarMensagemRapida(Contexto.Controle.Entidades.AssistenteOpMensagens mensagem)
        {
            var user = Membership.GetUser() as UsuarioMembership;
            // The company comes from the signed-in user, replacing whatever the posted entity
            // carried.
            mensagem.CodigoEmpresa = user.CodigoEmpresa;
            var resposta = _servicoComando.SalvarMensagemRapida(mensagem);
            return resposta.ToJson();
        }

        [HttpGet]
        public string CarregarMensagemPorCodigo(int codigo)
        {
            var user = Membership.GetUser() as UsuarioMembership;
            var mensagem = _servico.CarregarMensagemPorCodigo(codigo);
            // A message owned by another company is answered with null rather than its data.
            if (mensagem != null && mensagem.CodigoEmpresa != user.CodigoEmpresa)
                return null;
            return mensagem.ToJson();
        }
    }
}
