/*
 * One position sample with integer coordinates, speed and time; DataHoraDisplay shows the time as
 * day/month/year with a 24-hour clock.
 */
using System;

namespace Dominio.VeiculosGenerico.ObjetoValor.Eventos
{
    public class TPosicao
    {
        public DateTime DataHora { get; set; }
        public int Lat { get; set; }
        public int Lon { get; set; }
        public int Velocidade { get; set; }

        public string DataHoraDisplay
        {
            get
            {
                return DataHora.ToString("dd/MM/yyyy HH:mm:ss");
            }
        }
    }
}
