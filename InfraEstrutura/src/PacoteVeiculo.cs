/*
 * Holds a vehicle message: the event type as text, plus its message. The text is parsed on each
 * read into TipoEventoVeiculo.
 */
using System;

namespace InfraEstrutura
{
    public class PacoteVeiculo
    {
        private TipoEventoVeiculo _evento;

        // PublishRabbitMQ writes the event under "Tipo".
        [Newtonsoft.Json.JsonProperty("Tipo")]
        public string TipoEvento {
            get;
            set;
        }

        public TipoEventoVeiculo Evento {
            get {

                // Names must match case-sensitively, and numeric strings also parse. A null, empty
                // or unknown name yields Indefinido.
                if (Enum.TryParse(TipoEvento,out _evento)) {
                    return _evento;
                } 
                
                else 
                {
                    return TipoEventoVeiculo.Indefinido;
                }   
                
            }
        }
        
        public string Mensagem {
            get;
            set;
        }
    }
}
