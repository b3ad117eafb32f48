/*
 * Generic envelope pairing an event payload of any type with its TipoEvento, both given to the
 * constructor.
 */
using Dominio.ChatWeb.Enumeradores;

namespace Dominio.ChatWeb.ObjetoValor
{
    public class PacoteEvento<T>
    {
        public PacoteEvento(TipoEvento tipo, T evento)
        {
            Evento = evento;
            Tipo = tipo;
        }

        public T Evento { get; set; }
        public TipoEvento Tipo { get; set; }
    }
}
