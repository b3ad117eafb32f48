/*
 * Entity for a time and weekday entry with an average speed, tied to a route, a route segment or
 * both through nullable keys.
 */
using System;

namespace Contexto.EditorRotas.Entidades
{
    public class SetorRotaHorario
    {
        public int Codigo { get; set; }
        public int? CodigoRota { get; set; }
        public int? CodigoTrecho { get; set; }
        public TimeSpan? Hora { get; set; }
        public int? DiaSemana { get; set; }
        public float VelMedia { get; set; }
        public virtual SetorRota SetorRota { get; set; }
        public virtual SetorRotaTrecho SetorRotaTrecho { get; set; }
    }
}
