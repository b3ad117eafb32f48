/*
 * Exposes the authenticator's write operations as HTTP POST Web API actions. Each action takes a
 * command object bound from the request body and passes it straight to the injected command data
 * service, then returns that service's RespostaComando. No action validates input, catches
 * exceptions or keeps state beyond the shared service reference, so the service decides all side
 * effects and how failures are reported.
 */
namespace Area.Autenticador.Controllers.Api
{
    #region Using

    using System.Web.Http;
    using InfraEstrutura;
    using Dominio.Autenticador.Contratos.Dados;
    using Dominio.Autenticador.Especificacao.Comandos;

    #endregion

    /// <summary>
    /// Actions are named by their ActionName attributes, so changing an ActionName changes the name
    /// callers must post to. The C# method name and the service method it calls do not always match
    /// that name.
    /// </summary>
    public class ComandoController : ApiController
    {
        private readonly IAutenticadorComandoServicoDados _servico;

        /// <summary>
        /// The only constructor needs an IAutenticadorComandoServicoDados, so the controller can
        /// only be built by a dependency resolver that can supply one; every action below uses this
        /// single instance.
        /// </summary>
        public ComandoController(IAutenticadorComandoServicoDados servico)
        {
            _servico = servico;
        }

        [HttpPost]
        [ActionName("GerarGuidUsuario")]
        public RespostaComando GerarGuidUsuario(GerarGuidUsuarioComando comando)
        {
            return _servico.GerarGuidUsuario(comando);
        }

        [HttpPost]
        [ActionName("PermitirAcessoAplicativosTodosUsuarios")]
        public RespostaComando PermitirAcessoAplicativosTodosUsuarios(PermitirAcessoAplicativosComando comando)
        {
            return _servico.PermitirAcessoAplicativosTodosUsuarios(comando);
        }
        
        [HttpPost]
        [ActionName("SalvarAplicativoUsuario")]
        public RespostaComando SalvarAplicativoUsuario(SalvarAplicativoComando comando)
        {
            return _servico.SalvarAplicativoUsuario(comando);
        }
        
        /// <summary>
        /// Under the name AtribuirAcessoAplicativos this action accepts a SalvarUsuarioComando and
        /// calls the service's SalvarUsuario, so callers must post the user-save command shape to
        /// this route.
        /// </summary>
        [HttpPost]
        [ActionName("AtribuirAcessoAplicativos")]
        public RespostaComando AtribuirAcessoAplicativos(SalvarUsuarioComando comando)
        {
            return _servico.SalvarUsuario(comando);
        }
        
        [HttpPost]
        [ActionName("GravarUsuarioLog")]
        public RespostaComando GravarUsuarioLog(GravarUsuarioLogComando comando)
        {
            return _servico.GravarUsuarioLog(comando);
        }

        /// <summary>
        /// The public name ends in PorCodigo, while the service call is plain BloquearUsuario with
        /// the command passed through as received.
        /// </summary>
        [HttpPost]
        [ActionName("BloquearUsuarioPorCodigo")]
        public RespostaComando BloquearUsuarioPorCodigo(BloquearUsuarioComando comando)
        {
            return _servico.BloquearUsuario(comando);
        }

        [HttpPost]
        [ActionName("RemoverAplicativo")]
        public RespostaComando RemoverAplicativo(RemoverAplicativoComando comando)
        {
            return _servico.RemoverAplicativo(comando);
        }
        
        /// <summary>
        /// Same pattern as blocking: the PorCodigo action name maps to the service's RemoverUsuario
        /// with no lookup done here.
        /// </summary>
        [HttpPost]
        [ActionName("RemoverUsuarioPorCodigo")]
        public RespostaComando RemoverUsuarioPorCodigo(RemoverUsuarioComando comando)
        {
            return _servico.RemoverUsuario(comando);
        }

        /// <summary>
        /// Renaming is exposed as RenomearPastaPorCodigo but delegates to RenomearPasta; the
        /// controller does not inspect which folder the command targets.
        /// </summary>
        [HttpPost]
        [ActionName("RenomearPastaPorCodigo")]
        public RespostaComando RenomearPastaPorCodigo(RenomearPastaComando comando)
        {
            return _servico.RenomearPasta(comando);
        }

        [HttpPost]
        [ActionName("SalvarPasta")]
        public RespostaComando SalvarPasta(SalvarPastaComando comando)
        {
            return _servico.SalvarPasta(comando);
        }

        [HttpPost]
        [ActionName("SalvarAplicativoFavorito")]
        public RespostaComando SalvarAplicativoFavorito(AplicativoFavoritoComando comando)
        {
            return _servico.SalvarAplicativoFavorito(comando);
        }
        
        [HttpPost]
        [ActionName("SalvarAplicativoPasta")]
        public RespostaComando SalvarAplicativoPasta(SalvarAplicativoPastaComando comando)
        {
            return _servico.SalvarAplicativoPasta(comando);
        }

        [HttpPost]
        [ActionName("AlterarLocalPasta")]
        public RespostaComando AlterarLocalPasta(MoverPastaComando comando)
        {
            return _servico.AlterarLocalPasta(comando);
        }

        [HttpPost]
        [ActionName("RemoverPasta")]
        public RespostaComando RemoverPasta(RemoverPastaComando comando)
        {
            return _servico.RemoverPasta(comando);
        }

        /// <summary>
        /// Importing from an external authenticator is one request; how much work it triggers
        /// depends entirely on the service, and the caller gets a single RespostaComando back.
        /// </summary>
        [HttpPost]
        [ActionName("ImportarAplicativosAutenticadorExterno")]
        public RespostaComando ImportarAplicativosAutenticadorExterno(ImportacaoAutenticadorComando comando)
        {
            return _servico.ImportarAplicativosAutenticadorExterno(comando);
        }

        [HttpPost]
        [ActionName("AlterarSenhaUsuarioAutenticador")]
        public RespostaComando AlterarSenhaUsuarioAutenticador(AlterarSenhaComando comando)
        {
            return _servico.AlterarSenhaUsuarioAutenticador(comando);
        }

        [HttpPost]
        [ActionName("SalvarVinculoUsuarioAplicativo")]
        public RespostaComando SalvarVinculoUsuarioAplicativo(SalvarVinculoUsuarioAplicativoComando comando)
        {
            return _servico.SalvarVinculoUsuarioAplicativo(comando);
        }

        [HttpPost]
        [ActionName("VincularUsuario")]
        public RespostaComando VincularUsuario(VincularUsuarioComando comando)
        {
            return _servico.VincularUsuario(comando);
        }

        [HttpPost]
        [ActionName("VincularUsuarioDashboard")]
        public RespostaComando VincularUsuarioDashboard(VincularUsuarioDashboardComando comando)
        {
            return _servico.VincularUsuarioDashboard(comando);
        }

        [HttpPost]
        [ActionName("MoverAplicativoHome")]
        public RespostaComando MoverAplicativoHome(MoverAplicativoHomeComando comando)
        {
            return _servico.MoverAplicativoHome(comando);
        }

        [HttpPost]
        [ActionName("AtivarVinculoUsuario")]
        public RespostaComando AtivarVinculoUsuario(AtivarVinculoUsuarioComando comando)
        {
            return _servico.AtivarVinculoUsuario(comando);
        }

        /// <summary>
        /// The plural action name maps to the singular service method SalvarEventoLogin.
        /// DadosLoginController records login events by a different route, through
        /// IAutenticadorComandoServico with a list of DadosLoginOV.
        /// </summary>
        [HttpPost]
        [ActionName("SalvarEventosLogin")]
        public RespostaComando SalvarEventosLogin(SalvarEventosLoginComando comando)
        {
            return _servico.SalvarEventoLogin(comando);
        }

        /// <summary>
        /// Unlike the other actions, this name keeps the Comando suffix, so callers must use the
        /// full AlterarEventosLoginSumarizadosComando as the action name.
        /// </summary>
        [HttpPost]
        [ActionName("AlterarEventosLoginSumarizadosComando")]
        public RespostaComando AlterarEventosLoginSumarizadosComando(AlterarEventosLoginSumarizadosComando comando)
        {
            return _servico.AlterarEventosLoginSumarizadosComando(comando);
        }

        /// <summary>
        /// The plural action name SalvarEventosLoginSumarizados forwards to the singular service
        /// method SalvarEventoLoginSumarizado.
        /// </summary>
        [HttpPost]
        [ActionName("SalvarEventosLoginSumarizados")]
        public RespostaComando SalvarEventosLoginSumarizados(SalvarEventosLoginSumarizadosComando comando)
        {
            return _servico.SalvarEventoLoginSumarizado(comando);
        }

        [HttpPost]
        [ActionName("SalvarUsuariosAcesso")]
        public RespostaComando SalvarUsuariosAcesso(SalvarUsuariosAcessoComando comando)
        {
            return _servico.SalvarUsuariosAcesso(comando);
        }

        /// <summary>
        /// Marks summarized login events as counted through the service; this controller does not
        /// check whether they were already counted.
        /// </summary>
        [HttpPost]
        [ActionName("AlterarEventosLoginSumParaContabilizados")]
        public RespostaComando AlterarEventosLoginSumParaContabilizados(AlterarEventosLoginSumParaContabilizadosComando comando)
        {
            return _servico.AlterarEventosLoginSumParaContabilizados(comando);
        }

        [HttpPost]
        [ActionName("ResetarSenha")]
        public RespostaComando ResetarSenha(ResetarSenhaComando comando)
        {
            return _servico.ResetarSenha(comando);
        }

        [HttpPost]
        [ActionName("SalvarConfiguracaoMapa")]
        public RespostaComando SalvarConfiguracaoMapa(SalvarConfiguracaoMapaComando comando)
        {
            return _servico.SalvarConfiguracaoMapa(comando);
        }

        [HttpPost]
        [ActionName("DesvincularUsuarioGis")]
        public RespostaComando DesvincularUsuarioGis(DesvincularUsuarioGisComando comando)
        {
            return _servico.DesvincularUsuarioGis(comando);
        }
    }
}
