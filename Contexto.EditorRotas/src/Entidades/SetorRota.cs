/*
 * Entity for a route within a sector, with display fields, string flags, sequence markers,
 * activation data and navigation collections for its schedules, pacman checkpoints, segments and
 * segment points.
 */
using System;
using System.Collections.Generic;

namespace Contexto.EditorRotas.Entidades
{
    public class SetorRota
    {
        public int Codigo { get; set; }
        public int CodigoSetor { get; set; }
        public string Descricao { get; set; }
        public string Apelido { get; set; }
        public int? Cor { get; set; }
        public string Apagado { get; set; }
        public string Ativo { get; set; }
        public int? InicioSequencia { get; set; }
        public int? UltimoPonto { get; set; }
        public DateTime? DataAtivacao { get; set; }
        public virtual Setor Setor { get; set; }
        /// <summary>
        /// These collections are virtual for Entity Framework lazy loading, and they are null
        /// unless loaded or assigned because no constructor creates them.
        /// </summary>
        public virtual ICollection<SetorRotaHorario> SetorRotaHorario { get; set; }
        public virtual ICollection<SetorRotaPacman> SetorRotaPacman { get; set; }
        public virtual ICollection<SetorRotaTrecho> SetorRotaTrecho { get; set; }
        public virtual ICollection<SetorRotaTrechoPonto> SetorRotaTrechoPonto { get; set; }
        public DateTime? DataHoraUltimaAtivacao { get; set; }
        public string RotaMobile { get; set; }
        public int? CodigoUsuarioAtivacao { get; set; }
    }
}
