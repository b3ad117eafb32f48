/*
 * Tracks this area's SignalR users and sends them messages. On connect, the current membership
 * user is registered in a registry for this connection type, keyed by connection id, with their
 * operations, vehicles, permissions, this tunnel and the query service. On disconnect the entry is
 * removed by id. Sending goes to a single connection, and any error is logged instead of being
 * rethrown.
 */
using Area.Comum.Resources;
using Area.VeiculosGenerico.Controllers;
using InfraEstrutura;
using InfraEstrutura.Acesso;
using InfraEstrutura.SignalR;
using Microsoft.AspNet.SignalR;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Http;
using System.Web.Http.Dependencies;
using System.Web.Security;
using Area.VeiculosGenerico.Hubs;
using Dominio.VeiculosGenerico.Contratos.Aplicacao;
using Dominio.VeiculosGenerico.Eventos;

namespace Area.VeiculosGenerico.SignalR
{
    public class TunelVeiculosGenerico: ISignalRController
    {
        private readonly IVeiculosGenericoConsultaServico _servico;

        /// <summary>
        /// The query service is taken from the Web API dependency resolver when the tunnel is
        /// built, so it must already be registered by then. The same service instance is handed to
        /// every user registered through this tunnel.
        /// </summary>
        public TunelVeiculosGenerico(): base(TipoPersistenteConnection.SignalRVeiculosGenerico)
        {
            Origem = TipoOrigenUsuarioPC.SignalRVeiculosGenerico;
            _servico = (IVeiculosGenericoConsultaServico) GlobalConfiguration.Configuration.DependencyResolver.GetService(typeof (IVeiculosGenericoConsultaServico));
        }

        /// <summary>
        /// Registers only when the connection id is not blank, the request is present and the
        /// current user is a UsuarioMembership; otherwise the connection is silently left out of
        /// the registry.
        /// </summary>
        protected override void AdicionaIdUsuario(string connectionId, IRequest request)
        {
            var usuario = Membership.GetUser() as UsuarioMembership;

            if (!string.IsNullOrWhiteSpace(connectionId) && request != null && usuario != null)
            {
                // The user's operation and vehicle lists are read at connect time and passed into
                // the registry entry.
                var listaOperacoes = usuario.ListaOperacoes;
                var listaVeiculos = usuario.ListaVeiculos;
                UsuariosSingalROnline.Instance(tipoPc).Add(connectionId, new UsuarioVeiculoSignal(usuario.CodigoUsuario, listaOperacoes, listaVeiculos, usuario.PermissoesUsuario, this, connectionId, false, _servico));
            }
        }

        /// <summary>
        /// Removal depends only on the connection id; the request is not checked.
        /// </summary>
        protected override void RemoverIdUsuario(string connectionId, IRequest request)
        {
            if (!string.IsNullOrWhiteSpace(connectionId))
                UsuariosSingalROnline.Instance(tipoPc).Remove(connectionId);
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
                string mensagemTratada = mensagem.ToString();
            }
            catch (System.Exception ex)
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

        /// <summary>
        /// Sends p to the single connection id given. A failed send is logged and swallowed, so
        /// callers get no signal that delivery failed.
        /// </summary>
        public override void SendMessage<T>(T p, string connectionId)
        {
            try
            {
                this.Connection.Send(connectionId, p);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
    }
}
