/*
 * Links one user's SignalR connection to the ChatWebMQObserver singleton on construction, and
 * sends event packets back only to that connection.
 */
using Dominio.ChatWeb.Contratos.Aplicacao;
using Dominio.ChatWeb.Enumeradores;
using Dominio.ChatWeb.ObjetoValor;
using Dominio.Comum.Eventos;
using Dominio.Geral.Eventos;
using InfraEstrutura;
using InfraEstrutura.ActiveMQ;
using InfraEstrutura.SignalR;
using System;

namespace Dominio.ChatWeb.Eventos
{
    public class ChatWebSignal : UsuarioSignalR
    {
    
        public ChatWebSignal(int codigoUsuario,ISignalRController signalController, String connectionId)
            : base(signalController, connectionId, codigoUsuario)
        {
         
            // Each construction calls AdicionarUsuario once, with a consumer that has the same
            // user code, connection id and controller; usuarioSignal points that consumer back to
            // this instance.
            ChatWebMQObserver.Instance().AdicionarUsuario(new Eventos.ConsumidorChatWeb(codigoUsuario, connectionId,signalController) { usuarioSignal = this });
        }


        public void EnviarMensagem<T>(PacoteEvento<T> pacote)
        {
            // Sending as object lets a packet of any T use the same SendMessage instantiation.
            _signalController.SendMessage<object>(pacote, ConnectionID);
        }

        public override void UsuarioDesconectado()
        {
            // The client gets a UsuarioDesconectado event with the text "Desconectar" as its
            // payload.
            _signalController.SendMessage<PacoteEvento<string>>(new PacoteEvento<string>(TipoEvento.UsuarioDesconectado, "Desconectar"), ConnectionID);
        }

    }

}
