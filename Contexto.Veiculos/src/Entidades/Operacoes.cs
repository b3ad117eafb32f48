using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.Veiculos.Entidades;

namespace Contexto.Veiculos.Entidades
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

        /// <summary>
        /// Computed on every read as UtcNow minus the offset in hours, and a null offset counts as
        /// zero. For example, FusoHorarioOficial 3 at 15:00 UTC gives 12:00. The setter discards
        /// any assigned value.
        /// </summary>
        [NotMapped]
        public DateTime HorasCorrigida { get { return isFeriado ? DateTime.UtcNow.AddHours((FusoHorarioVerao ?? 0) * -1) : DateTime.UtcNow.AddHours((FusoHorarioOficial ?? 0) * -1); } set { } }

        /// <summary>
        /// Not persisted. It must be set by the caller before HorasCorrigida is read.
        /// </summary>
        [NotMapped]
        public bool isFeriado { get; set; }

        public string Cor { get; set; }

        public virtual ICollection<OperacaoTecnologia> OperacoesTecnologias { get; set; }

        public virtual ICollection<LinhaTerminal> LinhasTerminais { get; set; }
    }
}
