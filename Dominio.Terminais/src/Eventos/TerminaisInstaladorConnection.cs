/*
 * Handles the installer SignalR channel. AdicionaIdUsuario wraps the logged-in membership user in
 * an InstaladorTerminaisSignal, whose constructor also registers it with
 * TerminaisInstaladorObserver, and stores it in the online-user registry under the connection id.
 * RemoverIdUsuario undoes the registry entry and doOnDisconnected undoes the observer entry,
 * separately. Client messages can re-key an installer to a new id, and SendMessage logs errors
 * rather than throwing.
 */
using System;
using System.Linq;
using InfraEstrutura;
using InfraEstrutura.SignalR;
using Microsoft.AspNet.SignalR;
using Dominio.Terminais.ObjetoValor;
using Dominio.Terminais.Enumeradores;


namespace Dominio.Terminais.Eventos
{
    public class TerminaisInstaladorConnection : ISignalRController
    {
        #region Construtor

        public TerminaisInstaladorConnection() : base(TipoPersistenteConnection.TerminaisPC) { }

        #endregion

        #region Métodos Sobrescritos

        protected override void AdicionaIdUsuario(string connectionId, IRequest request)
        {
            // Nothing is registered for a blank id or a null request, or when GetUser returns null
            // or a type other than UsuarioMembership.
            if (!string.IsNullOrWhiteSpace(connectionId) && request != null)
            {
                var user = System.Web.Security.Membership.GetUser() as InfraEstrutura.Acesso.UsuarioMembership;
                if (user != null)
                    UsuariosSingalROnline.Instance(tipoPc).Add(connectionId, new InstaladorTerminaisSignal(user.CodigoUsuario, this, connectionId));
            }
        }

        protected override void RemoverIdUsuario(string connectionId, IRequest request)
        {
            if (!string.IsNullOrWhiteSpace(connectionId))
                UsuariosSingalROnline.Instance(tipoPc).Remove(connectionId);
        }

        protected override void doOnDisconnected(string connectionId)
        {
            TerminaisInstaladorObserver.Instance().RemoverInstalador(connectionId); 
        }

        protected override void atualizaGuidConexao(string connectionId)
        {
           
        }

        public override void ProcessarMensagemUsuario(object mensagem, string connectionId)
        {
            try
            {
                // A malformed payload throws here and is only logged by the catch below.
                var op = mensagem.ToString().JsonToObject<MensagemClientServer>();

                if(op.Tipo == 5 ){
                    // When Tipo is 5, Objeto carries the new connection id. The observer is
                    // updated only when that id differs from the current one.
                    if(connectionId != op.Objeto)
                        TerminaisInstaladorObserver.Instance().AtualizarGuid(connectionId, op.Objeto);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        public override Action CriarAction(int codigoFcv, object pacote, TipoEventoOperacao tipo, string connectionID)
        {
            return null;
        }

        public override Action CriarActionUsuario(int codigoFcv, object pacote, TipoEventoOperacao tipoEvento, string connectionId)
        {
            return () =>
            {

            };
        }

        public override bool validaAcesso(string localPath)
        {
            return false;
        }

        public override void SendMessage<T>(T p, string connectionId)
        {
            try
            {
                var signals = GetSignals(userID, connectionId);
                // The target is the last id returned by GetSignals, not the connectionId argument
                // itself. An empty result yields null.
                string connectionId_ = signals.LastOrDefault();

                this.Connection.Send(new ConnectionMessage(connectionId_, p));
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        #endregion
    }
}
