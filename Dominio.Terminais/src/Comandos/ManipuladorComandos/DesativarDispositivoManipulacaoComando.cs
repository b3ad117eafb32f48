/*
 * Deactivates one device by setting Ativo to Inativo, stamping DataAtualizacaoStatus and saving.
 * The success message comes back even when no device has the given code; only an exception gives
 * the failure message, after it is logged. The command's panel code is not read. BeginTransaction
 * stores the transaction that PossuiTransacaoAberta reports, and Dispose closes it before the
 * context.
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

namespace Dominio.Terminais.Comandos.ManipuladorComandos
{
    [ActiveClassUnityCommandHandler]
    public class DesativarDispositivoManipulacaoComando : IManipuladorComando<DesativarDispositivoComando>
    {
        private IContextoComandoDominio<ContextoTerminais> _contexto;
        private IContextoTransacao _transacao;

        public DesativarDispositivoManipulacaoComando(IContextoComandoDominio<ContextoTerminais> contexto)
        {
            _contexto = contexto;
        }

        public object Executar(DesativarDispositivoComando comando)
        {
            try
            {
                // Desativa o Painel
                RepositorioComandoDominio<DispositivosTerminal, ContextoTerminais> repositorioDispositivo = new RepositorioComandoDominio<DispositivosTerminal, ContextoTerminais>(_contexto);
                DispositivosTerminal dispositivo = repositorioDispositivo.CarregarPorCodigo(comando.CodigoDispositivo);
                // An unknown code skips the update but still reaches the success response below.
                if (dispositivo != null)
                {
                    // The status is set whatever it was before, so a device that is already
                    // inactive is saved again with a new timestamp.
                    dispositivo.Ativo = (int)Enumeradores.TipoStatusPainelInstalado.Inativo;
                    dispositivo.DataAtualizacaoStatus = DateTime.Now;
                    repositorioDispositivo.SaveChanges();
                }

                return new RespostaComando() { MensagemSucesso = XMLResourceReader.ReadXML(Enumeradores.EMensagensRetornoPainel.PainelDesativacaoSucesso), Sucesso = true };
            }
            catch (Exception exc)
            {
                // Any failure, one raised by the save included, is logged and reported with the
                // deactivation failure message.
                Logger.Error(exc);
                return new RespostaComando() { Sucesso = false, MensagemErro = XMLResourceReader.ReadXML(Enumeradores.EMensagensRetornoPainel.PainelDesativacaoFalha) };
            }
        }

        #region IManipuladorComando<DesativarDispositivoComando>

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

        #endregion IManipuladorComando<DesativarDispositivoComando>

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
