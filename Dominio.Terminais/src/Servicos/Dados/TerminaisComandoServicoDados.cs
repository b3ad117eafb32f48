/*
 * Guards the terminal command operations for devices, panels and their configuration behind one
 * exception boundary. The constructor builds a fixed chain: a TerminaisComandoServicoDadosBD that
 * sends commands over the command bus, wrapped by a TerminaisComandoServicoDadosEventos that adds
 * Redis and message-queue side effects after some successful saves. Each public method forwards to
 * that chain inside a try/catch, and any exception is logged and turned into a null return.
 * Callers must therefore treat null as a failure instead of expecting an exception. Disposing this
 * object disposes the whole chain, including the bus and query service passed in.
 */
using System;
using Dominio.Terminais.Comandos;
using Dominio.Terminais.Contratos.Dados;
using InfraEstrutura;
using InfraEstrutura.BarramentoComando;
using InfraEstrutura.BarramentoComando.Contratos;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.Dominio.Contexto;
using Contexto.Terminais.DB;

namespace Dominio.Terminais.Servicos.Dados
{
    [ActiveClassUnityDados]
    public class TerminaisComandoServicoDados : ITerminaisComandoServicoDados, IDisposable
    {
        /// <summary>
        /// Outer end of the decorator chain and the only reference to the Eventos and BD instances,
        /// so it owns their lifetime.
        /// </summary>
        private readonly TerminaisComandoServicoDadosEventos _servico;

        public TerminaisComandoServicoDados(IBarramentoComando barramentoComando, IConsultaEntidadesDominioServico<ContextoTerminais> servicoBD, ICache cache)
        {
            // BD must be the inner layer: its command is sent and its result known before Eventos
            // decides whether to refresh the cache and notify terminals. The cache goes only to
            // the Eventos layer, and the bus and query service go only to BD.
            _servico = new TerminaisComandoServicoDadosEventos(new TerminaisComandoServicoDadosBD(barramentoComando, servicoBD), cache);
        }

        #region Dispositivo

        public RespostaComando SalvarDispositivo(SalvarDispositivoComando comando)
        {
            try
            {
                return _servico.SalvarDispositivo(comando);
            }
            catch (Exception e)
            {
                // Every exception from the chain ends here, including a failed response cast in
                // BD. It is logged and the caller gets null, not a RespostaComando with Sucesso
                // false.
                Logger.Error(e);
                return null;
            }
        }

        public RespostaComando ExcluirDispositivo(ExcluirDispositivoComando comando)
        {
            try
            {
                return _servico.ExcluirDispositivo(comando);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }

        #endregion

        #region Painel

        public RespostaComando SalvarPainel(SalvarPainelComando comando)
        {
            try
            {
                // Saving a panel has the most side effects in the chain: the bus command, removal
                // of the panel's queue cache key in BD, then the panel model cache update and
                // reload message in Eventos. Failures in those last two steps are logged inside
                // Eventos and never reach this catch.
                return _servico.SalvarPainel(comando);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }

        public RespostaComando ExcluirPainel(ExcluirPainelComando comando)
        {
            try
            {
                return _servico.ExcluirPainel(comando);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }

        #endregion

        ~TerminaisComandoServicoDados ()
        {
            // Passing false disposes nothing, so the chain is released only through an explicit
            // Dispose call.
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            // Suppressing finalization stops the finalizer from running later on an object that is
            // already disposed.
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Disposing the Eventos layer cascades into BD, which disposes the injected bus and
            // query service, so other code must not use them after this call.
            if (disposing)
                _servico.Dispose();
        }

        /// <summary>
        /// Both inner layers return the bus response for this command unchanged; only an exception
        /// turns it into null here.
        /// </summary>
        public RespostaComando DesativarDispositivo(DesativarDispositivoComando comando)
        {
            try
            {
                return _servico.DesativarDispositivo(comando);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }

        public RespostaComando AtivarDispositivoPainel(AtivarDispositivoPainelComando comando)
        {
            try
            {
                return _servico.AtivarDispositivoPainel(comando);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }

        public RespostaComando SalvarConfiguracaoColunas(SalvarConfiguracaoColunasComando comando)
        {
            try
            {
                return _servico.SalvarConfiguracaoColunas(comando);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }

        public RespostaComando SalvarConfiguracaoEmpresa(SalvarConfiguracaoEmpresaComando comando)
        {
            try
            {
                return _servico.SalvarConfiguracaoEmpresa(comando);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }

        public RespostaComando SalvarConfiguracaoVisualizacao(SalvarConfiguracaoVisualizacaoComando comando)
        {
            try
            {
                return _servico.SalvarConfiguracaoVisualizacao(comando);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }

        public RespostaComando SalvarConfiguracaoPlataforma(SalvarConfiguracaoPlataformaComando comando)
        {
            try
            {
                return _servico.SalvarConfiguracaoPlataforma(comando);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }

        public RespostaComando SalvarConfiguracaoRodaPe(SalvarConfiguracaoRodaPeComando comando)
        {
            try
            {
                return _servico.SalvarConfiguracaoRodaPe(comando);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }

        public RespostaComando DesativarPainel(DesativarPainelComando comando)
        {
            try
            {
                return _servico.DesativarPainel(comando);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }

        public RespostaComando AtivarPainel(AtivarPainelComando comando)
        {
            try
            {
                return _servico.AtivarPainel(comando);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }

        public RespostaComando SalvarConfiguracaoLayout(SalvarConfiguracaoLayoutComando comando)
        {
            try
            {
                return _servico.SalvarConfiguracaoLayout(comando);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }

        /// <summary>
        /// A null result here means an exception was caught and logged, not that the bus rejected
        /// the command.
        /// </summary>
        public RespostaComando SalvarConfiguracoes(SalvarConfiguracoesComando comando)
        {
            try
            {
                return _servico.SalvarConfiguracoes(comando);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }
    }
}
