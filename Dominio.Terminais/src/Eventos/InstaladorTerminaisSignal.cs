/*
 * Wraps one installer's SignalR connection. Constructing it registers the instance with the
 * TerminaisInstaladorObserver singleton, and both send methods go through the controller passed
 * in, addressed by ConnectionID.
 */
using Microsoft.AspNet.SignalR;
using InfraEstrutura.SignalR;
using Dominio.Terminais.ObjetoValor;
using InfraEstrutura;
using Dominio.Terminais.Enumeradores;

namespace Dominio.Terminais.Eventos
{
    public class InstaladorTerminaisSignal : UsuarioSignalR
    {
        public InstaladorTerminaisSignal signalR;

        public InstaladorTerminaisSignal(int codigoUsuario, ISignalRController signalController , string connectionId) 
            : base(signalController, connectionId,codigoUsuario,null) 
        {
            this.signalR = this;
            // Registration happens inside the constructor, and the entry stays until
            // RemoverInstalador is called with this ConnectionID.
            TerminaisInstaladorObserver.Instance().AdicionarInstalador(this);
        }

        public void EnviarMensagem<T>(PacoteEvento<T> pacote)
        {
            this._signalController.SendMessage<object>(pacote,this.ConnectionID);
        }

        public override void UsuarioDesconectado()
        {
            this._signalController.SendMessage(new PacoteEvento<string>(TipoEvento.UsuarioDesconectado,"Desconectar"), this.ConnectionID);
        }
    }
}
