/*
 * Handles the SignalR side of the web chat for the ChatWebPC connection type. Incoming client
 * packets are parsed by type in ProcessarMensagemUsuario. Chat messages are saved through the
 * command service and published to the sent-message ActiveMQ queue, read-status updates go to the
 * status queue, and last-message snapshots are written to Redis. A static list shared by all
 * instances records which user has which conversation open, and open ("C…") and close ("D…")
 * notices are broadcast when it changes. Disconnects clean that list up and, through
 * ChatWebMQObserver, dispose the user's queue consumers.
 */
using Dominio.ChatWeb.Contratos.Aplicacao;
using Dominio.ChatWeb.Enumeradores;
using Dominio.ChatWeb.ObjetoValor;
using InfraEstrutura;
using InfraEstrutura.ActiveMQ;
using InfraEstrutura.Acesso;
using InfraEstrutura.Redis;
using InfraEstrutura.SignalR;
using Microsoft.AspNet.SignalR;
using Microsoft.AspNet.SignalR.Infrastructure;
using Microsoft.AspNet.SignalR.Messaging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Transactions;
using System.Web;
using System.Web.Http.Dependencies;
using System.Web.Security;
using Dalnolia.Core.Persistence.Redis;
using Contexto.ChatWeb.Entidades;

namespace Dominio.ChatWeb.Eventos
{
    public class ChatWebConnection : ISignalRController
    {
        private readonly IChatWebConsultaServico _servicoConsulta;
        private readonly IChatWebComandoServico _servicoComando;

        IPersistenceRedis _persistence;
        /// <summary>
        /// Static, so every connection instance in the process sees the same open-conversation
        /// list; each read or write in this class takes a lock on the list itself.
        /// </summary>
        private static readonly List<ConversasAtivas> conversasAtivas = new List<ConversasAtivas>();

        /// <summary>
        /// Services come from the Web API global dependency resolver. The Redis client is built
        /// from the IpServidorCacheRedis and RedisPort app settings, and a missing RedisPort
        /// becomes 0 through Convert.ToInt32(null).
        /// </summary>
        public ChatWebConnection() : base(TipoPersistenteConnection.ChatWebPC)
        {
            _servicoConsulta = (IChatWebConsultaServico)System.Web.Http.GlobalConfiguration.Configuration.DependencyResolver.GetService(typeof(IChatWebConsultaServico));
            _servicoComando = (IChatWebComandoServico)System.Web.Http.GlobalConfiguration.Configuration.DependencyResolver.GetService(typeof(IChatWebComandoServico));

            var ipServidorCacheRedis = ConfigurationManager.AppSettings["IpServidorCacheRedis"];
            var RedisPort = Convert.ToInt32(ConfigurationManager.AppSettings["RedisPort"]);

            _persistence = new PersistenceRedis(ipServidorCacheRedis, RedisPort, null, (long)TipoPersistenteConnection.ChatWebPC);
        }

        /// <summary>
        /// Registers the connection under the logged-in membership user. Nothing is registered when
        /// the connection id is blank, the request is null, or the current user is not a
        /// UsuarioMembership.
        /// </summary>
        protected override void AdicionaIdUsuario(String connectionId, IRequest request)
        {
            if (!string.IsNullOrWhiteSpace(connectionId) && request != null)
            {
                UsuarioMembership usuario = Membership.GetUser() as UsuarioMembership;
                if (usuario != null)
                    UsuariosSingalROnline.Instance(tipoPc).Add(connectionId, new ChatWebSignal(usuario.CodigoUsuario, this, connectionId));
            }

        }

        /// <summary>
        /// Drops the connection from the online registry and also disposes its ActiveMQ consumers,
        /// so queue traffic stops reaching a closed connection.
        /// </summary>
        protected override void RemoverIdUsuario(string connectionId, IRequest request)
        {
            if (!String.IsNullOrWhiteSpace(connectionId))
            {
                UsuariosSingalROnline.Instance(tipoPc).Remove(connectionId);
                ChatWebMQObserver.Instance().RemoverUsuario(connectionId);
            }
        }

        /// <summary>
        /// Only the first entry with this connection id is removed. The other clients then get
        /// "D&lt;user&gt;|&lt;conversation key&gt;"; for user 42 leaving key K that is "D42|K".
        /// </summary>
        protected override void doOnDisconnected(string connectionId)
        {
            lock (conversasAtivas)
            {
            var ativa = conversasAtivas.FirstOrDefault(x => x.ConnectionID == connectionId);
            if (ativa != null)
            {
                var conversa = ativa.TipoIdentificador;
                conversasAtivas.Remove(ativa);
                SendMessageAll<string>("D" + ativa.CodigoUsuario + "|" + conversa, connectionId);
            }
            }

        }

        protected override void atualizaGuidConexao(string connectionId)
        {

        }

        /// <summary>
        /// The payload is first read as a MensagemClientServer only to get its Tipo, then read
        /// again into the type that case needs. Any exception, including one from an unknown user,
        /// is logged and the packet is dropped.
        /// </summary>
        public override void ProcessarMensagemUsuario(object mensagem, String connectionId)
        {
            try
            {

                UsuarioMembership usuario = Membership.GetUser() as UsuarioMembership;

                var recebido = mensagem.ToString().JsonToObject<MensagemClientServer>();
                var tipo = (TipoMensagemPacote)recebido.Tipo;
                switch (tipo)
                {
                    case TipoMensagemPacote.MensagemEnviada:
                        // Unlike the other cases, the whole packet, not its Objeto, is read as the
                        // Mensagem.
                        var msgConversa = mensagem.ToString().JsonToObject<Contexto.ChatWeb.Entidades.Mensagem>();
                        msgConversa.EnviadaPor = usuario.NomeDoUsuario;
                        msgConversa.Identificador = usuario.CodigoUsuario.ToString();
                        // Sender name and id come from the server-side user, not the client.
                        // Urgente becomes "F" when absent and otherwise keeps only its first
                        // character, and ParaTodos is also cut to one character, because
                        // EnviarMensagem compares it with "T".
                        msgConversa.Urgente = msgConversa.Urgente == null ? "F" : msgConversa.Urgente.Substring(0, 1);
                        msgConversa.ParaTodos = msgConversa.ParaTodos.Substring(0, 1);
                        // GetHashCode on an enum returns its underlying integer, so this stores
                        // the numeric value of TipoUsuario.CCO.
                        msgConversa.CodigoTipoUsuario = Contexto.ChatWeb.Tipos.TipoUsuario.CCO.GetHashCode();
                        msgConversa.Conversa.CodigoEmpresa = usuario.CodigoEmpresa;
                        EnviarMensagem(msgConversa, connectionId);
                        break;
                    case TipoMensagemPacote.AbrirConversa:
                        var conversa = recebido.Objeto.ToString().JsonToObject<Conversa>();
                        lock (conversasAtivas)
                        {
                        // A user holds at most one open conversation: any earlier one is announced
                        // as closed and removed before the new one is added.
                        var ativa = conversasAtivas.Where(x => x.CodigoUsuario == usuario.CodigoUsuario).FirstOrDefault();
                        if (ativa != null)
                        {
                            SendMessageAll<string>("D" + usuario.CodigoUsuario + "|" + ativa.TipoIdentificador, connectionId);
                            conversasAtivas.Remove(ativa);


                            // If other users still have the conversation this user left, a "C"
                            // notice naming the first one still there is sent, so clients keep
                            // showing it as taken.
                            if (conversasAtivas.Where(x => x.TipoIdentificador == ativa.TipoIdentificador).Count() > 0)
                            {
                                var atual = conversasAtivas.Where(x => x.TipoIdentificador == ativa.TipoIdentificador).FirstOrDefault();
                                SendMessageAll<string>("C" + atual.CodigoUsuario + "|" + atual.TipoIdentificador, connectionId);
                            }

                        }
                        // The conversation key is Tipo + Identificador, and it is the same key
                        // used in the "C" and "D" notices.
                        conversasAtivas.Add(new ConversasAtivas()
                        {
                            CodigoUsuario = usuario.CodigoUsuario,
                            TipoIdentificador = conversa.Tipo + conversa.Identificador,
                            ConnectionID = connectionId
                        });
                        // This finds the earliest entry with the key, which can be another user
                        // who opened it first, so the "C" notice names that holder rather than
                        // always the caller.
                        var conversaAtiva = conversasAtivas.Where(x => x.TipoIdentificador == conversa.Tipo + conversa.Identificador).FirstOrDefault();
                        SendMessageAll<string>("C" + conversaAtiva.CodigoUsuario + "|" + conversa.Tipo + conversa.Identificador, connectionId);
                        }
                        break;
                    case TipoMensagemPacote.MensagemLidaRecebida:
                        var lidas = recebido.Objeto.ToString().JsonToObject<MensagensStatusWeb>();
                        EnviarStatus(lidas);
                        break;
                    case TipoMensagemPacote.EnviarVariasMensagens:
                        // Each message in the batch is stamped the same way as a single message.
                        // EnviarMensagem catches its own errors, so one failed message does not
                        // stop the rest.
                        var mensagens = recebido.Objeto.ToString().JsonToObject<List<Contexto.ChatWeb.Entidades.Mensagem>>();
                        foreach (var msg in mensagens)
                        {
                            msg.EnviadaPor = usuario.NomeDoUsuario;
                            msg.Identificador = usuario.CodigoUsuario.ToString();
                            msg.Urgente = msg.Urgente == null ? "F" : msg.Urgente.Substring(0, 1);
                            msg.ParaTodos = msg.ParaTodos.Substring(0, 1);
                            msg.CodigoTipoUsuario = Contexto.ChatWeb.Tipos.TipoUsuario.CCO.GetHashCode();
                            msg.Conversa.CodigoEmpresa = usuario.CodigoEmpresa;
                            EnviarMensagem(msg, connectionId);
                        }
                        break;
                    case TipoMensagemPacote.Reconetar:
                    case TipoMensagemPacote.AtualizarGuid:
                        // Moves this connection's queue consumers to the id sent by the client and
                        // then confirms to the caller that the reconnect was handled.
                        if (connectionId != recebido.Objeto)
                            ChatWebMQObserver.Instance().AtualizarGuid(connectionId, recebido.Objeto);
                        SendMessage<string>("Signal reconectado", connectionId);
                        break;
                    case TipoMensagemPacote.AtualizarRedisUltimaMensagemMotorista:
                        var motoristaRedis = recebido.Objeto.ToString().JsonToObject<Motorista>();
                        // Stores the client's last-message snapshot in the
                        // ChatWebPathUltimasMensagens Redis hash, under a field built from the
                        // driver's matricula and the user's company.
                        _persistence.HashAdd<Motorista>(KeysRedis.ChatWebPathUltimasMensagens, KeysRedis.KeyMotoristaEmpresa(motoristaRedis.Matricula, usuario.CodigoEmpresa), motoristaRedis);
                        break;
                    case TipoMensagemPacote.AtualizarRedisUltimaMensagemGrupo:
                        var grupoRedis = recebido.Objeto.ToString().JsonToObject<Grupo>();
                        // Same as the driver case, but the hash field is built from the group code
                        // and the company.
                        _persistence.HashAdd<Grupo>(KeysRedis.ChatWebPathUltimasMensagens, KeysRedis.KeyGrupoEmpresa(grupoRedis.Codigo, usuario.CodigoEmpresa), grupoRedis);
                        break;
                    default: break;

                }

            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }


        /// <summary>
        /// Ordinary messages (TipoMensagem null or anything other than "MA"/"MR") are saved and
        /// then published to the sent-message queue. "MA"/"MR" messages are saved with no recipient
        /// list and pushed straight to the SignalR clients instead. Errors are logged and not
        /// rethrown.
        /// </summary>
        public void EnviarMensagem(Contexto.ChatWeb.Entidades.Mensagem msg, String connectionId)
        {
            try
            {

                if (msg.TipoMensagem == null || (!msg.TipoMensagem.Equals("MA") && !msg.TipoMensagem.Equals("MR")))
                {
                    UsuarioMembership usuario = Membership.GetUser() as UsuarioMembership;
                    List<Motorista> retorno = new List<Motorista>();
                    // For a message to everyone, every driver of the company is loaded (the 0, 0
                    // arguments are passed as they are) and their matriculas become the
                    // recipients; otherwise the list stays empty.
                    if (msg.ParaTodos.Equals("T")) retorno = _servicoConsulta.CarregarMotoristasPorEmpresa(usuario.CodigoEmpresa, 0, 0).ToList();

                    var incluirMensagem = _servicoComando.SalvarMensagem(
                        msg,
                        retorno.Select(x => x.Matricula).ToList()
                        );

                    // The save result carries the stored message as JSON, and its Codigo is copied
                    // back so the queued message carries the code it was saved with.
                    msg.Codigo = JsonConvert.DeserializeObject<Contexto.ChatWeb.Entidades.Mensagem>(incluirMensagem.Objeto.ToString()).Codigo;

                    // The producer is disposed right after the single send; ConsumidorChatWeb
                    // instances listen on this same queue.
                    using (var EnviaFila = InfraEstrutura.ActiveMQ.Produtor.CreateInstance(FilaMQ.FilaMensagemEnviada()))
                        EnviaFila.SendMessage(msg.ToJson());

                }
                else if (msg.TipoMensagem.Equals("MA") || msg.TipoMensagem.Equals("MR"))
                {
                    var incluirMensagem = _servicoComando.SalvarMensagem(msg, null);
                    SendMessageAll<Contexto.ChatWeb.Entidades.Mensagem>(msg, connectionId);
                }

            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// This method has no try/catch, so a queue failure goes up to ProcessarMensagemUsuario's
        /// catch and is logged there.
        /// </summary>
        public void EnviarStatus(MensagensStatusWeb status)
        {
            using (var EnviaFila = InfraEstrutura.ActiveMQ.Produtor.CreateInstance(FilaMQ.FilaStatusListener()))
                EnviaFila.SendMessage(status.ToJson());
        }


        public override Action CriarAction(int codigoFcv, object pacote, TipoEventoOperacao tipo, string connectionID)
        {
            return null;
        }

        public override Action CriarActionUsuario(int idUsuario, object pacote, TipoEventoOperacao tipoEvento, string connectionId)
        {
            return new Action(delegate ()
            {

            });
        }

        public override bool validaAcesso(string localPath)
        {
            return false;
        }

        /// <summary>
        /// Sends only to the last signal that GetSignals returns for this user and connection;
        /// errors are logged.
        /// </summary>
        public override void SendMessage<T>(T p, string connectionId)
        {
            try
            {
                var signals = this.GetSignals(userID, connectionId).LastOrDefault();
                Connection.Send(new ConnectionMessage(signals, p));
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Unlike SendMessage, this sends to every signal GetSignals returns, so it is used for the
        /// open/close conversation notices.
        /// </summary>
        public void SendMessageAll<T>(T p, String connectionId)
        {
            try
            {
                IList<string> signalsAll = this.GetSignals(userID, connectionId);
                Connection.Send(new ConnectionMessage(signalsAll, p));
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Returns the shared static list itself, not a copy, so the caller sees, and any change
        /// made through it affects, every connection's state.
        /// </summary>
        public List<ConversasAtivas> CarregarConversasAtivas() { return conversasAtivas; }
    }
}
