/*
 * Holds a vehicle popup alert with colour, count, identifier, alarm event, sound flag and
 * timestamp, and exposes the timestamp as display text and as milliseconds since the Unix epoch.
 */
using System;

namespace Dominio.VeiculosGenerico.ObjetoValor
{
    /**
        Descrição: Classe de ObjetoValor médio para ser utilizavel em rotinas de manipulação de popup.
    **/
    public class PopUpVeiculo
    {
        public string AlertaCor { get; set; }
        public int Count { get; set; }
        public string Identificador { get; set; }

        public DateTime DataHora { get; set; }

        public string DataHoraDisplay
        {
            get
            {
                return DataHora.ToString("dd/MM/yyyy HH:mm:ss");
            }
        }

        /// <summary>
        /// The epoch reference used to turn DataHora into a millisecond timestamp.
        /// </summary>
        private static readonly DateTime dateTimeStamp = new DateTime(
            1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public double DataHoraTimestamp
        {
            get
            {
                // DateTime subtraction ignores Kind, so DataHora's ticks are measured against the
                // UTC epoch as is, with no time zone conversion; one second past the epoch yields
                // 1000.
                TimeSpan ts = (this.DataHora - dateTimeStamp);
                return ts.TotalMilliseconds;
            }
        }

        public string DescricaoAlarmeEvento { get; set; }
        public int CodigoVeiculo { get; set; }
        public int CodigoAlarmeEvento { get; set; }

        public bool Som { get; set; }
    }
}
