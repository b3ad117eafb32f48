/*
 * One periodic position report from a tracked device, holding raw integer coordinates, speed,
 * signals and odometer, plus two derived views of its time.
 */
using System;

namespace Dominio.VeiculosGenerico.ObjetoValor.Eventos
{
    public class TPontoPeriodico
    {
        /// <summary>
        /// The epoch is 2000-01-01 UTC. PeriodicoModelo uses 1970, so for the same DataHora its
        /// value is larger by 946,684,800,000 ms, which is 10957 days.
        /// </summary>
        private static DateTime dateTimeStamp = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public int CodigoAVL { get; set; }
        public int CodigoVeiculo { get; set; }
        public DateTime DataHora { get; set; }
        public string Identificador { get; set; }
        public int Latitude { get; set; }
        public string Logradouro { get; set; }
        public int Longitude { get; set; }
        public string NumeroSerie { get; set; }
        public string Placa { get; set; }
        public int SinalCelular { get; set; }
        public int SinalGPS { get; set; }
        public int Velocidade { get; set; }
        public double Hodometro { get; set; }
        public int Horimetro { get; set; }
        public string Parado { get; set; }
        public int Direcao { get; set; }
        public string Tipo { get; set; }
        public string Observacao { get; set; }
        public string InserirPeriodico { get; set; }
        public int CodigoUltimoPeriodico { get; set; }
        public string DisplayUltimoPeriodico
        {
            get
            {
                // In this custom format the slashes and colons take the current culture's
                // separators.
                return DataHora.ToString("dd/MM/yyyy HH:mm:ss");
            }
        }

        public double TimestampUltimoPeriodico
        {
            get
            {
                // Times before 2000 give negative values, and Kind is ignored in the subtraction.
                return (DataHora - dateTimeStamp).TotalMilliseconds;
            }
        }
    }
}
