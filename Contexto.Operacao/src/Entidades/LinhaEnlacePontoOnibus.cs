using System;
using System.Collections.Generic;

namespace Contexto.Operacao.Entidades
{
    [Serializable]
    public partial class LinhaEnlacePontoOnibus
    {
        public int Codigo { get; set; }
        public int CodigoEnlace { get; set; }
        public int? CodigoGrupoEntidade { get; set; }
        public int? Sequencia { get; set; }
        public int? Distancia { get; set; }
        /// <summary>
        /// Double here but float in LinhaEnlaceItinerario, so the same percentage stored in both
        /// may not compare equal.
        /// </summary>
        public double? DistanciaPercentual { get; set; }

        public virtual LinhaEnlace LinhaEnlace { get; set; }
        public virtual ICollection<LinhaTerminalPontoOnibus> LinhasTerminaisPontosOnibus { get; set; }
    }
}
