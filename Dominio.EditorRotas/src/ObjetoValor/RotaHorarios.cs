/*
 * Holds a time and weekday for a route segment, in both regular and temporary code variants, with
 * an average speed.
 */
#region using directives

using System;

#endregion

namespace Dominio.EditorRotas.ObjetoValor
{
    public class RotaHorarios
    {
        #region Properties

        public int Codigo { get; set; }

        public int CodigoRota { get; set; }

        public int CodigoRotaTemp { get; set; }

        public int CodigoTrecho { get; set; }

        public int CodigoTrechoTemp { get; set; }

        public TimeSpan? Hora { get; set; }
        public string HoraMinuto
        {
            get
            {
                // TimeSpan.ToString gives "hh:mm:ss" for values under a day, so 08:30:00 gives
                // "08:30". A value with days, such as "1.02:00:00", yields "1.02:".
                return Hora.HasValue
                             ? Hora.Value.ToString().Substring(0, 5)
                             : string.Empty;
            }
        }

        public DayOfWeek DiaSemana { get; set; }

        public float VelMedia { get; set; }
        #endregion
    }
}
