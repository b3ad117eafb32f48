using System;
using System.Collections.Generic;

namespace Contexto.Operacao.Entidades
{
    [Serializable]
    public partial class ProjetoLinha
    {
        public int Codigo { get; set; }
        /// <summary>
        /// CodigoProjeto is nullable, so a line may exist with no Projeto behind it.
        /// </summary>
        public int? CodigoProjeto { get; set; }
        public string Identificador { get; set; }
        public string Descricao { get; set; }
        public string Apagado { get; set; }

        public virtual Projeto Projeto { get; set; }
        public virtual ICollection<ProjetoEnlace> ProjetoEnlaces { get; set; }
    }
}
