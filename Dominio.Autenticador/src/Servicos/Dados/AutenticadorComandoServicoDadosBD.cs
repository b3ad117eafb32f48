/*
 * Forms the write side of the authenticator's data access. Each public method takes one typed
 * command, hands that same object to the injected command bus through EnviarComandoGenerico, and
 * wraps the bus reply in a new RespostaComando. No logic sits between the caller and the bus, so
 * validation, persistence and error handling all happen behind the bus. Both collaborators arrive
 * through the constructor and are disposed by this instance, which therefore treats them as owned.
 * The query service is kept only for that disposal, since no command method reads it. All command
 * calls must happen before Dispose.
 */
using System;
using Contexto.Comum.DB;
using Dominio.Autenticador.Contratos.Dados;
using Dominio.Autenticador.Especificacao.Comandos;
using InfraEstrutura;
using InfraEstrutura.BarramentoComando.Contratos;
using InfraEstrutura.Geral.CQRS.Comando;
using InfraEstrutura.Geral.Dominio.Contexto;

namespace Dominio.Autenticador.Servicos.Dados
{
    /// <summary>
    /// Passes each command unchanged to the command bus and turns the bus reply into a
    /// RespostaComando that carries only the success flag.
    /// </summary>
    public class AutenticadorComandoServicoDadosBD : IAutenticadorComandoServicoDados, IDisposable
    {
        /// <summary>
        /// Read by every command method. It is not readonly because Dispose clears it.
        /// </summary>
        private IBarramentoComando _barramentoComando;
        /// <summary>
        /// Held only so Dispose can release it. None of the command methods uses this query
        /// service.
        /// </summary>
        private IConsultaEntidadesDominioServico<ContextoComum> _servicoBD;

        /// <summary>
        /// Neither argument is checked. A null bus is stored as is and fails with a
        /// NullReferenceException at the first command call. A null query service is simply skipped
        /// by Dispose.
        /// </summary>
        public AutenticadorComandoServicoDadosBD(IBarramentoComando barramentoComando, IConsultaEntidadesDominioServico<ContextoComum> servicoBD)
        {
            _barramentoComando = barramentoComando;
            _servicoBD = servicoBD;
        }

        /// <summary>
        /// Can be called more than once: each field is disposed only while it is non-null and then
        /// set to null, so a second call does nothing.
        /// </summary>
        public void Dispose()
        {
            if (_barramentoComando != null)
            {
                _barramentoComando.Dispose();
                // After this point every command method hits a NullReferenceException, because
                // each one calls the bus without checking for null.
                _barramentoComando = null;
            }
            // Same guard as the bus block, though here the null assignment sits outside the if.
            // The effect is the same, because assigning null to a field that is already null
            // changes nothing.
            if (_servicoBD != null)
            {
                _servicoBD.Dispose();
            }
            _servicoBD = null;
        }

        /// <summary>
        /// The command is not validated or copied here, and there is no try/catch. Any exception
        /// thrown by the bus therefore reaches the caller unchanged instead of becoming a reply
        /// with Sucesso false, and the same holds for every method below.
        /// </summary>
        public RespostaComando SalvarEventoLogin(SalvarEventosLoginComando comando)
        {
            // Only IsSucesso is copied into the reply. Nothing else the bus returns reaches the
            // caller, and the other command methods follow the same rule.
            IRespostaComando resposta = _barramentoComando.EnviarComandoGenerico(comando);
            // For example, a bus reply with IsSucesso true yields Sucesso = true, and a reply with
            // IsSucesso false yields Sucesso = false with no further detail. A null reply from the
            // bus would throw here when IsSucesso is read.
            return new RespostaComando() { Sucesso = resposta.IsSucesso };
        }

        /// <summary>
        /// Although the parameter is named comandos, it is a single command object, sent in one bus
        /// call like the others.
        /// </summary>
        public RespostaComando AlterarEventosLoginSumarizadosComando(AlterarEventosLoginSumarizadosComando comandos)
        {
            IRespostaComando resposta = _barramentoComando.EnviarComandoGenerico(comandos);
            return new RespostaComando() { Sucesso = resposta.IsSucesso };
        }

        public RespostaComando SalvarEventoLoginSumarizado(SalvarEventosLoginSumarizadosComando comando)
        {
            IRespostaComando resposta = _barramentoComando.EnviarComandoGenerico(comando);
            return new RespostaComando() { Sucesso = resposta.IsSucesso };
        }

        public RespostaComando SalvarUsuariosAcesso(SalvarUsuariosAcessoComando comando)
        {
            IRespostaComando resposta = _barramentoComando.EnviarComandoGenerico(comando);
            return new RespostaComando() { Sucesso = resposta.IsSucesso };
        }

        /// <summary>
        /// Each method from here on repeats the same two steps. Which handler the command reaches
        /// is left entirely to the bus, since this class does no routing of its own.
        /// </summary>
        public RespostaComando AlterarEventosLoginSumParaContabilizados(AlterarEventosLoginSumParaContabilizadosComando comando)
        {
            IRespostaComando resposta = _barramentoComando.EnviarComandoGenerico(comando);
            return new RespostaComando() { Sucesso = resposta.IsSucesso };
        }

        public RespostaComando SalvarConfiguracaoMapa(SalvarConfiguracaoMapaComando comando)
        {
            IRespostaComando resposta = _barramentoComando.EnviarComandoGenerico(comando);
            return new RespostaComando() { Sucesso = resposta.IsSucesso };
        }

        public RespostaComando SalvarAplicativoUsuario(SalvarAplicativoComando comando)
        {
            IRespostaComando resposta = _barramentoComando.EnviarComandoGenerico(comando);
            return new RespostaComando() { Sucesso = resposta.IsSucesso };
        }

        public RespostaComando SalvarUsuario(SalvarUsuarioComando comando)
        {
            IRespostaComando resposta = _barramentoComando.EnviarComandoGenerico(comando);
            return new RespostaComando() { Sucesso = resposta.IsSucesso };
        }

        public RespostaComando GravarUsuarioLog(GravarUsuarioLogComando comando)
        {
            IRespostaComando resposta = _barramentoComando.EnviarComandoGenerico(comando);
            return new RespostaComando() { Sucesso = resposta.IsSucesso };
        }

        /// <summary>
        /// The command object is forwarded as a whole, so the extent of the change is whatever that
        /// object and the bus define, not anything decided in this method.
        /// </summary>
        public RespostaComando PermitirAcessoAplicativosTodosUsuarios(PermitirAcessoAplicativosComando comando)
        {
            IRespostaComando resposta = _barramentoComando.EnviarComandoGenerico(comando);
            return new RespostaComando() { Sucesso = resposta.IsSucesso };
        }

        public RespostaComando BloquearUsuario(BloquearUsuarioComando comando)
        {
            IRespostaComando resposta = _barramentoComando.EnviarComandoGenerico(comando);
            return new RespostaComando() { Sucesso = resposta.IsSucesso };
        }

        public RespostaComando RemoverAplicativo(RemoverAplicativoComando comando)
        {
            IRespostaComando resposta = _barramentoComando.EnviarComandoGenerico(comando);
            return new RespostaComando() { Sucesso = resposta.IsSucesso };
        }

        public RespostaComando RemoverUsuario(RemoverUsuarioComando comando)
        {
            IRespostaComando resposta = _barramentoComando.EnviarComandoGenerico(comando);
            return new RespostaComando() { Sucesso = resposta.IsSucesso };
        }

        public RespostaComando RenomearPasta(RenomearPastaComando comando)
        {
            IRespostaComando resposta = _barramentoComando.EnviarComandoGenerico(comando);
            return new RespostaComando() { Sucesso = resposta.IsSucesso };
        }

        public RespostaComando SalvarPasta(SalvarPastaComando comando)
        {
            IRespostaComando resposta = _barramentoComando.EnviarComandoGenerico(comando);
            return new RespostaComando() { Sucesso = resposta.IsSucesso };
        }

        /// <summary>
        /// Takes an AplicativoFavoritoComando, whose type name lacks the Salvar prefix used by the
        /// method. As elsewhere, the object goes to the bus unchanged.
        /// </summary>
        public RespostaComando SalvarAplicativoFavorito(AplicativoFavoritoComando comando)
        {
            IRespostaComando resposta = _barramentoComando.EnviarComandoGenerico(comando);
            return new RespostaComando() { Sucesso = resposta.IsSucesso };
        }

        public RespostaComando SalvarAplicativoPasta(SalvarAplicativoPastaComando comando)
        {
            IRespostaComando resposta = _barramentoComando.EnviarComandoGenerico(comando);
            return new RespostaComando() { Sucesso = resposta.IsSucesso };
        }

        /// <summary>
        /// The method name and the command type differ here, since AlterarLocalPasta takes a
        /// MoverPastaComando. The bus receives only the command object and never sees this method's
        /// name.
        /// </summary>
        public RespostaComando AlterarLocalPasta(MoverPastaComando comando)
        {
            IRespostaComando resposta = _barramentoComando.EnviarComandoGenerico(comando);
            return new RespostaComando() { Sucesso = resposta.IsSucesso };
        }

        public RespostaComando RemoverPasta(RemoverPastaComando comando)
        {
            IRespostaComando resposta = _barramentoComando.EnviarComandoGenerico(comando);
            return new RespostaComando() { Sucesso = resposta.IsSucesso };
        }

        public RespostaComando ImportarAplicativosAutenticadorExterno(ImportacaoAutenticadorComando comando)
        {
            IRespostaComando resposta = _barramentoComando.EnviarComandoGenerico(comando);
            return new RespostaComando() { Sucesso = resposta.IsSucesso };
        }

        /// <summary>
        /// The command, with whatever it carries, goes to the bus untouched. This class neither
        /// reads nor logs its contents.
        /// </summary>
        public RespostaComando AlterarSenhaUsuarioAutenticador(AlterarSenhaComando comando)
        {
            IRespostaComando resposta = _barramentoComando.EnviarComandoGenerico(comando);
            return new RespostaComando() { Sucesso = resposta.IsSucesso };
        }

        public RespostaComando SalvarVinculoUsuarioAplicativo(SalvarVinculoUsuarioAplicativoComando comando)
        {
            IRespostaComando resposta = _barramentoComando.EnviarComandoGenerico(comando);
            return new RespostaComando() { Sucesso = resposta.IsSucesso };
        }

        public RespostaComando VincularUsuario(VincularUsuarioComando comando)
        {
            IRespostaComando resposta = _barramentoComando.EnviarComandoGenerico(comando);
            return new RespostaComando() { Sucesso = resposta.IsSucesso };
        }

        public RespostaComando VincularUsuarioDashboard(VincularUsuarioDashboardComando comando)
        {
            IRespostaComando resposta = _barramentoComando.EnviarComandoGenerico(comando);
            return new RespostaComando() { Sucesso = resposta.IsSucesso };
        }

        public RespostaComando MoverAplicativoHome(MoverAplicativoHomeComando comando)
        {
            IRespostaComando resposta = _barramentoComando.EnviarComandoGenerico(comando);
            return new RespostaComando() { Sucesso = resposta.IsSucesso };
        }

        public RespostaComando AtivarVinculoUsuario(AtivarVinculoUsuarioComando comando)
        {
            IRespostaComando resposta = _barramentoComando.EnviarComandoGenerico(comando);
            return new RespostaComando() { Sucesso = resposta.IsSucesso };
        }

        /// <summary>
        /// The return value holds only the success flag, so a caller that needs anything the bus
        /// produced for this command cannot obtain it from this method.
        /// </summary>
        public RespostaComando GerarGuidUsuario(GerarGuidUsuarioComando comando)
        {
            IRespostaComando resposta = _barramentoComando.EnviarComandoGenerico(comando);
            return new RespostaComando() { Sucesso = resposta.IsSucesso };
        }

        public RespostaComando ResetarSenha(ResetarSenhaComando comando)
        {
            IRespostaComando resposta = _barramentoComando.EnviarComandoGenerico(comando);
            return new RespostaComando() { Sucesso = resposta.IsSucesso };
        }

        /// <summary>
        /// A new command follows the same pattern: one method that forwards the object to
        /// EnviarComandoGenerico and maps IsSucesso onto Sucesso in a fresh RespostaComando.
        /// </summary>
        public RespostaComando DesvincularUsuarioGis(DesvincularUsuarioGisComando comando)
        {
            IRespostaComando resposta = _barramentoComando.EnviarComandoGenerico(comando);
            return new RespostaComando() { Sucesso = resposta.IsSucesso };
        }
    }
}
