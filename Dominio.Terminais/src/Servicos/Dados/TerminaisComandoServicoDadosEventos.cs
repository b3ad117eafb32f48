/*
 * Decorates another ITerminaisComandoServicoDados, forwarding each call and returning its result.
 * It adds side effects only after two kinds of successful save. When a panel or its visualization
 * configuration is saved, AtualizarPainel publishes a "ReloadTerminal" message on the panel's
 * queue; for a panel save it first refreshes the panel model cached in Redis. These side effects
 * run after the inner call has finished, and their failures are logged and swallowed. The returned
 * response therefore reflects only the inner call.
 */
using System;
using System.Linq;
using Dominio.Terminais.Comandos;
using Dominio.Terminais.Contratos.Dados;
using Dominio.Terminais.Eventos;
using Dominio.Terminais.ObjetoValor.NewTerminal;
using InfraEstrutura;
using InfraEstrutura.ActiveMQ;
using InfraEstrutura.Geral;
using InfraEstrutura.Redis;

namespace Dominio.Terminais.Servicos.Dados
{
    public class TerminaisComandoServicoDadosEventos : ITerminaisComandoServicoDados, IDisposable
    {
        /// <summary>
        /// Created with the instance, separate from the injected ICache, and used only by
        /// AtualizarPainel.
        /// </summary>
        private readonly CacheRedis _cacheRedis = new CacheRedis();

        private readonly ITerminaisComandoServicoDados _servico;
        private ICache _cache;

        public TerminaisComandoServicoDadosEventos(ITerminaisComandoServicoDados servico, ICache cache)
        {
            _servico = servico;
            _cache = cache;
        }

        #region Dispositivo

        public RespostaComando SalvarDispositivo(SalvarDispositivoComando comando)
        {
            return _servico.SalvarDispositivo(comando);
        }

        public RespostaComando ExcluirDispositivo(ExcluirDispositivoComando comando)
        {
            return _servico.ExcluirDispositivo(comando);
        }

        #endregion

        #region Painel

        public RespostaComando SalvarPainel(SalvarPainelComando comando)
        {
            var retorno = _servico.SalvarPainel(comando);
            // Side effects are skipped when the save failed, so terminals are not told to reload
            // for a change that was not stored.
            if (!retorno.Sucesso) return retorno;
            // The panel code, as a string, names the queue to notify; the whole command is passed
            // so that the cached model can also be updated.
            AtualizarPainel(comando.Painel.Codigo.ToString(), comando);
            return retorno;
        }

        private void AtualizarPainel(string codigoPainel, SalvarPainelComando comando)
        {
            try
            {
                // A null command means only the reload message is wanted;
                // SalvarConfiguracaoVisualizacao calls it this way.
                if (comando != null)
                {
                    var painel = _cacheRedis.Carregar<PanelTerminalModel>(KeysRedis.KeyPainelTerminalRegex(comando.Painel.CodigoLocal, comando.Painel.Codigo));
                    // The cached model is only updated if it already exists; a missing entry is
                    // not created here.
                    if (painel != null)
                    {
                        // Replaces the cached line list with the distinct line codes of the saved
                        // panel, leaving the rest of the model as it was. For example, lines with
                        // CodigoLinha 3, 3 and 5 store [3, 5].
                        painel.Linhas = comando.Painel.Linhas.Select(x => x.CodigoLinha).Distinct().ToList();
                        _cacheRedis.Adicionar(KeysRedis.KeyPainelTerminalRegex(comando.Painel.CodigoLocal, comando.Painel.Codigo), painel);
                    }
                }
                // A producer is created and disposed on each call, for the queue derived from the
                // panel code.
                var produtor = Produtor.CreateInstance(FilaMQ.FilaAppPorPainel(codigoPainel));
                produtor.SendMessage("ReloadTerminal");
                produtor.Dispose();
            }
            catch (Exception e)
            {
                // Errors from Redis or the queue are only logged, and the caller still receives
                // the successful response from the inner call.
                Logger.Error(e);
            }
        }

        public RespostaComando ExcluirPainel(ExcluirPainelComando comando)
        {
            return _servico.ExcluirPainel(comando);
        }

        #endregion

        ~TerminaisComandoServicoDadosEventos()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _servico.Dispose();
                // Only the reference is dropped; the injected cache object itself is not disposed
                // here.
                if (_cache != null)
                    _cache = null;
            }
        }

        public RespostaComando DesativarDispositivo(DesativarDispositivoComando comando)
        {
            var retorno = _servico.DesativarDispositivo(comando);
            if (!retorno.Sucesso) return retorno;
            return retorno;
        }

        public RespostaComando AtivarDispositivoPainel(AtivarDispositivoPainelComando comando)
        {
            var retorno = _servico.AtivarDispositivoPainel(comando);
            if (!retorno.Sucesso) return retorno;
            return retorno;
        }

        public RespostaComando SalvarConfiguracaoColunas(SalvarConfiguracaoColunasComando comando)
        {
            return _servico.SalvarConfiguracaoColunas(comando);
        }

        public RespostaComando SalvarConfiguracaoEmpresa(SalvarConfiguracaoEmpresaComando comando)
        {
            return _servico.SalvarConfiguracaoEmpresa(comando);
        }

        public RespostaComando SalvarConfiguracaoVisualizacao(SalvarConfiguracaoVisualizacaoComando comando)
        {
            var retorno = _servico.SalvarConfiguracaoVisualizacao(comando);
            if (!retorno.Sucesso) return retorno;
            // A null command sends only the reload message for CodigoPainel; visualization changes
            // leave the cached panel model untouched.
            AtualizarPainel(comando.ConfiguracaoVisualizacao.CodigoPainel, null);
            return retorno;
        }

        public RespostaComando SalvarConfiguracaoPlataforma(SalvarConfiguracaoPlataformaComando comando)
        {
            return _servico.SalvarConfiguracaoPlataforma(comando);
        }

        public RespostaComando SalvarConfiguracaoRodaPe(SalvarConfiguracaoRodaPeComando comando)
        {
            return _servico.SalvarConfiguracaoRodaPe(comando);
        }

        public RespostaComando DesativarPainel(DesativarPainelComando comando)
        {
            return _servico.DesativarPainel(comando);
        }

        public RespostaComando AtivarPainel(AtivarPainelComando comando)
        {
            return _servico.AtivarPainel(comando);
        }

        public RespostaComando SalvarConfiguracaoLayout(SalvarConfiguracaoLayoutComando comando)
        {
            return _servico.SalvarConfiguracaoLayout(comando);
        }

        public RespostaComando SalvarConfiguracoes(SalvarConfiguracoesComando comando)
        {
            return _servico.SalvarConfiguracoes(comando);
        }
    }
}
