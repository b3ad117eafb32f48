/*
 * Serves the sector SignalR persistent connection and tracks which logged-in user owns each
 * connection. On connect, it reads the current membership user and registers a UsuarioSetorSignal
 * under the connection id in the UsuariosSingalROnline registry for this connection type. That
 * entry is removed on disconnect. Outgoing messages go through SendMessage to a single connection
 * id. The sector and alarm services come from the Web API dependency resolver, so that resolver
 * must be set before a connection is created.
 */
using System;
using System.Collections.Generic;
using Dominio.Setores.Contratos.Aplicacao;
using System.Web;
using System.Web.Http;

using InfraEstrutura.SignalR;


using InfraEstrutura;
using System.Security.Claims;
using Microsoft.AspNet.SignalR;
using System.Web.Security;
using InfraEstrutura.Mensageria.Setores;
using Dominio.Setores.Eventos;
using InfraEstrutura.Acesso;
using Dominio.Comum.Alarmes.Contrato.Aplicacao;

namespace Area.Setores.SignalR
{
    public class SetoresPersistentConnection : ISignalRController
    {
        private readonly ISetoresConsultaServico _servico;
        private readonly IAlarmesConsultaServico _comumServico;


        public SetoresPersistentConnection()
            : base(TipoPersistenteConnection.PC_Setores)
        {
            this.Origem = TipoOrigenUsuarioPC.Monitoramento;

            _servico = GlobalConfiguration.Configuration.DependencyResolver.GetService(typeof(ISetoresConsultaServico)) as ISetoresConsultaServico;
            _comumServico = GlobalConfiguration.Configuration.DependencyResolver.GetService(typeof(IAlarmesConsultaServico)) as IAlarmesConsultaServico;
        }

        protected override void doOnDisconnected(string connectionId)
        {
        }

        protected override void atualizaGuidConexao(string connectionId)
        {
        }

        public override Action CriarAction(int codigoFcv, object pacote, TipoEventoOperacao tipo, string connectionID)
        {
            return null;
        }

        public override Action CriarActionUsuario(int fcv, object pacote, TipoEventoOperacao tipoEvento, string connectionId)
        {
            return () => { };
        }

        public override bool validaAcesso(string localPath)
        {
            return false;
        }

        protected override void AdicionaIdUsuario(string connectionId, IRequest request)
        {
            // Nothing is registered for a blank connection id, a null request, or a user who is
            // not a UsuarioMembership.
            if (!String.IsNullOrWhiteSpace(connectionId) && request != null)
            {
                var usuario = System.Web.Security.Membership.GetUser() as UsuarioMembership;

                if (usuario != null)
                {
                    var operacoes = usuario.ListaOperacoes;
                    var listaVeiculos = usuario.ListaVeiculos;

                    // Each entry holds references to this connection and both services, along with
                    // the user's code, company, operations and vehicles.
                    UsuariosSingalROnline.Instance(this.tipoPc).Add(connectionId, new UsuarioSetorSignal(usuario.CodigoUsuario, usuario.CodigoEmpresa, operacoes, listaVeiculos, this, connectionId, _servico, _comumServico));
                }
            }
        }

        protected override void RemoverIdUsuario(string connectionId, IRequest request)
        {
            // Blank ids are ignored, so only registered non-blank ids are ever removed.
            if (!String.IsNullOrWhiteSpace(connectionId))
                UsuariosSingalROnline.Instance(this.tipoPc).Remove(connectionId);
        }

        public override void ProcessarMensagemUsuario(object mensagem, string connectionId)
        {
        }

        public override void SendMessage<T>(T p, string connectionId)
        {
            // Send failures are logged and swallowed, so a broken connection does not stop the
            // caller.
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
