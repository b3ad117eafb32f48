/*
 * Read-only view over a TPontoPeriodico that turns its raw fields into display values: scaled
 * coordinates, a formatted date, milliseconds since the Unix epoch and a speed label.
 */
using System;

namespace Dominio.VeiculosGenerico.ObjetoValor.Eventos
{
    public class PeriodicoModelo
    {
        /// <summary>
        /// This epoch is 1970-01-01 UTC, unlike the 2000-01-01 epoch used in TPontoPeriodico and
        /// VeiculoItemGrid.
        /// </summary>
        private static DateTime dateTimeStamp = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        private TPontoPeriodico Periodico { get; set; }

        public PeriodicoModelo(TPontoPeriodico periodico)
        {
            this.Periodico = periodico;
        }

        public double Latitude
        {
            get
            {
                // The stored integer is divided by one million, so -23550520 becomes -23.55052.
                return this.Periodico.Latitude / 1000000.0;
            }
        }

        public double Longitude
        {
            get
            {
                return this.Periodico.Longitude / 1000000.0;
            }
        }

        public string DataHoraDisplay
        {
            get
            {
                return string.Format("{0:dd/MM/yyyy HH:mm:ss}", Periodico.DataHora);
            }
        }

        public DateTime DataHora
        {
            get
            {
                return Periodico.DataHora;
            }
        }

        public double DataHoraTimeStamp
        {
            get
            {
                // DateTime subtraction ignores Kind, so DataHora is counted as UTC whatever its
                // Kind is.
                return (Periodico.DataHora - dateTimeStamp).TotalMilliseconds;
            }
        }

        public string Velocidade
        {
            get
            {
                // A speed of 80 becomes "80km/h".
                return string.Format("{0}km/h", Periodico.Velocidade);
            }
        }
    }
}
