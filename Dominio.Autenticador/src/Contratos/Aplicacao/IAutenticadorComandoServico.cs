/*
 * The authenticator's application-level write contract. Every operation takes plain codes, strings
 * or value objects and returns a RespostaComando, so outcomes come back as a value whatever the
 * operation. The interface extends IDisposable, so whoever obtains an instance must dispose it.
 * Many operations share their names with IAutenticadorComandoServicoDados, which takes one command
 * object per call instead of loose parameters.
 */
using System;
using System.Collections.Generic;
using AplicacaoGeral.ObjetoValor.Entidades;
using AplicacaoGeral.ObjetoValor.Geral;
using Dominio.Autenticador.ObjetoValor;
using Dominio.Comum.Enumeradores;
using InfraEstrutura;
using Contexto.Comum.Entidades;

namespace Dominio.Autenticador.Contratos.Aplicacao
{
    public interface IAutenticadorComandoServico : IDisposable
    {
        // ReSharper disable once InconsistentNaming
		RespostaComando SalvarAplicativo(AplicativoDalnoliaOV aplicativo);
		RespostaComando SalvarUsuario(UsuarioAutenticadorOV usuario);
        RespostaComando GravarUsuarioLog(UsuarioAutenticadorLog log);
		RespostaComando BloquearUsuario(int codigoUsuario);
		RespostaComando RemoverUsuario(int codigoUsuario);
		RespostaComando PermitirAcessoAplicativosTodosUsuarios(int codigoAplicativo, bool permitirTodosUsuarios);
		RespostaComando RemoverAplicativo(int codigoAplicativo);
        RespostaComando RenomearPasta(int codigoPasta, string descricao);
        RespostaComando SalvarPasta(PastaAutenticadorOV pastaAutenticador);
        /// <summary>
        /// favorito is passed as a string, not a bool, along with the application, user and folder
        /// codes.
        /// </summary>
        RespostaComando SalvarAplicativoFavorito(int codigoAplicativo, int codigoUsuario, string favorito, int codigoPasta);
        RespostaComando SalvarAplicativoPasta(int codigoAplicativo, int codigoPasta, int codigoUsuario);
        RespostaComando AlterarLocalPasta(int codigoPastaOrigem, int codigoPastaDestino, int codigoUsuario);
        RespostaComando RemoverPasta(int codigoPasta);
        RespostaComando ImportarAplicativosAutenticadorExterno(int codigoAutenticadorPai, IEnumerable<AplicativoDalnolia> aplicativos);
        RespostaComando AlterarSenha(int codigoUsuario, string senhaAtual, string novaSenha);
		RespostaComando SalvarVinculoUsuarioAplicativo(string guid, int CodigoApp, int codigoUsuario);
        /// <summary>
        /// This overload and the two-int VincularUsuario below both take only ints, so the argument
        /// count alone picks the overload, and swapped arguments still compile.
        /// </summary>
        RespostaComando VincularUsuario(int UsuarioAutenticador, int CodigoUsuario, int EmpresaUsuario);
        RespostaComando MoverItemParaHome(int codigoAplicativo, int tipo, int codigoUsuario);
        RespostaComando VincularUsuario(int codigoAutenticador, int codigoUsuarioGis);
        RespostaComando VincularUsuarioDashboard(int codigoUsuarioGis, int codigoUsuarioDashboard, string senha);
        /// <summary>
        /// Only codigoInativo is nullable, so a caller can leave the second code out but must
        /// always supply codigoAtivo.
        /// </summary>
        RespostaComando AtivarVinculoUsuario(int codigoAtivo, int? codigoInativo);

        /// <summary>
        /// These four login-event operations each take a whole List, so one call carries a batch of
        /// events.
        /// </summary>
        RespostaComando SalvarEventoLogin(List<DadosLoginOV> dadosLogin);
        RespostaComando AlterarEventosLoginSumarizados(List<EventoLogin> eventos);
        RespostaComando SalvarEventoLoginSumarizado(List<EventoLoginSumarizado> eventos);
        RespostaComando AlterarEventosLoginSumParaContabilizados(List<EventoLoginSumarizado> eventos);

        RespostaComando SalvarUsuariosAcesso(List<UsuarioAcesso> acessosUsuarios);
        RespostaComando ResetarSenha(int codigoUsuario);
        /// <summary>
        /// Takes the map type from the shared EMapType enum together with a key string and the
        /// company code it belongs to.
        /// </summary>
        RespostaComando SalvarConfiguracaoMapa(EMapType mapa, string chaveMapa, int codigoEmpresa);
        RespostaComando DesvincularUsuarioGis(VinculoUsuarios vinculacao);
    }
}
