/*
 * Generic envelope that tags a payload of any type T with a TiposEventos value, so one event shape
 * can carry different message types; the constructor fills both.
 */
using InfraEstrutura;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json;
using InfraEstrutura.Utils.Json;

namespace Dominio.DemandaTarefa.ObjetoValor.Eventos
{
    public class PacoteEventosUsuario<T>
    {
        public PacoteEventosUsuario(TiposEventos tiposEventos, T mensagem)
        {
            Evento = tiposEventos;
            Mensagem = mensagem;
        }

        public TiposEventos Evento { get; set; }

        public T Mensagem { get; set; }

    }
}
