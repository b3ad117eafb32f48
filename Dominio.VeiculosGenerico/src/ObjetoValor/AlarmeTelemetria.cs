/*
 * Carries one telemetry alarm record for a vehicle: identity, plate, descriptions, timestamp,
 * integer coordinates, speed, driver, status and alarm event code, plus a text form of the
 * timestamp built on every read.
 */
using System;

namespace Dominio.VeiculosGenerico.ObjetoValor
{
    public class AlarmeTelemetria
    {
        public int Codigo {get;set;}
        
        public int CodigoVeiculo {get;set;}
        
        public string IdentificadorVeiculo {get;set;}
        
        public string Placa {get;set;}

        public string Descricao {get;set;}

        public string Observacao {get;set;}

        public DateTime? DataHora {get;set;}
        
        /// <summary>
        /// Returns an empty string when DataHora is null.
        /// </summary>
        public string DataHoraFormatado 
        {
            get 
            {
                // The custom format gives day/month/four-digit-year and 24-hour time; the '/' and
                // ':' in it are replaced by the current culture's date and time separators.
                return string.Format("{0:dd/MM/yyyy HH:mm:ss}", this.DataHora);
            }
            // The empty setter lets the property be assigned without effect, so the text always
            // follows DataHora.
            set { }
        }

        public int? Latitude {get;set;}

        public int? Longitude {get;set;}
        
        public int? Velocidade {get;set;}
        
        public string Motorista {get;set;}

        public string DescricaoUsuario {get;set;}

        public string Status {get;set;}

        public int CodigoAlarmeEvento {get;set;}

        public string Informacoes {get;set;}
    }
}
