namespace Dominio.Setores.ObjetoValor.Eventos
{
    /// <summary>
    /// Event sent to clients: a sector event type and its payload.
    /// </summary>
    public class EventoSetores<T> where T : class
    {
        /// <summary>
        /// Tipo de evento.
        /// </summary>
        public ETipoEventoSetor Tipo { get; set; }

        /// <summary>
        /// Objeto de envio
        /// </summary>
        public T Objeto { get; set; }
    }
}
