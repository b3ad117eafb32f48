/*
 * Activates a device for a panel in two phases. First, under a lock on the shared AtivacaoPainel
 * singleton, it refuses a device code that is already marked, or one that matches an installed
 * device whose status isn't Inativo; otherwise it marks the code with NovoPainel. Next it refuses
 * a device whose Ativo is above zero, sets the device to Pendente and any replaced device to
 * Inativo in one save, and returns the panel, recording which panel held the replaced device.
 * Every exit after the mark calls Instalado to release it. BeginTransaction stores the transaction
 * that PossuiTransacaoAberta reports, and Dispose closes that transaction before the context.
 */
using Contexto.Terminais.DB;
using Contexto.Terminais.Entidades;
using Dominio.Terminais.CQRS.Comando;
using Dominio.Terminais.Eventos;
using Dominio.Terminais.Especificacao;
using Dominio.Terminais.Excecoes;
using Dominio.Terminais.Helpers;
using InfraEstrutura;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS.Dominio;
using InfraEstrutura.Geral.Dominio.Contexto;
using InfraEstrutura.Utils;
using System;
using System.Linq;

namespace Dominio.Terminais.Comandos.ManipuladorComandos
{
    [ActiveClassUnityCommandHandler]
    public class AtivarDispositivoManipulacaoComando : IManipuladorComando<AtivarDispositivoPainelComando>
    {
        /// <summary>
        /// The injected context is shared by the three repositories built in Executar, and Dispose
        /// also disposes it.
        /// </summary>
        private IContextoComandoDominio<ContextoTerminais> _contexto;
        private IContextoTransacao _transacao;

        public InstaladorTerminaisSignal usuarioSignal;

        public AtivarDispositivoManipulacaoComando(IContextoComandoDominio<ContextoTerminais> contexto)
        {
            _contexto = contexto;
        }

        public object Executar(AtivarDispositivoPainelComando comando)
        {
            // This turns true only once this call has placed the mark, so the catch releases a
            // reservation only when this call made it, never one held by a concurrent request.
            bool marcado = false;
            try
            {
                RepositorioComandoDominio<DispositivosTerminal, ContextoTerminais> repositorioDispositivo = new RepositorioComandoDominio<DispositivosTerminal, ContextoTerminais>(_contexto);
                RepositorioComandoDominio<PainelDispositivos, ContextoTerminais> repositorioPainelDispositivo = new RepositorioComandoDominio<PainelDispositivos, ContextoTerminais>(_contexto);
                RepositorioComandoDominio<Paineis, ContextoTerminais> repositorioPainel = new RepositorioComandoDominio<Paineis, ContextoTerminais>(_contexto);

                DispositivosTerminal dispositivoInstalado = repositorioDispositivo.CarregarPorCodigo(comando.CodigoDispositivoInstalado);

                // The check and NovoPainel run under one lock, so two concurrent requests for the
                // same device cannot both pass the check and both mark it.
                lock (AtivacaoPainel.Instance())
                {
                    // Example: device 7 replacing installed device 7 whose Ativo is Pendente is
                    // refused here. If the installed device is Inativo or has another code, only
                    // the singleton check applies.
                    if (AtivacaoPainel.Instance().ValidaInstalacao(comando.CodigoDispositivo) || (dispositivoInstalado != null && comando.CodigoDispositivo == dispositivoInstalado.Codigo && dispositivoInstalado.Ativo != (int)Dominio.Terminais.Enumeradores.TipoStatusPainelInstalado.Inativo))
                        return new RespostaComando() { MensagemErro = XMLResourceReader.ReadXML(Enumeradores.EMensagensRetornoPainel.PainelJaAtivo), Sucesso = false, Objeto = null };

                    AtivacaoPainel.Instance().NovoPainel(comando.CodigoDispositivo);
                    marcado = true;
                }

                DispositivosTerminal dispositivo = repositorioDispositivo.CarregarPorCodigo(comando.CodigoDispositivo);

                // An already active device is refused; the in-memory mark set above is released
                // on this path.
                if (dispositivo != null && dispositivo.Ativo > 0)
                {
                    AtivacaoPainel.Instance().Instalado(comando.CodigoDispositivo);
                    return new RespostaComando() { MensagemErro = XMLResourceReader.ReadXML(Enumeradores.EMensagensRetornoPainel.PainelJaAtivo), Sucesso = false, Objeto = null };
                }

                // A device that isn't found is not an error here: the status changes are skipped
                // and the call still ends in success.
                if (dispositivo != null)
                {
                    // The replaced device becomes Inativo in the same SaveChanges that sets the
                    // new device to Pendente.
                    if (dispositivoInstalado != null)
                        dispositivoInstalado.Ativo = (int)Dominio.Terminais.Enumeradores.TipoStatusPainelInstalado.Inativo;

                    // Pendente is the state that AtivarPainelManipulacaoComando later moves to
                    // Ativo.
                    dispositivo.Ativo = (int)Dominio.Terminais.Enumeradores.TipoStatusPainelInstalado.Pendente;

                    repositorioDispositivo.SaveChanges();
                }

                PainelDispositivos painelDispositivoVelho = repositorioPainelDispositivo.CarregarPorEspecificacoes(EspecificacaoTerminais.CarregarPainelPorCodigoDispositivo(comando.CodigoDispositivo)).FirstOrDefault();
                // This becomes the response object. It is dereferenced only in the replacement
                // branch, so a missing panel outside that branch yields success with a null
                // object.
                Paineis painel = repositorioPainel.CarregarPorCodigo(comando.CodigoPainel);

                // When replacing, the panel records which panel held the installed device; this
                // is skipped when that device has no panel link and assumes the target panel exists.
                if (comando.CodigoDispositivoInstalado != 0 && dispositivoInstalado != null)
                {
                    PainelDispositivos painelDispositivo = repositorioPainelDispositivo.CarregarPorEspecificacoes(EspecificacaoTerminais.CarregarPainelPorCodigoDispositivo(comando.CodigoDispositivoInstalado)).FirstOrDefault();
                    if (painelDispositivo != null)
                    {
                        Paineis painelInstalado = repositorioPainel.CarregarPorCodigo(painelDispositivo.CodigoPainel);
                        painel.CodigoPainelInstalado = painelInstalado.Codigo;
                    }
                }

                // The success path releases the mark that was set under the lock.
                AtivacaoPainel.Instance().Instalado(comando.CodigoDispositivo);
                return new RespostaComando() { MensagemSucesso = XMLResourceReader.ReadXML(Enumeradores.EMensagensRetornoPainel.PainelAtivacaoSucesso), Sucesso = true, Objeto = painel };
            }
            catch (Exception exc)
            {
                Logger.Error(exc);
                // An exception before NovoPainel leaves nothing to release. A later one, such as a
                // null panel in the replacement branch, releases the mark here.
                if (marcado)
                    AtivacaoPainel.Instance().Instalado(comando.CodigoDispositivo);
                return new RespostaComando() { Sucesso = false, MensagemErro = XMLResourceReader.ReadXML(Enumeradores.EMensagensRetornoPainel.PainelAtivacaoFalha) };
            }
        }

        #region IManipuladorComando<AtivarDispositivoPainelComando>

        /// <summary>
        /// Opens a transaction scope on the handler's context; it is kept so PossuiTransacaoAberta
        /// and Dispose can see it.
        /// </summary>
        public IContextoTransacao BeginTransaction(System.Transactions.IsolationLevel isolationLevel = System.Transactions.IsolationLevel.ReadUncommitted)
        {
            _transacao = new InfraEstrutura.Geral.CQRS.ContextoTransacao<ContextoTerminais>(_contexto, isolationLevel);

            return _transacao;
        }

        public bool PossuiTransacaoAberta()
        {
            return _transacao != null;
        }

        #endregion IManipuladorComando<AtivarDispositivoPainelComando>

        /// <summary>
        /// Disposes the transaction before the context it was opened on.
        /// </summary>
        public void Dispose()
        {
            if (_transacao != null)
                _transacao.Dispose();

            if (_contexto != null)
                _contexto.Dispose();
        }
    }
}
