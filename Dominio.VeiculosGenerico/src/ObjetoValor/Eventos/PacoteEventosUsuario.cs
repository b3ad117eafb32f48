/*
 * Pairs an event type with a message of any reference type; the constructor sets both, and both
 * stay settable afterwards.
 */
namespace Dominio.VeiculosGenerico.ObjetoValor.Eventos
{
    public class PacoteEventosUsuario<T> where T : class
    {
        public PacoteEventosUsuario(TiposEventos tiposEventos, T status)
        {
            this.Evento = tiposEventos;
            this.Mensagem = status;
        }

        public TiposEventos Evento { get; set; }
        public T Mensagem { get; set; }

    }
}
