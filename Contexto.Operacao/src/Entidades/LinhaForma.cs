using System;

namespace Contexto.Operacao.Entidades
{
    [Serializable]
    public partial class LinhaForma
    {
        public int Codigo { get; set; }
        public int CodigoLinha { get; set; }
        public int CodigoForma { get; set; }
        /// <summary>
        /// CodigoGrupo is a plain int; no navigation is declared for it.
        /// </summary>
        public int CodigoGrupo { get; set; }

        public virtual Linha Linha { get; set; }
        public virtual Forma Forma { get; set; }
    }
}
