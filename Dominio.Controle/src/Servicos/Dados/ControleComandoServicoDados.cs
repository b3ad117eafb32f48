/*
 * Forwards each save or delete command for applications, scripts, vertical tables, links, quick
 * messages, alerts and settings to ControleComandoServicoDadosBD. That class sends the command on
 * the command bus and casts the reply to the expected response type. This wrapper adds error
 * handling around every call: it logs the exception and returns either null or a failed response.
 * Both classes share one context service and one bus, which are injected here and passed on.
 */
using System;
using System.Collections.Generic;
using Aplicacao.Geral.Servicos.Mapeadores;
using Contexto.Controle.Entidades.TabelasConfiguracao;
using Contexto.Controle.Entidades.TebelasConfiguracao;
using Dominio.Controle.Comandos;
using Dominio.Controle.Contratos.Dados;
using InfraEstrutura;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS.Comando;

namespace Dominio.Controle.Servicos.Dados
{
    /// <summary>
    /// Serviço que persiste dados no repositório
    /// </summary>
    [ActiveClassUnityDados]
    public class ControleComandoServicoDados : IControleComandoServicoDados
    {
        /// <summary>
        /// Repositório de Comando no banco de dados
        /// </summary>
        private IControleComandoServicoDados _servicoComandoBD;

        /// <summary>
        /// Construtor de Injeção de dependência do serviço de comando do aplicativo, para apagar e salvar entidades no banco de dados
        /// </summary>
        public ControleComandoServicoDados(
            InfraEstrutura.Geral.Dominio.Contexto.IConsultaEntidadesDominioServico<Contexto.Controle.DB.ContextoControle> servicoBD,
            InfraEstrutura.BarramentoComando.Contratos.IBarramentoComando barramentoComando)
        {
            // Builds one inner service from the injected context service and command bus. Every
            // public method below delegates to this single instance.
            _servicoComandoBD = new ControleComandoServicoDadosBD(servicoBD, barramentoComando);
        }

        /// <summary>
        /// Libera memoria
        /// </summary>
        public void Dispose()
        {
            // Disposing the inner service also disposes both the injected context service and the
            // command bus, so neither can be used after this call.
            if (_servicoComandoBD != null) _servicoComandoBD.Dispose();
        }

        /// <summary>
        /// Retorna o evento de salvar aplicação
        /// </summary>
        public RespostaComandoGenerico<ConfiguracaoApp> SalvarAplicacao(SalvarAplicacaoComando comando)
        {
            try
            {
                // The inner call casts the bus reply with "as". A reply of any other response type
                // therefore comes back as null rather than throwing.
                return _servicoComandoBD.SalvarAplicacao(comando);
            }
            catch (Exception ex)
            {
                // Every exception from the inner call is caught here, whether it comes from the
                // bus, the handler or the cast path, and it is logged before the method returns.
                Logger.Error(ex);
                // Here and in SalvarScripts, SalvarTabelasVerticais and SalvarVinculacoes, a
                // failure yields null. Callers must check for null before reading IsSucesso.
                return null;
            }
        }

        /// <summary>
        /// Retorna o evento de salvar script
        /// </summary>
        public RespostaComandoGenerico<List<ConfiguracaoAppScript>> SalvarScripts(SalvarScriptsComando comando)
        {
            try
            {
                // The result is a list response, one entry per script.
                return _servicoComandoBD.SalvarScripts(comando);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                // A failure returns null, as in SalvarAplicacao.
                return null;
            }
        }

        /// <summary>
        /// Retorna o evento de salvar tabelas verticais
        /// </summary>
        public RespostaComandoGenerico<ConfiguracaoAppTabela> SalvarTabelasVerticais(SalvarTabelasVerticaisComando comando)
        {
            try
            {
                // Same delegation and cast as SalvarAplicacao, typed to ConfiguracaoAppTabela.
                return _servicoComandoBD.SalvarTabelasVerticais(comando);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Retorna o evento de salvar vinculações.
        /// </summary>
        public RespostaComandoGenerico<ConfiguracaoAppVinculacao> SalvarVinculacoes(SalvarVinculacoesComando comando)
        {
            try
            {
                return _servicoComandoBD.SalvarVinculacoes(comando);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                // A failure returns null, as in SalvarAplicacao.
                return null;
            }
        }

        /// <summary>
        /// Retorna o evento de excluir aplicação
        /// </summary>
        public RespostaComandoGenerico<ConfiguracaoApp> ExcluirAplicacao(ExcluirAplicacaoComando comando)
        {
            try
            {
                // Same delegation as the save methods, with a different failure contract in the
                // catch below.
                return _servicoComandoBD.ExcluirAplicacao(comando);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                // From this method on, a caught exception returns a response with IsSucesso false
                // and a fixed message. Callers can then read the result without a null check,
                // except when the cast in the inner service produced null.
                return new RespostaComandoGenerico<ConfiguracaoApp> { IsSucesso = false, Mensagem = "Ocorreu algum erro ao excluir a Aplicacão" };
            }
        }

        /// <summary>
        /// Excluir a mensagem.
        /// </summary>
        public RespostaComandoGenerico<Contexto.Controle.Entidades.AssistenteOpMensagens> ExcluirMensagem(ExcluirMensagensComando comando)
        {
            try
            {
                // Delegates to the bus and expects an AssistenteOpMensagens response.
                return _servicoComandoBD.ExcluirMensagem(comando);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                // The failure message names the quick message being deleted, so the caller can
                // show it as is.
                return new RespostaComandoGenerico<Contexto.Controle.Entidades.AssistenteOpMensagens> { IsSucesso = false, Mensagem = "Ocorreu algum erro ao excluir a mensagem rápida." };
            }
        }

        /// <summary>
        /// Salvar mensagem rápida.
        /// </summary>
        public RespostaComandoGenerico<Contexto.Controle.Entidades.AssistenteOpMensagens> SalvarMensagemRapida(SalvarMensagemComando comando)
        {
            try
            {
                // Saving and deleting quick messages share the same response type.
                return _servicoComandoBD.SalvarMensagemRapida(comando);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new RespostaComandoGenerico<Contexto.Controle.Entidades.AssistenteOpMensagens> { IsSucesso = false, Mensagem = "Ocorreu algum erro ao salvar a mensagem rápida." };
            }
        }

        /// <summary>
        /// Excluir o Alerta.
        /// </summary>
        public RespostaComandoGenerico<Contexto.Controle.Entidades.AssistenteOpAlertas> ExcluirAlerta(ExcluirAlertaComando comando)
        {
            try
            {
                // Delegates to the bus and expects an AssistenteOpAlertas response.
                return _servicoComandoBD.ExcluirAlerta(comando);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new RespostaComandoGenerico<Contexto.Controle.Entidades.AssistenteOpAlertas> { IsSucesso = false, Mensagem = "Ocorreu algum erro ao excluir o alerta." };
            }
        }

        /// <summary>
        /// Salvar alerta.
        /// </summary>
        public RespostaComandoGenerico<Contexto.Controle.Entidades.AssistenteOpAlertas> SalvarAlerta(SalvarAlertaComando comando)
        {
            try
            {
                // Saving and deleting alerts share the same response type.
                return _servicoComandoBD.SalvarAlerta(comando);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new RespostaComandoGenerico<Contexto.Controle.Entidades.AssistenteOpAlertas> { IsSucesso = false, Mensagem = "Ocorreu algum erro ao salvar o alerta." };
            }
        }

        /// <summary>
        /// Salvar configuração.
        /// </summary>
        public RespostaComandoGenerico<Contexto.Controle.Entidades.AssistenteOpConfig> SalvarConfiguracao(SalvarConfiguracaoComando comando)
        {
            try
            {
                // Delegates to the bus and expects an AssistenteOpConfig response.
                return _servicoComandoBD.SalvarConfiguracao(comando);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new RespostaComandoGenerico<Contexto.Controle.Entidades.AssistenteOpConfig> { IsSucesso = false, Mensagem = "Ocorreu algum erro ao salvar a configuração." };
            }
        }

        /// <summary>
        /// Excluir a configuração.
        /// </summary>
        public RespostaComandoGenerico<Contexto.Controle.Entidades.AssistenteOpConfig> ExcluirConfiguracao(ExcluirConfiguracaoComando comando)
        {
            try
            {
                // Saving and deleting settings share the AssistenteOpConfig response type.
                return _servicoComandoBD.ExcluirConfiguracao(comando);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                // Like the other delete and save methods from ExcluirAplicacao on, a failure
                // becomes a failed response instead of null.
                return new RespostaComandoGenerico<Contexto.Controle.Entidades.AssistenteOpConfig> { IsSucesso = false, Mensagem = "Ocorreu algum erro ao excluir a configuração." };
            }
        }
    }
}
