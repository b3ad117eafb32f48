/*
 * Handles the persistent SignalR connection for terminals by registering each connection's panel
 * session, dropping the panel's queue observation on disconnect or on a type 5 message, and
 * pushing typed messages back to a client. Services come from the Web API dependency resolver and
 * are handed to every TerminaisSignal this class creates, so all sessions share the same
 * instances.
 */
using Dominio.Terminais.Contratos.Aplicacao;
using Dominio.Terminais.ObjetoValor;
using InfraEstrutura;
using InfraEstrutura.Acesso;
using InfraEstrutura.Geral;
using InfraEstrutura.SignalR;
using Microsoft.AspNet.SignalR;
using System;
using System.Linq;
using System.Transactions;
using System.Web.Http;

namespace Dominio.Terminais.Eventos
{
    public class TerminaisConnection : ISignalRController
    {
        private ITerminaisConsultaServico _servicoUsuario;
        private ITerminaisComandoServico _servicoComando;
        private IClienteGenerico _client;

        /// <summary>
        /// Passes TerminaisPC to the base so tipoPc selects this connection type's registry in
        /// UsuariosSingalROnline.
        /// </summary>
        public TerminaisConnection() : base(TipoPersistenteConnection.TerminaisPC)
        {
            _servicoUsuario = (ITerminaisConsultaServico)GlobalConfiguration.Configuration.DependencyResolver.GetService(typeof(ITerminaisConsultaServico));
            _servicoComando = (ITerminaisComandoServico)GlobalConfiguration.Configuration.DependencyResolver.GetService(typeof(ITerminaisComandoServico));
            _client = (IClienteGenerico)GlobalConfiguration.Configuration.DependencyResolver.GetService(typeof(IClienteGenerico));
        }

        #region Configurações

        /// <summary>
        /// Stores a TerminaisSignal under the connection id, built from the "Painel" and "Tipo"
        /// query-string values. It only does this when the id is not blank and a request is
        /// present, so a bare reconnect without a request registers nothing.
        /// </summary>
        protected override void AdicionaIdUsuario(string connectionId, IRequest request)
        {
            if (!string.IsNullOrWhiteSpace(connectionId) && request != null)
            {
                UsuarioMembership usuario = System.Web.Security.Membership.GetUser() as UsuarioMembership;
                string painel = request.QueryString["Painel"];
                string Tipo = request.QueryString["Tipo"];
                UsuariosSingalROnline.Instance(this.tipoPc).Add(connectionId, new TerminaisSignal(0, this, connectionId, 0, painel, Tipo, _servicoUsuario, _servicoComando, _client));
            }
        }

        protected override void RemoverIdUsuario(string connectionId, IRequest request)
        {
            if(!string.IsNullOrWhiteSpace(connectionId))
                UsuariosSingalROnline.Instance(this.tipoPc).Remove(connectionId);
        }

        /// <summary>
        /// Disconnecting stops MQ observation for this connection's panel. This happens apart from
        /// RemoverIdUsuario, which only drops the registry entry.
        /// </summary>
        protected override void doOnDisconnected(string connectionId)
        {
            TerminaisMQObserver.Instance().RemovePainel(connectionId);
        }

        protected override void atualizaGuidConexao(string connectionId)
        {
        }
        #endregion Configurações

        /// <summary>
        /// Messages of type 5 whose Objeto differs from this connection id remove this connection's
        /// panel from the observer. Bad JSON or other errors are logged and swallowed, so one
        /// malformed message never tears down the connection.
        /// </summary>
        public override void ProcessarMensagemUsuario(object mensagem, string connectionId)
        {
            try
            {
                MensagemClientServer message = mensagem.ToString().JsonToObject<MensagemClientServer>();
                if (message.Tipo == 5)
                {
                    if(connectionId != message.Objeto)
                        TerminaisMQObserver.Instance().RemovePainel(connectionId);
                }
            }
            catch(Exception e)
            {
                Logger.Error(e);
            }
        }

        public override Action CriarAction(int codigoFcv, object pacote, TipoEventoOperacao tipo, string connectionID)
        {
            return null;
        }

       

        public override Action CriarActionUsuario(int codigoFcv, object pacote, TipoEventoOperacao tipoEvento, string connectionId)
        {
            return new Action(() =>
            {

            });
        }

        /// <summary>
        /// Returns false for every path.
        /// </summary>
        public override bool validaAcesso(string localPath)
        {
            return false;
        }

        public override void SendMessage<T>(T p, string connectionId)
        {
            try
            {
                // Sends to the last key the base returns for this user and connection. Send
                // failures are logged, not rethrown.
                string key = GetSignals(userID, connectionId).LastOrDefault();
                this.Connection.Send(new ConnectionMessage(key, p));
            }
            catch(Exception e)
            {
                Logger.Error(e);
            }
        }
    }
}
