/*
 * Operation entity whose one computed member, HorasCorrigida, subtracts one of two stored hour
 * offsets from the current UTC time. The unmapped isFeriado flag picks the offset.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.VeiculosGenerico.Entidades
{
    public class Operacoes
    {
        public Int32 Codigo { get; set; }
        public String Descricao { get; set; }
        public Int32 CodigoEmpresa { get; set; }
        public string Apagado { get; set; }
        public string BusAberturaPortaRfid { get; set; }
        public Int32? FusoHorarioVerao { get; set; }
        public Int32? FusoHorarioOficial { get; set; }
        public DateTime HoraInicioVerao { get; set; }
        public DateTime HoraFimVerao { get; set; }
        public string Cor { get; set; }

        [NotMapped]
        public DateTime HorasCorrigida
        {
            get
            {
                // A null offset counts as 0. With isFeriado false and FusoHorarioOficial = 3 the
                // result is UtcNow minus three hours.
                return isFeriado ? DateTime.UtcNow.AddHours((FusoHorarioVerao ?? 0) * -1) : DateTime.UtcNow.AddHours((FusoHorarioOficial ?? 0) * -1);
            }
            // The setter body is empty, so assigned values are dropped and each read recomputes
            // the time.
            set
            {
            }
        }

        /// <summary>
        /// It is not persisted, so it reads false on each new instance until code sets it.
        /// </summary>
        [NotMapped]
        public bool isFeriado { get; set; }

        public virtual ICollection<OperacaoTecnologia> OperacoesTecnologias { get; set; }
    }
}
