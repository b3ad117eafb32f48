/*
 * Takes an active panel's device back to Pendente rather than Inativo, so
 * AtivarPainelManipulacaoComando can move it to Ativo again. It finds the first panel-device link
 * for the panel code and loads that device. Only when the device's Ativo is Ativo does it change
 * the status, stamp the time, save and return the device code; any other case ends in a failure
 * with "Erro". BeginTransaction stores the transaction that PossuiTransacaoAberta reports, and
 * Dispose closes it before the context.
 */
using Contexto.Terminais.DB;
using Contexto.Terminais.Entidades;
using Dominio.Terminais.CQRS.Comando;
using Dominio.Terminais.Especificacao;
using InfraEstrutura;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS.Dominio;
using InfraEstrutura.Geral.Dominio.Contexto;
using System;
using System.Linq;

namespace Dominio.Terminais.Comandos.ManipuladorComandos
{
    [ActiveClassUnityCommandHandler]
    public class DesativarPainelManipulacaoComando : IManipuladorComando<DesativarPainelComando>
    {
        private IContextoComandoDominio<ContextoTerminais> _contexto;
        private IContextoTransacao _transacao;

        public DesativarPainelManipulacaoComando(IContextoComandoDominio<ContextoTerminais> contexto)
        {
            _contexto = contexto;
        }

        public object Executar(DesativarPainelComando comando)
        {
            try
            {
                RepositorioComandoDominio<PainelDispositivos, ContextoTerminais> repositorioPainelDispositivo = new RepositorioComandoDominio<PainelDispositivos, ContextoTerminais>(_contexto);
                // When the panel has no link, the next line dereferences null; the catch logs this
                // and the generic "Erro" failure follows.
                PainelDispositivos paineldispositivo = repositorioPainelDispositivo.CarregarPorEspecificacoes(EspecificacaoTerminais.CarregarPainelDispositivoPorCodigoPainel(comando.CodigoPainel)).FirstOrDefault();

                RepositorioComandoDominio<DispositivosTerminal, ContextoTerminais> repositorioDispositivo = new RepositorioComandoDominio<DispositivosTerminal, ContextoTerminais>(_contexto);
                DispositivosTerminal dispositivo = repositorioDispositivo.CarregarPorCodigo(paineldispositivo.CodigoDispositivo);

                // Example: a device in Pendente or Inativo is left unchanged and gets the failure
                // response.
                if (dispositivo != null && dispositivo.Ativo == (int)Enumeradores.TipoStatusPainelInstalado.Ativo)
                {
                    dispositivo.Ativo = (int)Enumeradores.TipoStatusPainelInstalado.Pendente;
                    dispositivo.DataAtualizacaoStatus = DateTime.Now;
                    repositorioDispositivo.SaveChanges();
                    return new RespostaComando() { MensagemSucesso = "Sucesso", Sucesso = true, Objeto = paineldispositivo.CodigoDispositivo };
                }
            }
            catch (Exception exc)
            {
                Logger.Error(exc);
            }

            // Shared by a missing device, a status other than Ativo and a logged exception.
            return new RespostaComando() { Sucesso = false, MensagemErro = "Erro" };
        }

        #region IManipuladorComando<DesativarPainelComando>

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

        #endregion IManipuladorComando<DesativarPainelComando>

        /// <summary>
        /// Disposes the transaction first, then the injected context.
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
