/*
 * Relays route-editor events to a single SignalR connection. On construction the instance
 * registers itself with the EditorRotasMQObserver singleton, and UsuarioDesconectado removes it
 * again. Each event that reaches AoProcessarEventos is queued on QueueTasks rather than sent
 * inline. EnviaEventos picks a sender by event type. Each sender reads the event's Objeto (as JSON
 * or as plain text), builds a MsgProcessamento wrapper and sends it only to this instance's
 * ConnectionID.
 */
#region using directives

using Dominio.EditorRotas.Contratos.Aplicacao;
using Dominio.EditorRotas.Contratos.Eventos;
using Dominio.EditorRotas.Enumeradores;
using Dominio.EditorRotas.ObjetoValor;
using InfraEstrutura;
using InfraEstrutura.Extensions;
using InfraEstrutura.SignalR;

#endregion

namespace Dominio.EditorRotas.Eventos
{
    public class UsuarioEditorRotasSignalR : UsuarioSignalR, IEditorRotasListener
    {
        #region Members

        private readonly IEditorRotasConsultaServico _servico;
        private readonly int _codigoUsuario;

        #endregion

        #region Construtor

        public UsuarioEditorRotasSignalR(int codigoUsuario, ISignalRController signalController, string connectionId, IEditorRotasConsultaServico servico) : base(signalController, connectionId, codigoUsuario)
        {
            // Registration lasts until UsuarioDesconectado calls RemoverListener; until then the
            // observer holds this instance and delivers every event to it.
            EditorRotasMQObserver.Instance().RegistrarListener(this);
            _servico = servico;
            // Copies the inherited CodigoUsuario property, not the constructor parameter; the grid
            // lookups below use this value to load rows for this user.
            _codigoUsuario = CodigoUsuario;
        }

        #endregion

        #region IEditorRotasListener Members

        public void AoProcessarEventos(EventoEditorRotas evento)
        {
            // Sending is deferred to the QueueTasks singleton, so this callback returns before any
            // service lookup or SignalR send runs.
            InfraEstrutura.QueueTasks.Instance().Add(() => EnviaEventos(evento));
        }

        private void EnviaEventos(EventoEditorRotas evento)
        {
            // Event types without a case fall through the switch and send nothing to the client.
            switch (evento.Tipo)
            {
                case ETipoEvento.ExecutarGeocode:
                    EnviaEventoExecutarGeocode(evento);
                    break;
                case ETipoEvento.ExecutadoGeocode:
                    EnviaEventoExecutadoGeocode(evento);
                    break;
                case ETipoEvento.ImportadoShapeFile:
                    EnviaEventoImportadoShapeFile(evento);
                    break;
                case ETipoEvento.ErroImportacaoShapeFile:
                    EnviaEventoErroImportacaoShapeFile(evento);
                    break;
                case ETipoEvento.RotaAtivada:
                    EnviaEventoRotaAtivada(evento);
                    break;                   
            }            
        }

        private void EnviaEventoRotaAtivada(EventoEditorRotas evento)
        {
            // The payload is deserialized to an untyped object and forwarded as is, so the client
            // receives whatever shape the publisher serialized.
            var jsonEvento = evento.Objeto.JsonToObject<object>();
            _signalController.SendMessage<MsgProcessamento<MsgSimples<object>>>(new MsgProcessamento<MsgSimples<object>>(new MsgSimples<object>(evento.Tipo.Descricao(), jsonEvento)), ConnectionID);
        }

        private void EnviaEventoErroImportacaoShapeFile(EventoEditorRotas evento)
        {
            // Objeto is not parsed here; its raw text is concatenated into the error sentence.
            _signalController.SendMessage<MsgProcessamento<MsgSimples, string>>(new MsgProcessamento<MsgSimples, string>(new MsgSimples(evento.Tipo.Descricao()), "Ocorreu algum erro ao importar a rota " + evento.Objeto + ", tente novamente!"), ConnectionID);
        }

        private void EnviaEventoImportadoShapeFile(EventoEditorRotas evento)
        {
            // Objeto must be a serialized SetorRotaTemp. Its CodigoSetor and Codigo build the
            // follow-up link, e.g. 12 and 34 give "Etapa2?CodigoSetor=12&CodigoRota=34&rt=true".
            var jsonEvento = evento.Objeto.JsonToObject<Contexto.EditorRotas.Entidades.SetorRotaTemp>();
            _signalController.SendMessage<MsgProcessamento<MsgEtapaRota<string, Contexto.EditorRotas.Entidades.SetorRotaTemp, string>, string>>(new MsgProcessamento<MsgEtapaRota<string, Contexto.EditorRotas.Entidades.SetorRotaTemp, string>, string>(new MsgEtapaRota<string, Contexto.EditorRotas.Entidades.SetorRotaTemp, string>(evento.Tipo.Descricao(), jsonEvento, string.Format("Etapa2?CodigoSetor={0}&CodigoRota={1}&rt=true", jsonEvento.CodigoSetor, jsonEvento.Codigo)), "Rota " + jsonEvento.Descricao + ", processado com sucesso!"), ConnectionID);
        }

        private void EnviaEventoExecutadoGeocode(EventoEditorRotas evento)
        {
            var json = evento.Objeto.JsonToObject<Contexto.EditorRotas.Entidades.SetorRotaTemp>();
            // The event only carries the route code. The current grid row is reloaded through the
            // service, and when the lookup returns null no message is sent.
            var obj = _servico.CarregarItemGridEditorRotas(_codigoUsuario, json.Codigo, true);
            if (obj != null)
            {
                // Unlike the shapefile message, the link targets Etapa4 and takes its codes from
                // the reloaded grid row, not from the event JSON.
                _signalController.SendMessage<MsgProcessamento<MsgEtapaRota<string, GridEditorRotas, string>, string>>(new MsgProcessamento<MsgEtapaRota<string, GridEditorRotas, string>, string>(new MsgEtapaRota<string, GridEditorRotas, string>(evento.Tipo.Descricao(), obj, string.Format("Etapa4?CodigoSetor={0}&CodigoRota={1}&rt=true", obj.CodigoSetor, obj.CodigoRota)), "Geocode da rota " + obj.Descricao + ", processado com sucesso!"), ConnectionID);
            }
        }

        private void EnviaEventoExecutarGeocode(EventoEditorRotas evento)
        {
            var json = evento.Objeto.JsonToObject<Contexto.EditorRotas.Entidades.SetorRotaTemp>();
            // Same reload as the finished-geocode case, but the message carries no link, only the
            // row and a text.
            var obj = _servico.CarregarItemGridEditorRotas(_codigoUsuario, json.Codigo, true);
            if (obj != null)
                _signalController.SendMessage<MsgProcessamento<MsgSimples<GridEditorRotas>, string>>(new MsgProcessamento<MsgSimples<GridEditorRotas>, string>(new MsgSimples<GridEditorRotas>(evento.Tipo.Descricao(), obj), "Geocode da rota " + obj.Descricao + ", processando com sucesso!"), ConnectionID);
        }

        #endregion

        /// <summary>
        /// Removes this listener so the observer stops queuing sends for a connection that has
        /// closed.
        /// </summary>
        public override void UsuarioDesconectado()
        {
            EditorRotasMQObserver.Instance().RemoverListener(this);
        }
    }
}
