/*
 * Callback contract: implementers receive each EventoEditorRotas through one method.
 */
using Dominio.EditorRotas.ObjetoValor;

namespace Dominio.EditorRotas.Contratos.Eventos
{
    public interface IEditorRotasListener
    {
        void AoProcessarEventos(EventoEditorRotas evento);
    }
}
