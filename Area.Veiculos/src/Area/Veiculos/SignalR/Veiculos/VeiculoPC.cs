/*
 * Handles the vehicle SignalR persistent connection of type PC. On connect it registers the
 * current membership user in the shared online-users list for this connection type, together with
 * the operation and vehicle codes that user may see. On disconnect it releases that connection's
 * alarm locks and removes it from the list. Outgoing packets go through Connection.Send, and any
 * exception is logged to Elmah instead of being thrown. Query and command services are resolved
 * once per instance from the Web API dependency resolver and handed to each registered
 * UsuarioVeiculo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Http;
using System.Web.Security;
using Area.Operacao.Util;
using Contexto.Comum.Entidades;
using Dominio.Veiculos.Contratos.Aplicacao;
using Dominio.Veiculos.ObjetoValor;
using InfraEstrutura;
using InfraEstrutura.Acesso;
using InfraEstrutura.SignalR;
using Microsoft.AspNet.SignalR;
using Dominio.Veiculos.Infra;
using Dominio.Comum.Contratos.Aplicacao;
using UsersOnline = InfraEstrutura.SignalR.UsuariosSingalROnline;

namespace Area.Veiculos.SignalR.Veiculos
{
    public class VeiculoPC : ISignalRController
    {
        private readonly IVeiculosConsultaServico _veiculosConsulta;
        private readonly IVeiculosComandoServico _veiculosComando;
        private readonly IComumConsultaServico _comumConsulta;

        public VeiculoPC()
            : base(TipoPersistenteConnection.PC)
        {
            Origem = TipoOrigenUsuarioPC.Veiculos;
            // The explicit casts give null if the resolver has no registration. They throw
            // InvalidCastException if it returns an unrelated type.
            _veiculosConsulta = (IVeiculosConsultaServico)GlobalConfiguration.Configuration.DependencyResolver.GetService(typeof(IVeiculosConsultaServico));
            _veiculosComando = (IVeiculosComandoServico)GlobalConfiguration.Configuration.DependencyResolver.GetService(typeof(IVeiculosComandoServico));
            _comumConsulta = (IComumConsultaServico)GlobalConfiguration.Configuration.DependencyResolver.GetService(typeof(IComumConsultaServico));
        }

        public override void ProcessarMensagemUsuario(object mensagem, string connectionId)
        {
            try
            {
                var pedido = mensagem.ToString().JsonToObject<PacoteEvento>();
            }
            catch (Exception e)
            {
                Elmah.ErrorLog.GetDefault(HttpContext.Current).Log(new Elmah.Error(e));
            }
        }

        /// <summary>
        /// Returns a deferred send: nothing goes out until the caller invokes the action, and the
        /// packet and connection id are captured when the action is created.
        /// </summary>
        public override Action CriarAction(int codigoFcv, object pacote, TipoEventoOperacao tipo, string connectionID)
        {
            return () => { SendMessage(codigoFcv, pacote, connectionID); };
        }

        public void SendMessage(int codigoFCV, object pacote, string connectionID)
        {
            try
            {
                // Failures are logged and swallowed, so callers cannot tell whether the send
                // succeeded.
                Connection.Send(connectionID, pacote);
            }
            catch (Exception e)
            {
                Elmah.ErrorLog.GetDefault(HttpContext.Current).Log(new Elmah.Error(e));
            }
        }


        protected override void atualizaGuidConexao(string connectionId)
        {
        }

        protected override void doOnDisconnected(string connectionId)
        {
        }

        public override Action CriarActionUsuario(int codigoFcv, object pacote, TipoEventoOperacao tipoEvento, string connectionId)
        {
            return () => { };
        }

        /// <summary>
        /// Returning false gives every UsuarioVeiculo created in AdicionaIdUsuario a false access
        /// flag, whatever the request path.
        /// </summary>
        public override bool validaAcesso(string localPath)
        {
            return false;
        }

        protected override void AdicionaIdUsuario(string connectionId, IRequest request)
        {
            // Registration needs both a connection id and a request. If either is missing, or if
            // the current membership user is not a UsuarioMembership, the connection is not added
            // to the online list.
            if (!string.IsNullOrWhiteSpace(connectionId) && request != null)
            {
                var usuario = Membership.GetUser() as UsuarioMembership;
                if (usuario != null)
                {
                    //Trazer todos os códigos de operação que o usuário tem acesso
                    var operacoesUsuario = (usuario.VeiculosOperacoes != null && usuario.VeiculosOperacoes.Count > 0) ? usuario.VeiculosOperacoes.Keys.Select(r => r).ToList() : new List<int>();
                    // Flattens the vehicles of every operation and removes repeats: operations {1:
                    // vehicles 10, 11; 2: vehicle 11} give operation codes [1, 2] and vehicle
                    // codes [10, 11]. A null dictionary gives empty lists.
                    var veiculosUsuario = usuario.VeiculosOperacoes != null ? usuario.VeiculosOperacoes.SelectMany(v => v.Value).Select(v => v.Codigo).Distinct().ToList() : new List<int>();
                    UsersOnline.Instance(tipoPc).Add(connectionId, new UsuarioVeiculo(
                                                                            usuario.CodigoUsuario,
                                                                            operacoesUsuario,
                                                                            this,
                                                                            connectionId,
                                                                            validaAcesso(request.Url.LocalPath),
                                                                            _veiculosConsulta,
                                                                            _comumConsulta,
                                                                            usuario.Empresa.Codigo,
                                                                            veiculosUsuario
                                                                            ));
                }
            }
        }

        protected override void RemoverIdUsuario(string connectionId, IRequest request)
        {
            if (!string.IsNullOrWhiteSpace(connectionId))
            {
                // Alarm locks tied to this connection id are released first, and then the
                // connection is dropped from the online list for this type.
                _veiculosComando.RemoverTravaAlarmeVeiculoUsuario(connectionId);
                UsersOnline.Instance(tipoPc).Remove(connectionId);
            }
        }

        public override void SendMessage<T>(T p, string connectionId)
        {
            try
            {
                Connection.Send(connectionId, p);
            }
            catch (Exception e)
            {
                Elmah.ErrorLog.GetDefault(HttpContext.Current).Log(new Elmah.Error(e));
            }

        }

    }
}
