/*
 * Temporary counterpart of SetorRotaHorario, with the same time, weekday and speed fields, but
 * keyed to SetorRotaTemp and SetorRotaTrechoTemp instead of the permanent route entities.
 */
using System;

namespace Contexto.EditorRotas.Entidades
{
    public class SetorRotaHorarioTemp
    {
        public int Codigo { get; set; }
        public int? CodigoRotaTemp { get; set; }
        public int? CodigoTrechoTmp { get; set; }
        public TimeSpan? Hora { get; set; }
        public int? DiaSemana { get; set; }
        public float VelMedia { get; set; }
        public virtual SetorRotaTemp SetorRotaTemp { get; set; }
        public virtual SetorRotaTrechoTemp SetorRotaTrechoTemp { get; set; }
    }
}
