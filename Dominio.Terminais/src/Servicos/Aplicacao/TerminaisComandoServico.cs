/*
 * Sends terminal, device and panel commands to a remote service: each public method wraps its
 * arguments in a command object, posts it through the injected client to a "Terminais/Comando/..."
 * route and hands back the RespostaComando. After some posts the class notifies two singleton
 * observers. TerminaisMQObserver receives configuration-saved and panel-deactivation events, and
 * TerminaisInstaladorObserver receives installer and panel-status events. The client is owned by
 * this service and is disposed with it, so callers must not reuse it after Dispose.
 */
namespace Dominio.Terminais.Servicos.Aplicacao
{
    #region using
    using Contratos.Aplicacao;
    using System;
    using System.Linq;
    using Comandos;
    using InfraEstrutura.Geral;
    using InfraEstrutura;
    using Eventos;
    using ObjetoValor;
    using ObjetoValor.PainelFinal;
    using Contexto.Terminais.Entidades;
    using System.Collections.Generic;
    #endregion

    [ActiveClassUnityAplicacao]
    public class TerminaisComandoServico : ITerminaisComandoServico, IDisposable
    {
        /// <summary>
        /// The only route to the remote command endpoints; Dispose(true) disposes it, so no method
        /// may be called after the service is disposed.
        /// </summary>
        readonly IClienteGenerico _client;
        readonly ITerminaisConsultaServico _consulta;

        public TerminaisComandoServico(IClienteGenerico client, ICache cache, ITerminaisConsultaServico consulta)
        {
            _client = client;
            _consulta = consulta;
        }

        /// <summary>
        /// Posts and returns the reply untouched, with no observer notification.
        /// </summary>
        public RespostaComando SalvarDispositivo(DispositivoEdicao dispositivo)
        {
            var cmd = new SalvarDispositivoComando(dispositivo);
            return _client.PostObject<RespostaComando, SalvarDispositivoComando>("Terminais/Comando/SalvarDispositivo", cmd);
        }

        public RespostaComando ExcluirDispositivo(int codigoDispositivo)
        {
            var cmd = new ExcluirDispositivoComando(codigoDispositivo);
            return _client.PostObject<RespostaComando, ExcluirDispositivoComando>("Terminais/Comando/ExcluirDispositivo", cmd);
        }

        public RespostaComando SalvarPainel(PainelAdministrativo painel)
        {
            var cmd = new SalvarPainelComando(painel);

            var retorno = _client.PostObject<RespostaComando, SalvarPainelComando>("Terminais/Comando/SalvarPainel", cmd);

            // Events go out only for a non-null, successful reply on a panel whose Codigo is
            // nonzero, so saving a panel with Codigo 0 publishes nothing.
            if (retorno != null && painel.Codigo != 0 && retorno.Sucesso)
            {
                // One event per configuration section, seven in all (Painel, RodaPe, Plataforma,
                // Visualizacao, Empresa, Colunas, Layout), so listeners are told about every
                // section after a full panel save.
                TerminaisMQObserver.Instance().EventoSalvarConfiguracao(painel.Codigo.ToString(), "Painel");

                TerminaisMQObserver.Instance().EventoSalvarConfiguracao(cmd.Painel.Codigo.ToString(), "RodaPe");
                TerminaisMQObserver.Instance().EventoSalvarConfiguracao(cmd.Painel.Codigo.ToString(), "Plataforma");
                TerminaisMQObserver.Instance().EventoSalvarConfiguracao(cmd.Painel.Codigo.ToString(), "Visualizacao");
                TerminaisMQObserver.Instance().EventoSalvarConfiguracao(cmd.Painel.Codigo.ToString(), "Empresa");
                TerminaisMQObserver.Instance().EventoSalvarConfiguracao(cmd.Painel.Codigo.ToString(), "Colunas");

                TerminaisMQObserver.Instance().EventoSalvarConfiguracao(cmd.Painel.Codigo.ToString(), "Layout");
            }

            return retorno;
        }

        public RespostaComando ExcluirPainel(int codigoPainel)
        {
            var cmd = new ExcluirPainelComando(codigoPainel);
            var resposta = _client.PostObject<RespostaComando, ExcluirPainelComando>("Terminais/Comando/ExcluirPainel", cmd);
            // The MQ deactivation is sent only when both the code is nonzero and the service
            // reported success; a failed delete leaves listeners untouched.
            if (cmd.CodigoPainel != 0 && resposta.Sucesso)
                TerminaisMQObserver.Instance().DesativarPainel(cmd.CodigoPainel.ToString());
            return resposta;
        }

        /// <summary>
        /// Runs only if Dispose was never called; it passes false so the client, a managed object
        /// that may already be finalized, is not touched.
        /// </summary>
        ~TerminaisComandoServico()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            // Dispose(true) has already released the client, so the finalizer is suppressed to
            // keep it from running later.
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Only the explicit Dispose path releases the client.
            if (disposing && _client != null)
                _client.Dispose();
        }

        /// <summary>
        /// codigoPainel defaults to 0, so DesativarDispositivo(5) posts with panel 0 and, per the
        /// check below, publishes no MQ event.
        /// </summary>
        public RespostaComando DesativarDispositivo(int codigo, int codigoPainel = 0)
        {
            var cmd = new DesativarDispositivoComando(codigo, codigoPainel);
            var resposta = _client.PostObject<RespostaComando, DesativarDispositivoComando>("Terminais/Comando/DesativarDispositivo", cmd);
            if (cmd.CodigoPainel != 0 && resposta.Sucesso)
                TerminaisMQObserver.Instance().DesativarPainel(cmd.CodigoPainel.ToString());
            return resposta;
        }

        public RespostaComando AtivarDispositivoPainel(int codigoDispositivo, int codigoDispositivoInstalado, int codigoPainel)
        {
            var cmd = new AtivarDispositivoPainelComando(codigoDispositivo, codigoDispositivoInstalado, codigoPainel);
            var resposta = _client.PostObject<RespostaComando, AtivarDispositivoPainelComando>("Terminais/Comando/AtivarDispositivoPainel", cmd);
            if (resposta.Sucesso)
            {
                // On success the reply's Objeto is turned into text and parsed as a Paineis entity
                // to read which panel code came back as installed.
                var paineis = resposta.Objeto.ToString().JsonToObject<Contexto.Terminais.Entidades.Paineis>();

                // A nonzero CodigoPainelInstalado triggers the MQ deactivation for that panel.
                if (paineis.CodigoPainelInstalado != 0 && resposta.Sucesso)
                    TerminaisMQObserver.Instance().DesativarPainel(paineis.CodigoPainelInstalado.ToString());

                // The installer event is raised only inside the success branch and carries both
                // device codes plus the reply's messages.
                TerminaisInstaladorObserver.Instance().EnviarEventoInstalador(codigoDispositivo, codigoDispositivoInstalado, resposta.Sucesso, resposta.MensagemSucesso, resposta.MensagemErro);
            }

            return resposta;
        }

        public RespostaComando SalvarConfiguracaoColunas(ConfiguracaoColunas configuracaoColunas)
        {
            var cmd = new SalvarConfiguracaoColunasComando(configuracaoColunas);
            var retorno = _client.PostObject<RespostaComando, SalvarConfiguracaoColunasComando>("Terminais/Comando/SalvarConfiguracaoColunas", cmd);
            // The Colunas event is published whatever the post returned, using the panel code
            // carried by the configuration itself.
            TerminaisMQObserver.Instance().EventoSalvarConfiguracao(cmd.ConfiguracaoColunas.CodigoPainel, "Colunas");
            return retorno;
        }

        public RespostaComando SalvarConfiguracaoEmpresa(ConfiguracaoEmpresa configuracaoEmpresa)
        {
            var cmd = new SalvarConfiguracaoEmpresaComando(configuracaoEmpresa);
            var retorno = _client.PostObject<RespostaComando, SalvarConfiguracaoEmpresaComando>("Terminais/Comando/SalvarConfiguracaoEmpresa", cmd);
            // Like the other section saves, the event follows the post unconditionally.
            TerminaisMQObserver.Instance().EventoSalvarConfiguracao(cmd.ConfiguracaoEmpresa.CodigoPainel, "Empresa");
            return retorno;
        }

        public RespostaComando SalvarConfiguracaoVisualizacao(ConfiguracaoVisualizacao configuracaoVisualizacao, int codigoEmpresa)
        {
            var cmd = new SalvarConfiguracaoVisualizacaoComando(configuracaoVisualizacao);
            var retorno = _client.PostObject<RespostaComando, SalvarConfiguracaoVisualizacaoComando>("Terminais/Comando/SalvarConfiguracaoVisualizacao", cmd);

            // The codigoEmpresa argument is not sent; only the visualization object travels in the
            // command.
            TerminaisMQObserver.Instance().EventoSalvarConfiguracao(cmd.ConfiguracaoVisualizacao.CodigoPainel, "Visualizacao");

            return retorno;
        }

        public RespostaComando SalvarConfiguracaoPlataforma(List<ConfiguracaoPlataforma> configuracaoPlataforma, string codigoPainel)
        {
            // Default reply used when there is nothing to save: success with an empty list as
            // Objeto.
            var resposta = new RespostaComando() { Sucesso = true, MensagemSucesso = "Salvo", Objeto = new List<ConfiguracaoPlataforma>() };

            // A null or empty list skips the post entirely and keeps the default reply.
            if (configuracaoPlataforma != null && configuracaoPlataforma.Any())
            {
                var cmd = new SalvarConfiguracaoPlataformaComando(configuracaoPlataforma);
                resposta = _client.PostObject<RespostaComando, SalvarConfiguracaoPlataformaComando>("Terminais/Comando/SalvarConfiguracaoPlataforma", cmd);
            }
            // The Plataforma event is published in both cases, using the codigoPainel argument
            // rather than a value from the list.
            TerminaisMQObserver.Instance().EventoSalvarConfiguracao(codigoPainel, "Plataforma");

            return resposta;
        }

        public RespostaComando SalvarConfiguracaoRodaPe(ConfiguracaoRodaPe configuracaoRodaPe)
        {
            var cmd = new SalvarConfiguracaoRodaPeComando(configuracaoRodaPe);
            var retorno = _client.PostObject<RespostaComando, SalvarConfiguracaoRodaPeComando>("Terminais/Comando/SalvarConfiguracaoRodaPe", cmd);
            TerminaisMQObserver.Instance().EventoSalvarConfiguracao(cmd.ConfiguracaoRodaPe.CodigoPainel, "RodaPe");
            return retorno;
        }

        public RespostaComando SalvarConfiguracaoLayout(ConfiguracaoLayout configuracaoLayout)
        {
            var cmd = new SalvarConfiguracaoLayoutComando(configuracaoLayout);
            var retorno = _client.PostObject<RespostaComando, SalvarConfiguracaoLayoutComando>("Terminais/Comando/SalvarConfiguracaoLayout", cmd);
            // The panel code is turned into text with ToString before it is published, as
            // SalvarPainel does with the panel's Codigo.
            TerminaisMQObserver.Instance().EventoSalvarConfiguracao(cmd.ConfiguracaoLayout.CodigoPainel.ToString(), "Layout");
            return retorno;
        }

        /// <summary>
        /// Nothing is returned; the outcome is reported either as an installer status event or to
        /// the consumer.
        /// </summary>
        public void AtivarPainel(int CodigoPainel, ConsumidorPaineis consumidor)
        {
            var cmd = new AtivarPainelComando(CodigoPainel);
            var resposta = _client.PostObject<RespostaComando, AtivarPainelComando>("Terminais/Comando/AtivarPainel", cmd);

            if (resposta.Sucesso)
            {
                // Sends status 1 with the current local time; Objeto is converted with
                // Convert.ToInt32, which yields 0 for null.
                TerminaisInstaladorObserver.Instance().EnviarEventoPainelStatus(CodigoPainel, 1, DateTime.Now, Convert.ToInt32(resposta.Objeto));
            }
            else
            {
                //ENVIAR UMA MENSAGEM QUE O PAINEL ESTÁ SEM USO, PRECISA ATIVAR
                consumidor.AcessoNaoPermitido();
            }
        }

        public void DesativarPainel(int CodigoPainel)
        {
            var cmd = new DesativarPainelComando(CodigoPainel);
            var resposta = _client.PostObject<RespostaComando, DesativarPainelComando>("Terminais/Comando/DesativarPainel", cmd);

            // Same shape as AtivarPainel but with status 2; a failed reply is silently ignored.
            if (resposta.Sucesso)
                TerminaisInstaladorObserver.Instance().EnviarEventoPainelStatus(CodigoPainel, 2, DateTime.Now, Convert.ToInt32(resposta.Objeto));
        }

        /// <summary>
        /// Posts the general configuration and returns the reply without notifying any observer.
        /// </summary>
        public RespostaComando SalvarConfiguracoes(Configuracao configuracao)
        {
            var comando = new SalvarConfiguracoesComando(configuracao);
            return _client.PostObject<RespostaComando, SalvarConfiguracoesComando>("Terminais/Comando/SalvarConfiguracoes", comando);
        }
    }
}
