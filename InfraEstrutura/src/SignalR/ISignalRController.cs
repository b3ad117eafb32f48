using Microsoft.AspNet.SignalR;
using System;
using System.Threading.Tasks;

namespace InfraEstrutura.SignalR
{
    /// <summary>
    /// Conexão persistente SignalR de uma tela. Registra o usuário ao conectar, o retira ao
    /// desconectar e repassa as mensagens recebidas; cada tela diz como.
    /// </summary>
    public abstract class ISignalRController : PersistentConnection
    {
        #region Construtores

        /// <summary>
        /// Each screen passes its own type, which keys that screen's list of online users.
        /// </summary>
        protected ISignalRController(TipoPersistenteConnection tipo)
        {
            tipoPc = tipo;
        }

        #endregion

        #region Propriedades

        /// <summary>
        /// Tipo da conexão, chave da lista de usuários online desta tela.
        /// </summary>
        protected TipoPersistenteConnection tipoPc;

        /// <summary>
        /// Nome do usuário da requisição atendida por esta instância (nulo se anônimo).
        /// </summary>
        protected string userID;

        public TipoOrigenUsuarioPC Origem { get; protected set; }

        #endregion

        #region Eventos da conexão

        /// <summary>
        /// userID is set before AdicionaIdUsuario so the subclass can read it while registering the
        /// connection.
        /// </summary>
        protected override Task OnConnected(IRequest request, string connectionId)
        {
            userID = NomeUsuario(request);
            AdicionaIdUsuario(connectionId, request);
            return base.OnConnected(request, connectionId);
        }

        /// <summary>
        /// A reconnect only refreshes the connection id; the user is not registered again.
        /// </summary>
        protected override Task OnReconnected(IRequest request, string connectionId)
        {
            userID = NomeUsuario(request);
            atualizaGuidConexao(connectionId);
            return base.OnReconnected(request, connectionId);
        }

        /// <summary>
        /// The raw text payload goes to the subclass as object; the subclass decides how to read
        /// it.
        /// </summary>
        protected override Task OnReceived(IRequest request, string connectionId, string data)
        {
            userID = NomeUsuario(request);
            ProcessarMensagemUsuario(data, connectionId);
            return base.OnReceived(request, connectionId, data);
        }

        /// <summary>
        /// Unlike the other events, userID is not refreshed here. The user is removed before
        /// doOnDisconnected runs.
        /// </summary>
        protected override Task OnDisconnected(IRequest request, string connectionId, bool stopCalled)
        {
            RemoverIdUsuario(connectionId, request);
            doOnDisconnected(connectionId);
            return base.OnDisconnected(request, connectionId, stopCalled);
        }

        private static string NomeUsuario(IRequest request)
        {
            // The null-conditional chain gives null for an anonymous request or a missing identity
            // instead of throwing.
            return request?.User?.Identity?.Name;
        }

        #endregion

        #region Configurações

        protected abstract void AdicionaIdUsuario(string connectionId, IRequest request);

        protected abstract void RemoverIdUsuario(string connectionId, IRequest request);

        protected abstract void doOnDisconnected(string connectionId);

        protected abstract void atualizaGuidConexao(string connectionId);

        #endregion

        #region Mensagens

        public abstract void ProcessarMensagemUsuario(object mensagem, string connectionId);

        public abstract Action CriarAction(int codigoFcv, object pacote, TipoEventoOperacao tipo, string connectionID);

        public abstract Action CriarActionUsuario(int codigoFcv, object pacote, TipoEventoOperacao tipoEvento, string connectionId);

        public abstract bool validaAcesso(string localPath);

        public abstract void SendMessage<T>(T p, string connectionId);

        #endregion
    }
}
