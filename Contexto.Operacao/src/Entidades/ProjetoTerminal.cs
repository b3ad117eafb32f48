using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.Operacao.Entidades
{
    [Serializable]
    public partial class ProjetoTerminal
    {
        public int Codigo { get; set; }
        /// <summary>
        /// CodigoGrupoEntidade is a string here but an int in TerminalCoordenadas, so matching the
        /// two needs a conversion. Coordenadas below is not mapped and must be filled by code.
        /// </summary>
        public string CodigoGrupoEntidade { get; set; }
        public int? CodigoProjeto { get; set; }
        public string Apagado { get; set; }

        public virtual Projeto Projeto { get; set; }
        [NotMapped]
        public virtual ICollection<TerminalCoordenadas> Coordenadas { get; set; }
    }
}
