using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.Operacao.Entidades
{
    [Serializable]
    public partial class ProjetoEnlaceExclusao
    {
        public int Codigo { get; set; }
        public int? CodigoProjetoEnlace { get; set; }
        public int CodigoGrupo { get; set; }
        public string Apagado { get; set; }

        public virtual ProjetoEnlace ProjetoEnlace { get; set; }
        /// <summary>
        /// NotMapped: although it is virtual, Entity Framework never fills Coordenadas, so it stays
        /// null until code assigns it.
        /// </summary>
        [NotMapped]
        public virtual ICollection<TerminalCoordenadas> Coordenadas { get; set; }
    }
}
