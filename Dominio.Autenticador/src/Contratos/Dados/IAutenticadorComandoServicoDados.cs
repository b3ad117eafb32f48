/*
 * The authenticator's data-level write contract. Every operation takes a single command object
 * from Dominio.Autenticador.Especificacao.Comandos and returns a RespostaComando, and the instance
 * is disposable. Most operations match IAutenticadorComandoServico by name, but some differ:
 * SalvarAplicativoUsuario, AlterarSenhaUsuarioAutenticador, MoverAplicativoHome and
 * AlterarEventosLoginSumarizadosComando use other names, and GerarGuidUsuario has no counterpart
 * there.
 */
using System;
using Dominio.Autenticador.Especificacao.Comandos;
using InfraEstrutura;

namespace Dominio.Autenticador.Contratos.Dados
{
	public interface IAutenticadorComandoServicoDados : IDisposable
	{
		RespostaComando SalvarAplicativoUsuario(SalvarAplicativoComando comando);
		RespostaComando SalvarUsuario(SalvarUsuarioComando comando);
        RespostaComando GravarUsuarioLog(GravarUsuarioLogComando comando);
		RespostaComando PermitirAcessoAplicativosTodosUsuarios(PermitirAcessoAplicativosComando comando);
		RespostaComando BloquearUsuario(BloquearUsuarioComando comando);
		RespostaComando RemoverAplicativo(RemoverAplicativoComando comando);
		RespostaComando RemoverUsuario(RemoverUsuarioComando comando);
        RespostaComando RenomearPasta(RenomearPastaComando comando);
        RespostaComando SalvarPasta(SalvarPastaComando comando);
        RespostaComando SalvarAplicativoFavorito(AplicativoFavoritoComando comando);
        RespostaComando SalvarAplicativoPasta(SalvarAplicativoPastaComando comando);
        RespostaComando AlterarLocalPasta(MoverPastaComando comando);
        RespostaComando RemoverPasta(RemoverPastaComando comando);
        RespostaComando ImportarAplicativosAutenticadorExterno(ImportacaoAutenticadorComando comando);
        /// <summary>
        /// The application contract calls this AlterarSenha and passes the user code and both
        /// password strings loosely instead of in a command.
        /// </summary>
        RespostaComando AlterarSenhaUsuarioAutenticador(AlterarSenhaComando comando);
		RespostaComando SalvarVinculoUsuarioAplicativo(SalvarVinculoUsuarioAplicativoComando comando);
        RespostaComando VincularUsuario(VincularUsuarioComando comando);
        RespostaComando VincularUsuarioDashboard(VincularUsuarioDashboardComando vincularUsuarioDashComando);
        RespostaComando MoverAplicativoHome(MoverAplicativoHomeComando comando);
        RespostaComando AtivarVinculoUsuario(AtivarVinculoUsuarioComando comando);
        /// <summary>
        /// The application side exposes GerarGuidUsuario on IAutenticadorConsultaServico instead,
        /// where it returns the GUID as a string.
        /// </summary>
        RespostaComando GerarGuidUsuario(GerarGuidUsuarioComando comando);

        /// <summary>
        /// These parameters are named comandos, but each is typed as a single command object, while
        /// the matching application operations take List arguments.
        /// </summary>
        RespostaComando SalvarEventoLogin(SalvarEventosLoginComando comandos);
        RespostaComando AlterarEventosLoginSumarizadosComando(AlterarEventosLoginSumarizadosComando comandos);
        RespostaComando SalvarEventoLoginSumarizado(SalvarEventosLoginSumarizadosComando comandos);

        RespostaComando SalvarUsuariosAcesso(SalvarUsuariosAcessoComando comando);
        RespostaComando AlterarEventosLoginSumParaContabilizados(AlterarEventosLoginSumParaContabilizadosComando comando);
        RespostaComando ResetarSenha(ResetarSenhaComando comando);
        RespostaComando SalvarConfiguracaoMapa(SalvarConfiguracaoMapaComando comando);
        RespostaComando DesvincularUsuarioGis(DesvincularUsuarioGisComando comando);
    }
}
