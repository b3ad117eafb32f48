/*
 * Supplies the area's SignalR persistent connection on top of the shared ISignalRController base,
 * with type VIEW_DESKTOP and origin Setores. AdicionaIdUsuario records a connection id against the
 * logged-in membership user in the UsuariosSingalROnline registry for tipoPc, and RemoverIdUsuario
 * takes it out again. Outgoing data goes through SendMessage to a single connection id. The
 * message handling and action factories return no-op results, and validaAcesso answers false for
 * every path.
 */
using Dominio.SetoresShape.Eventos;
using InfraEstrutura;
using InfraEstrutura.Acesso;
using InfraEstrutura.SignalR;
using Microsoft.AspNet.SignalR;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;
using System.Web.Security;

namespace Area.SetoresShape.SignalR
{
    public class SetoresShapePersistentConnection : InfraEstrutura.SignalR.ISignalRController
    {
        public SetoresShapePersistentConnection()
            : base(TipoPersistenteConnection.VIEW_DESKTOP)
        {
            this.Origem = TipoOrigenUsuarioPC.Setores;
        }

        protected override void AdicionaIdUsuario(string connectionId, IRequest request)
        {
            if (!String.IsNullOrWhiteSpace(connectionId) && request != null)
            {
                // Membership.GetUser() reads the current request's user. An anonymous request, or
                // a user that is not a UsuarioMembership, gives null, and then nothing is
                // registered.
                var user = Membership.GetUser() as UsuarioMembership;
                if (user != null)

                    UsuariosSingalROnline.Instance(tipoPc).Add(connectionId,new UsuarioVeiculoSignal(user.CodigoUsuario, this, connectionId));
            }
        }

        protected override void RemoverIdUsuario(string connectionId, IRequest request)
        {
            // A blank id is ignored, matching the add side, which never stores a blank id.
            if (!String.IsNullOrWhiteSpace(connectionId))

                UsuariosSingalROnline.Instance(tipoPc).Remove(connectionId);
        }

        protected override void doOnDisconnected(string connectionId)
        {
        }

        protected override void atualizaGuidConexao(string connectionId)
        {
        }

        #region Processamento Mensagem

        public override void ProcessarMensagemUsuario(Object mensagem, string connectionId)
        {
            // Any exception, including the one from a null mensagem, is logged and not rethrown.
            try
            {
                var textoMensagem = mensagem.ToString();  
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }


        /// <summary>
        /// Callers get null here, whereas CriarActionUsuario returns a delegate that does nothing.
        /// </summary>
        public override Action CriarAction(int codigoFcv, object pacote, TipoEventoOperacao tipo, string connectionID)
        {
            return null;
        }

        public override Action CriarActionUsuario(int codigoFcv, object pacote, TipoEventoOperacao tipoEvento, string connectionId)
        {
            return () => { };
        }

        #endregion



        public override Boolean validaAcesso(String localPath)
        {
            return false;
        }

        public override void SendMessage<T>(T p, string connectionId)
        {
            try
            {
                // A failed send is logged and swallowed, so the caller gets no error.
                Connection.Send(connectionId, p);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

    }
}
