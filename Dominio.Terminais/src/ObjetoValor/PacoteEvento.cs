/*
 * Wraps any payload with the TipoEvento describing it. The constructor sets both values, and both
 * stay settable afterwards.
 */
using Dominio.Terminais.Enumeradores;

namespace Dominio.Terminais.ObjetoValor
{
    public class PacoteEvento<T>
    {
        public PacoteEvento(TipoEvento tipo, T evento)
        {
            this.Evento = evento;
            this.Tipo = tipo;
        }

        public T Evento { get; set; }

        public TipoEvento Tipo { get; set; }
    }
}
