/*
 * Holds an operação's settings, including two time-zone offsets and daylight-saving bounds.
 * HorasCorrigida gives the current local time from those offsets, and isFeriado, which is not
 * mapped, chooses between them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.Comum.Entidades
{
    public class Operacoes
    {

        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public int CodigoEmpresa { get; set; }
        public string Apagado { get; set; }
        public string BusAberturaPortaRfid { get; set; }//flag
        public int? FusoHorarioVerao { get; set; }
        public int? FusoHorarioOficial { get; set; }
        public DateTime HoraInicioVerao { get; set; }
        public DateTime HoraFimVerao { get; set; }
        public string Cor { get; set; }


        /// <summary>
        /// Not mapped and recomputed on every read. The empty setter means any value assigned to it
        /// is discarded.
        /// </summary>
        [NotMapped]
        public DateTime HorasCorrigida
        {
            // Shifts UtcNow back by the chosen offset. With isFeriado false and FusoHorarioOficial
            // 3, 15:00 UTC gives 12:00. With isFeriado true and FusoHorarioVerao 2, it gives
            // 13:00. A null offset counts as 0, which returns UtcNow unchanged. HoraInicioVerao
            // and HoraFimVerao are not read here.
            get
            {
                return isFeriado ? DateTime.UtcNow.AddHours(FusoHorarioVerao.GetValueOrDefault(0) * -1)
                     : DateTime.UtcNow.AddHours(FusoHorarioOficial.GetValueOrDefault(0) * -1);
            }
            set { }
        }

        [NotMapped]
        public Boolean isFeriado { get; set; }
    }
}
