using System;
using System.Collections.Generic;

namespace Contexto.Operacao.Entidades
{
    [Serializable]
    public partial class ProjetoEnlace
    {
        public int Codigo { get; set; }
        /// <summary>
        /// Start and end groups are required codes, with their identifiers stored alongside as
        /// strings. Change a code and its identifier together.
        /// </summary>
        public int CodigoGrupoInicial { get; set; }
        public int CodigoGrupoFinal { get; set; }
        public string Apagado { get; set; }
        public string IdentificadorEnlace { get; set; }
        public string IdentificadorInicial { get; set; }
        public string IdentificadorFinal { get; set; }
        public int CodigoProjetoLinha { get; set; }

        public virtual ProjetoLinha ProjetoLinha { get; set; }
        public virtual ICollection<ProjetoEnlaceExclusao> ProjetoEnlacesExclusoes { get; set; }
    }
}
