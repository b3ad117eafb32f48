using System;
using System.Collections.Generic;

namespace Contexto.Operacao.Entidades
{
    [Serializable]
    public partial class OperacaoTecnologia
    {
        public int Codigo { get; set; }
        /// <summary>
        /// CodigoOperacoes is nullable. CodigoTecnologia is required and has no navigation property
        /// here.
        /// </summary>
        public int? CodigoOperacoes { get; set; }
        public int CodigoTecnologia { get; set; }

        public virtual Operacoes Operacao { get; set; }
        public virtual ICollection<Alarme> Alarme { get; set; }
    }
}
