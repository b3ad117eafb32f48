/*
 * Manages a real-time SignalR connection for operations users. On connect, the membership user is
 * registered in the online-user registry with their code lists. On disconnect, the entry is
 * removed and the cached FCV data for that connection id is cleared. Client messages are parsed as
 * JSON: request "3" re-registers the connection with a staff code, and request "4" moves a user's
 * entry from an old connection id to the new one. Event packages become deferred actions that send
 * an event-and-content object to one connection, with failures logged to Elmah rather than thrown.
 */
using Area.Operacao.ViewModels.TempoReal;
using Dominio.Comum.Contratos.Aplicacao;
using Dominio.Operacao.Contratos.Aplicacao;
using Dominio.Operacao.Eventos;
using Elmah;
using InfraEstrutura;
using InfraEstrutura.Acesso;
using InfraEstrutura.SignalR;
using Microsoft.AspNet.SignalR;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Web;
using System.Web.Http;
using System.Web.Security;
using UsersOnline = InfraEstrutura.SignalR.UsuariosSingalROnline;

namespace Area.Operacao.SignalR
{
    public class TempoRealPC : ISignalRController
    {
        /// <summary>
        /// Resolved once in the parameterless constructor from the Web API dependency resolver,
        /// with no null check, so a missing registration leaves the field null.
        /// </summary>
        private readonly IComumComandoServico _servicoComumComando;
        private readonly IComumConsultaServico _servicoComumConsulta;
        private readonly IOperacaoCache _servicoCache;
        private readonly IOperacaoConsultaServico _servico;

        #region Contrutores

        public TempoRealPC()
            : base(TipoPersistenteConnection.TempoReal)
        {
            Origem = TipoOrigenUsuarioPC.OperacaoMCZ;

            _servicoComumComando = (IComumComandoServico)GlobalConfiguration.Configuration.DependencyResolver.GetService(typeof(IComumComandoServico));
            _servicoComumConsulta = (IComumConsultaServico)GlobalConfiguration.Configuration.DependencyResolver.GetService(typeof(IComumConsultaServico));
            _servicoCache = (IOperacaoCache)GlobalConfiguration.Configuration.DependencyResolver.GetService(typeof(IOperacaoCache));
            _servico = (IOperacaoConsultaServico)GlobalConfiguration.Configuration.DependencyResolver.GetService(typeof(IOperacaoConsultaServico));
        }
        #endregion

        #region Override

        public override void ProcessarMensagemUsuario(object mensagem, string connectionId)
        {
            try
            {
                // The message is read through its string form as dynamic JSON. A parse or
                // conversion failure anywhere below is caught and logged, and types other than "3"
                // and "4" are ignored.
                dynamic objeto = JsonConvert.DeserializeObject<dynamic>(mensagem.ToString());

                if (objeto.TipoSolicitacao == "3")
                {
                    // The entry is removed from the TempoReal registry before the new entry is
                    // added, so the connection is not listed twice.
                    UsersOnline.Instance(TipoPersistenteConnection.TempoReal).Remove(connectionId);

                    // Conteudo must convert to int; for example
                    // {"TipoSolicitacao":"3","Conteudo":42} gives 42. A non-numeric value throws
                    // after the removal above, so the connection stays unregistered.
                    int codigoFuncionario = (int)(objeto.Conteudo);

                    UsuarioMembership usuario = Membership.GetUser() as UsuarioMembership;
                    // With no membership user, the connection remains removed.
                    if (usuario != null)
                        UsersOnline.Instance(tipoPc).Add(connectionId, new UsuarioOperacaoDetalhes(usuario.CodigoUsuario,
                                                        this, connectionId, true, _servico, typeof(FcvViewModelTR), _servicoComumConsulta, codigoFuncionario));
                }
                else if (objeto.TipoSolicitacao == "4")
                {
                    // Conteudo carries the connection id the client had before reconnecting.
                    string connectionIdAntigo = objeto.Conteudo.ToString();
                    UsuarioMembership usuario = Membership.GetUser() as UsuarioMembership;
                    // Só a conexão do próprio usuário passa para a conexão nova.
                    if (usuario == null || UsersOnline.Instance(TipoPersistenteConnection.TempoReal).Get(connectionIdAntigo)?.CodigoUsuario != usuario.CodigoUsuario)
                        return;
                    // The stored user object is taken from the old id and added under the new one,
                    // so its state carries over unchanged.
                    UsuarioSignalR usuarioSignalR = UsersOnline.Instance(TipoPersistenteConnection.TempoReal).Remove(connectionIdAntigo);
                    UsersOnline.Instance(TipoPersistenteConnection.TempoReal).Add(connectionId, usuarioSignalR);
                }
            }
            catch (Exception e)
            {
                ErrorLog.GetDefault(HttpContext.Current).Log(new Error(e));
            }
        }

        public override Action CriarAction(int codigoFcv, object pacote, TipoEventoOperacao tipo, string connectionID)
        {
            //Mensagens para OperacaoMCZ
            object conteudo = pacote;
            // The match is on the exact type, so subclasses of FcvOP are sent unreduced. A null
            // pacote throws here.
            if (typeof(Dominio.Operacao.ObjetoValor.FcvOP) == pacote.GetType())
            {
                //Não precisa de todos os dados na tela FCVEmOperacao.
                conteudo = new FcvViewModelTR(pacote as Dominio.Operacao.ObjetoValor.FcvOP).ToJson();

            }

            // The send is deferred: nothing reaches the client until the caller invokes the
            // returned action.
            return () => this.SendMessage(codigoFcv, new { evento = tipo, conteudo }, connectionID);
        }

        public void SendMessage(int codigoFCV, object pacote, string connectionID)
        {
            try
            {
                Connection.Send(connectionID, pacote);
            }
            catch (Exception erro)
            {
                ErrorLog.GetDefault(HttpContext.Current).Log(new Error(erro));
            }
        }

        protected override void atualizaGuidConexao(string connectionId)
        {

        }

        /// <summary>
        /// Clears the FCV data cached for this connection id so no further updates are queued for a
        /// closed connection.
        /// </summary>
        protected override void doOnDisconnected(string connectionId)
        {
            _servicoCache.RemoverUsuarioFCVs(connectionId);
        }

        /// <summary>
        /// Same reduction as CriarAction, but the action sends through the generic SendMessage
        /// without an FCV code.
        /// </summary>
        public override Action CriarActionUsuario(int codigoFcv, object pacote, TipoEventoOperacao tipoEvento, string connectionId)
        {

            object conteudo = pacote;
            if (typeof(Dominio.Operacao.ObjetoValor.FcvOP) == pacote.GetType())
            {
                //Não precisa de todos os dados na tela FCVEmOperacao.
                conteudo = new FcvViewModelTR(pacote as Dominio.Operacao.ObjetoValor.FcvOP).ToJson();

            }

            return () => this.SendMessage(new { evento = tipoEvento, conteudo }, connectionId);
        }

        /// <summary>
        /// Envia mensagem para o usuário pelo connectionID
        /// </summary>
        public override void SendMessage<T>(T p, string connectionId)
        {
            try
            {
                Connection.Send(connectionId, p);

            }
            catch (Exception erro)
            {
                ErrorLog.GetDefault(HttpContext.Current).Log(new Error(erro));
            }
        }

        public override bool validaAcesso(string localPath)
        {
            // This is a case-sensitive substring test: "/Operacao/TunelDetalhes/5" grants access,
            // while "/operacao/tuneldetalhes" does not.
            return localPath.Contains("/TunelDetalhes");
        }

        #endregion

        protected override void AdicionaIdUsuario(string connectionId, IRequest request)
        {
            // Registration needs a non-blank connection id and a request, because the request path
            // decides the access flag.
            if (connectionId.IsNotNullOrWhiteSpace() && request != null)
            {
                var caminhosLinha = new System.Collections.Generic.List<int>();
                var caminhosTerminal = new System.Collections.Generic.List<int>();

                UsuarioMembership usuario = Membership.GetUser() as UsuarioMembership;

                if (usuario != null && usuario.VeiculosOperacoes != null)
                    caminhosLinha = usuario.VeiculosOperacoes.Select(vo => vo.Key).ToList();

                if (usuario != null && usuario.LinhasUsuario != null)
                    caminhosTerminal = usuario.LinhasUsuario.Select(vo => vo.CodigoLinha).ToList();

                // Without a membership user, nothing is registered, so the connection never
                // appears in the registry.
                if (usuario != null)
                    UsersOnline.Instance(tipoPc).Add(connectionId, new UsuarioOperacao(usuario.CodigoUsuario,
                        this, connectionId, validaAcesso(request.Url.LocalPath), _servico, typeof(FcvViewModelTR), _servicoComumConsulta, _servicoCache, caminhosLinha, caminhosTerminal));
            }
        }

        protected override void RemoverIdUsuario(string connectionId, IRequest request)
        {
            // Removal depends only on the connection id, so it still runs when the request is
            // null.
            if (connectionId.IsNotNullOrWhiteSpace())
                UsersOnline.Instance(tipoPc).Remove(connectionId);
        }
    }
}
