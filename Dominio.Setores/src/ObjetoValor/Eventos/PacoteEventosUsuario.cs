/*
 * Pairs an event kind with a message payload of any reference type, both given to the constructor.
 */
namespace Dominio.Setores.ObjetoValor.Eventos
{
    public class PacoteEventosUsuario<T> where T : class
    {
        public PacoteEventosUsuario(TiposEventos  tiposEventos, T status)
        {
            Evento = tiposEventos;
            Mensagem = status;
        }

        public TiposEventos Evento { get; set; }
        public T Mensagem { get; set; }
    }
}
