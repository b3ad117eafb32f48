/*
 * Holds one vehicle telemetry alarm with its position, speed, driver and status. Time and position
 * are nullable so an alarm can lack those readings, and DataHoraFormatado turns the time into
 * display text.
 */
using System;

namespace Dominio.Veiculos.ObjetoValor
{
    public class AlarmeTelemetria
    {
        public int Codigo { get; set; }
        public int CodigoVeiculo { get; set; }
        public String IdentificadorVeiculo { get; set; }
        public String Placa { get; set; }
        public String Descricao { get; set; }
        public String Observacao { get; set; }
        /// <summary>
        /// Left null when no time was recorded; DataHoraFormatado reads it directly.
        /// </summary>
        public DateTime? DataHora { get; set; }
        public int? Latitude { get; set; }
        public int? Longitude { get; set; }
        public int? Velocidade { get; set; }
        public String Motorista { get; set; }
        public String DescricaoUsuario { get; set; }
        public String Status { get; set; }
        /// <summary>
        /// The text puts the day before the month and uses a 24-hour clock.
        /// </summary>
        public String DataHoraFormatado
        {
            get
            {
                // Yields an empty string when DataHora is null. The setter ignores
                // input so serializers can round-trip the property.
                return String.Format("{0:dd/MM/yyyy HH:mm:ss}", DataHora);
            }
            set
            {
            }
        }
        public int CodigoAlarmeEvento { get; set; }
        public String Informacoes { get; set; }
    }
}
