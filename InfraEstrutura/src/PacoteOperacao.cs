/*
 * Carries an operation message whose event type travels as text under the JSON name Tipo and is
 * exposed as a typed enum through Evento.
 */
using InfraEstrutura;
using System;

namespace InfraEstrutura
{
    public class PacoteOperacao
    {
        // PublishRabbitMQ writes the event under "Tipo".
        [Newtonsoft.Json.JsonProperty("Tipo")]
        public string TipoEvento { get; set; }

        private TipoEventoOperacao _evento;
        /// <summary>
        /// Parses TipoEvento again on every read; null or unrecognised text yields Indefinido. The
        /// backing field only receives the TryParse output.
        /// </summary>
        public TipoEventoOperacao Evento
        {
            get
            {
                if (Enum.TryParse<TipoEventoOperacao>(TipoEvento, out _evento))
                    return _evento;
                else
                    return TipoEventoOperacao.Indefinido;
            }
        }
        
        public string Mensagem { get; set; }
    }
}
