/*
 * Pairs an ETipoEvento type with a string-valued object; neither is validated.
 */
using Dominio.EditorRotas.Enumeradores;

namespace Dominio.EditorRotas.ObjetoValor
{
    public class EventoEditorRotas
    {
        #region Propriedades
        public ETipoEvento Tipo { get; set; }
        public string Objeto { get; set; }
        #endregion
    }
}
