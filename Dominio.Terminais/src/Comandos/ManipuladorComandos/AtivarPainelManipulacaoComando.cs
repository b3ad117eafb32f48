/*
 * Completes a panel's activation. It finds the first panel-device link for the panel code, loads
 * the linked device and moves it from Pendente to Ativo with a status timestamp, returning the
 * device code. A device that is already Ativo yields a failure carrying "Redirecionar" and the
 * device code, and every other case, exceptions included, falls through to a bare failure.
 * BeginTransaction stores the transaction that PossuiTransacaoAberta reports, and Dispose closes
 * it before the context.
 */
using Contexto.Terminais.DB;
using Contexto.Terminais.Entidades;
using Dominio.Terminais.CQRS.Comando;
using Dominio.Terminais.Especificacao;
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
    public class AtivarPainelManipulacaoComando : IManipuladorComando<AtivarPainelComando>
    {
        private IContextoComandoDominio<ContextoTerminais> _contexto;
        private IContextoTransacao _transacao;

        public AtivarPainelManipulacaoComando(IContextoComandoDominio<ContextoTerminais> contexto)
        {
            _contexto = contexto;
        }

        public object Executar(AtivarPainelComando comando)
        {
            try
            {
                RepositorioComandoDominio<PainelDispositivos, ContextoTerminais> repositorioPainelDispositivo = new RepositorioComandoDominio<PainelDispositivos, ContextoTerminais>(_contexto);
                // When no link exists for the panel, the next line dereferences null, and the
                // catch turns that into the bare failure.
                PainelDispositivos paineldispositivo = repositorioPainelDispositivo.CarregarPorEspecificacoes(EspecificacaoTerminais.CarregarPainelDispositivoPorCodigoPainel(comando.CodigoPainel)).FirstOrDefault();

                RepositorioComandoDominio<DispositivosTerminal, ContextoTerminais> repositorioDispositivo = new RepositorioComandoDominio<DispositivosTerminal, ContextoTerminais>(_contexto);
                DispositivosTerminal dispositivo = repositorioDispositivo.CarregarPorCodigo(paineldispositivo.CodigoDispositivo);

                // Example: a device whose Ativo is Pendente becomes Ativo and is saved, while one
                // whose Ativo is Inativo matches neither branch.
                if (dispositivo != null && dispositivo.Ativo == (int)Enumeradores.TipoStatusPainelInstalado.Pendente)
                {
                    dispositivo.Ativo = (int)Enumeradores.TipoStatusPainelInstalado.Ativo;
                    dispositivo.DataAtualizacaoStatus = DateTime.Now;
                    repositorioDispositivo.SaveChanges();
                    return new RespostaComando() { MensagemSucesso = "Sucesso", Sucesso = true, Objeto = paineldispositivo.CodigoDispositivo };
                }
                else if (dispositivo != null && dispositivo.Ativo == (int)Enumeradores.TipoStatusPainelInstalado.Ativo)
                {
                    // Nothing is saved here. Sucesso is false, but the message and the device code
                    // set this case apart from the bare failure below.
                    return new RespostaComando() { MensagemErro = "Redirecionar", Sucesso = false, Objeto = paineldispositivo.CodigoDispositivo };
                }
            }
            catch (Exception exc)
            {
                Logger.Error(exc);
            }

            // Reached for a missing device, any status other than Pendente or Ativo, or a logged
            // exception, and no message is set.
            return new RespostaComando() { Sucesso = false };
        }

        #region IManipuladorComando<AtivarPainelComando>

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

        #endregion IManipuladorComando<AtivarPainelComando>

        public void Dispose()
        {
            if (_transacao != null)
                _transacao.Dispose();

            if (_contexto != null)
                _contexto.Dispose();
        }
    }
}
