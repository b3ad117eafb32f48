/*
 * Exposes editor commands as HTTP POST actions of an ASP.NET Web API controller, each binding a
 * command object from the request and handing it unchanged to one injected command service, whose
 * IRespostaComando result becomes the response body.
 */
using Dominio.EditorRD.Contratos.Dados;
using Dominio.EditorRD.Especificacao.Comandos;
using InfraEstrutura.Geral.CQRS.Comando;
using System.Web.Http;

namespace Area.EditorRD.Controllers.Api
{
	public class ComandoController : ApiController
	{
		/// <summary>
		/// Set once in the constructor and shared by every action, so all command handling lives in
		/// this service.
		/// </summary>
		private readonly IEditorRDComandoServicoDados _servico;

		public ComandoController(IEditorRDComandoServicoDados servico)
		{
			_servico = servico;
		}

		/// <summary>
		/// ActionName routes this as "ExcluirRD", so clients post to that name, not to the method
		/// name ExcluirDemanda.
		/// </summary>
		[HttpPost, ActionName("ExcluirRD")]
		public IRespostaComando ExcluirDemanda(ExcluirRDComando comando) => _servico.ExcluirRD(comando);

		[HttpPost, ActionName("RecuperarRdOriginal")]
		public IRespostaComando RecuperarRdOriginal(RecuperarRdOriginalComando comando) => _servico.RecuperarRdOriginal(comando);

		[HttpPost, ActionName("SalvarApontamento")]
		public IRespostaComando SalvarApontamento(ApontamentosComando comando) => _servico.SalvarApontamento(comando);

		[HttpPost, ActionName("SalvarConfiguracao")]
		public IRespostaComando SalvarConfiguracao(SalvarConfiguracaoComando comando) => _servico.SalvarConfiguracao(comando);

		[HttpPost, ActionName("HomologarRD")]
		public IRespostaComando HomologarRD(HomologarRDComando comando) => _servico.HomologarRD(comando);

		[HttpPost, ActionName("ReprovarRD")]
		public IRespostaComando ReprovarRD(ReprovarRDComando comando) => _servico.ReprovarRD(comando);

		[HttpPost, ActionName("HomologarEmMassa")]
		public IRespostaComando HomologarEmMassa(HomologarEmMassaComando comando) => _servico.HomologarEmMassa(comando);

		[HttpPost, ActionName("RecuperarRdOriginalAutomatica")]
		public IRespostaComando RecuperarRdOriginalAutomatica(RecuperarRdOriginalAutomaticaComando comando) => _servico.RecuperarRdOriginalAutomatica(comando);

		[HttpPost, ActionName("SalvarModeloRD")]
		public IRespostaComando SalvarModeloRD(SalvarModeloRDComando comando) => _servico.SalvarModeloRD(comando);

		/// <summary>
		/// Like every action here, the command is a complex type that Web API binds from the POST
		/// body by default.
		/// </summary>
		[HttpPost, ActionName("RemoverModeloRD")]
		public IRespostaComando RemoverModeloRD(RemoverModeloRDComando comando) => _servico.RemoverModeloRD(comando);
	}
}
