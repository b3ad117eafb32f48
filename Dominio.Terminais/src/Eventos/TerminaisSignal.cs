/*
 * Represents one SignalR connection for a user and a panel. Building an instance registers it,
 * along with its services and client, with the TerminaisMQObserver singleton, and its methods push
 * packets to this connection only.
 */
using Dominio.Terminais.Contratos.Aplicacao;
using Dominio.Terminais.ObjetoValor;
using InfraEstrutura.Geral;
using InfraEstrutura.SignalR;
using System;

namespace Dominio.Terminais.Eventos
{
    public class TerminaisSignal : UsuarioSignalR
    {
        private int _codigoEmpresa;
        private string _painel;
        private string _tipo;

        public TerminaisSignal(int codigoUsuario, ISignalRController signalController, string connectionId, int codigoEmpresa, string painel, string tipo, ITerminaisConsultaServico servico, ITerminaisComandoServico servicoComando, IClienteGenerico client)
            : base(signalController, connectionId, codigoUsuario)
        {
            this._codigoEmpresa = codigoEmpresa;
            this._painel = painel;
            this._tipo = tipo;

            // Registration happens during construction and passes the panel, tipo and connection
            // id, so the observer has every instance as soon as it is built.
            TerminaisMQObserver.Instance().AdicionaPainel(painel, tipo, connectionId, this, servico, servicoComando, client);
        }

        public void EnviarMensagem<T>(PacoteEvento<T> pacote)
        {
            // The packet is sent typed as object, to this instance's connection only.
            _signalController.SendMessage<object>(pacote, ConnectionID);
        }

        public override void UsuarioDesconectado()
        {
            // Tells this connection that it was disconnected, with a UsuarioDesconectado event
            // carrying "Desconectar".
            _signalController.SendMessage(new PacoteEvento<String>(Enumeradores.TipoEvento.UsuarioDesconectado, "Desconectar"), ConnectionID);
        }
    }
}
