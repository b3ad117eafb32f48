/*
 * Handles the vehicle-area SignalR persistent connection. On connect it registers the current
 * membership user in an online registry for this connection type, keyed by connection id. The
 * entry carries the user's operation list, vehicle list, permissions, this connection and the
 * query service. On disconnect it removes that entry. Outgoing messages go to a single connection,
 * and failures are logged.
 */
using System;
using System.Web.Http;
using Microsoft.AspNet.SignalR;
using InfraEstrutura;
using InfraEstrutura.Acesso;
using InfraEstrutura.SignalR;
using System.Collections.Generic;
using Dominio.VeiculosGenerico.Contratos.Aplicacao;
using Dominio.VeiculosGenerico.Dados.Permissoes;
using System.Web.Security;
using Dominio.VeiculosGenerico.Eventos;

namespace Area.VeiculosGenerico.SignalR
{

    public class VeiculosGenericoPersistentConnection : ISignalRController
    {
        /// <summary>
        /// Resolved once in the constructor and handed to every user entry this connection
        /// registers.
        /// </summary>
        private readonly IVeiculosGenericoConsultaServico _servico;
        public VeiculosGenericoPersistentConnection()
            : base(TipoPersistenteConnection.VeiculosGenerico)
        {
            Origem = TipoOrigenUsuarioPC.ClientVeiculosGenerico;
            // The resolver's result is cast directly, so a registration of another type throws
            // InvalidCastException here.
            _servico = (IVeiculosGenericoConsultaServico)GlobalConfiguration.Configuration.DependencyResolver.GetService(typeof(IVeiculosGenericoConsultaServico));
        }

        protected override void AdicionaIdUsuario(string connectionId, IRequest request)
        {
            // A blank connection id or a null request registers nothing.
            if (!String.IsNullOrWhiteSpace(connectionId) && request != null)
            {
                // The `as` cast yields null when the membership user is not a UsuarioMembership,
                // and such connections are left out of the registry.
                var user = Membership.GetUser() as UsuarioMembership;
                if (user != null)
                {
                    List<Int32> listaOp = user.ListaOperacoes;
                    List<Int32> listaVeic = user.ListaVeiculos;



                    // Passing this lets the entry send back through this connection; the
                    // connection id is both key and entry data.
                    UsuariosSingalROnline.Instance(tipoPc).Add(connectionId, new UsuarioVeiculoSignal(user.CodigoUsuario, listaOp, listaVeic, user.PermissoesUsuario, this, connectionId, false, _servico));
                }
            }
        }

        protected override void RemoverIdUsuario(string connectionId, IRequest request)
        {
            if (!String.IsNullOrWhiteSpace(connectionId))
            {
                // Removal needs only the connection id; the request is not used.
                UsuariosSingalROnline.Instance(tipoPc).Remove(connectionId);
            }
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
                // A null message throws here, and the exception is caught and logged below.
                var msg = mensagem.ToString();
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
            // Every path is refused.
            return false;
        }

        public override void SendMessage<T>(T p, string connectionId)
        {
            try
            {
                // Send errors are logged and not rethrown, so callers never see them.
                Connection.Send(connectionId, p);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
    }
}
