/*
 * Holds a company operation with two time-zone offsets and derives its current local time from
 * UTC.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.Setores.Entidades
{
    [Serializable]
    public class Operacoes
    {
        public int Codigo { get; set; }

        public string Descricao { get; set; }

        public int CodigoEmpresa { get; set; }

        public string Apagado { get; set; }

        public string BusAberturaPortaRfid { get; set; }

        public int? FusoHorarioVerao { get; set; }

        public int? FusoHorarioOficial { get; set; }

        public DateTime HoraInicioVerao { get; set; }

        public DateTime HoraFimVerao { get; set; }

        public string Cor { get; set; }

        /// <summary>
        /// Recomputed from the clock on every read. The offset is subtracted from UtcNow, using
        /// FusoHorarioVerao when IsFeriado is true and FusoHorarioOficial otherwise, with null
        /// treated as zero. For example, an offset of 3 at 15:00 UTC gives 12:00, and a negative
        /// offset moves the time forward.
        /// </summary>
        [NotMapped]
        public DateTime HorasCorrigida
        {
            get { return IsFeriado ? DateTime.UtcNow.AddHours((FusoHorarioVerao ?? 0) * -1) : DateTime.UtcNow.AddHours((FusoHorarioOficial ?? 0) * -1); }
        }

        /// <summary>
        /// Not stored, so it is false after loading until a caller sets it, which leaves
        /// HorasCorrigida on the official offset.
        /// </summary>
        [NotMapped]
        public bool IsFeriado { get; set; }
    }
}
