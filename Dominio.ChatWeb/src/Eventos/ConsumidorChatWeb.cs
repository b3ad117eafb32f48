/*
 * Listens, for one SignalR connection, on four ActiveMQ queues or topics: received messages, sent
 * messages, status updates and driver-online events. Each incoming payload is turned back from
 * JSON into its type and pushed to the connection through SendMessage. Because ConnectionId is
 * read on every message, changing it (as ChatWebMQObserver.AtualizarGuid does) sends later
 * messages to the new connection. Dispose shuts down all four listeners.
 */
using Dominio.ChatWeb.ObjetoValor;
using Dominio.Comum.Eventos;
using Dominio.Geral.Eventos;
using InfraEstrutura;
using InfraEstrutura.ActiveMQ;
using InfraEstrutura.SignalR;
using System;
using System.Web.Http.Dependencies;

namespace Dominio.ChatWeb.Eventos
{
    public class ConsumidorChatWeb : IDisposable
    {
        public string ConnectionId { get; set; }
        public ConsumidorMQHandler Consumidor { get; set; }

        /// <summary>
        /// Usuario a ser monitorado
        /// </summary>
        public ChatWebSignal usuarioSignal;
        public ISignalRController connection;
        public int codigoUsuario;
        public Produtor Produtor = null;
        private ConsumidorMQHandler[] consumidores;

        public ConsumidorChatWeb(int codigoUsuario, String connectionid, ISignalRController connection)
        {
            this.ConnectionId = connectionid;
            this.connection = connection;
            this.codigoUsuario = codigoUsuario;


            // Consumidor is also the first element of consumidores, so Dispose releases it
            // together with the other three.
            Consumidor = new ConsumidorMQHandler(Processar, FilaMQ.FilaMensagemRecebida());
            consumidores = new ConsumidorMQHandler[] {
                Consumidor,
                new ConsumidorMQHandler(Processar, FilaMQ.FilaMensagemEnviada()),
                new ConsumidorMQHandler(ProcessarStatus, FilaMQ.FilaStatusPublisher()),
                new ConsumidorMQHandler(ProcessarMotoristaOnline, FilaMQ.FilaMotoristaOnline())
            };

        }

        private Object ProcessarMotoristaOnline(MensagemMQ message)
        {
            MotoristaOnlineEvent mensagem = message.GetConteudoCru().JsonToObject<MotoristaOnlineEvent>();
            connection.SendMessage<MotoristaOnlineEvent>(mensagem, ConnectionId);
            return message;
        }

        /// <summary>
        /// Both message queues come here. MyId is set to the monitored user's code before the
        /// message is forwarded.
        /// </summary>
        private Object Processar(MensagemMQ message)
        {
            Contexto.ChatWeb.Entidades.Mensagem mensagem= message.GetConteudoCru().JsonToObject<Contexto.ChatWeb.Entidades.Mensagem>();
            mensagem.MyId = codigoUsuario;
            connection.SendMessage(mensagem, ConnectionId);
            return message;
        }

        private Object ProcessarStatus(MensagemMQ message)
        {
            MensagensStatusWeb status = message.GetConteudoCru().JsonToObject<MensagensStatusWeb>();
            connection.SendMessage<MensagensStatusWeb>(status, ConnectionId);
            return message;
        }
 

        /// <summary>
        /// Disposes every listener that the constructor created.
        /// </summary>
        public void Dispose()
        {
            foreach (ConsumidorMQHandler consumidor in consumidores)
            {
                consumidor.Dispose();
            }
        }
    }

}
