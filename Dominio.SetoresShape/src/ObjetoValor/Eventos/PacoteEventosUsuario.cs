/*
 * Pairs an event type with a message payload of any reference type; both stay settable after
 * construction.
 */
namespace Dominio.SetoresShape.ObjetoValor.Eventos
{
    public class PacoteEventosUsuario<T> where T : class
    {
        public PacoteEventosUsuario(TiposEventos tiposEventos, T mensagem)
        {
            this.Evento = tiposEventos;
            this.Mensagem = mensagem;
        }
        public TiposEventos Evento { get; set; }
        public T Mensagem { get; set; }
    }
}
