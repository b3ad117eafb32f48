/*
 * Persistent SignalR connection for the DemandaTarefa PWA origin: on connect it registers the
 * current membership user in the per-connection-type online-users registry, along with a query
 * service taken from the Web API dependency resolver, and on disconnect it removes that entry.
 * Outgoing messages go straight to one connection id, and any send error is logged rather than
 * thrown. The remaining overrides return fixed values or do no work.
 */
using Dominio.DemandaTarefa.Eventos;
using InfraEstrutura;
using InfraEstrutura.Acesso;
using InfraEstrutura.SignalR;
using Microsoft.AspNet.SignalR;
using System;
using Dominio.DemandaTarefa.Contratos.Aplicacao;
using System.Web.Http;
using System.Web.Security;

namespace Area.DemandaTarefa.SignalR
{
    using Action = System.Action;

    public class DemandaTarefaPersistentConnection : ISignalRController
    {
        private IDemandaTarefaConsultaServico _servicoDemandaTarefa;

        public DemandaTarefaPersistentConnection() : base(TipoPersistenteConnection.DemandaTarefaPersistentConnection)
        {
            this.Origem = TipoOrigenUsuarioPC.DemandaTarefaPWA;

            // The service is fetched once per connection object and shared with every
            // UsuarioDemandaTarefaSignal it creates.
            _servicoDemandaTarefa = (IDemandaTarefaConsultaServico)GlobalConfiguration.Configuration.DependencyResolver
                                                                    .GetService(typeof(IDemandaTarefaConsultaServico));
        }

        protected override void AdicionaIdUsuario(string connectionId, IRequest request)
        {
            // An entry is added only when a connection id and request exist and the current user
            // casts to UsuarioMembership; otherwise nothing is registered.
            if (!string.IsNullOrWhiteSpace(connectionId) && request != null)
            {
                var user = System.Web.Security.Membership.GetUser() as UsuarioMembership;

                if (user != null)
                    UsuariosSingalROnline.Instance(this.tipoPc).Add(connectionId,
                                    new UsuarioDemandaTarefaSignal(user.CodigoUsuario, user.NivelAcessoBairros, this, connectionId, _servicoDemandaTarefa, user.CodigoEmpresa));
            }
        }

        protected override void RemoverIdUsuario(string connectionId, IRequest request)
        {
            // Removal keys on the connection id alone, matching the key used by AdicionaIdUsuario.
            if (!string.IsNullOrWhiteSpace(connectionId))
                UsuariosSingalROnline.Instance(this.tipoPc).Remove(connectionId);
        }

        protected override void doOnDisconnected(string connectionId)
        {
        }

        protected override void atualizaGuidConexao(string connectionId)
        {
        }

        public override void ProcessarMensagemUsuario(object mensagem, string connectionId)
        {
            try
            {
                string message = mensagem.ToString();
            }
            catch (Exception e)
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
            return () => { };
        }

        public override bool validaAcesso(string localPath)
        {
            return false;
        }

        /// <summary>
        /// Errors from Connection.Send are logged and swallowed, so callers are not told if
        /// delivery failed.
        /// </summary>
        public override void SendMessage<T>(T p, string connectionId)
        {
            try
            {
                Connection.Send(connectionId, p);
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
        }
    }
}
