/*
 * Serializable segment of a route, placed by Sequencia, with an integer distance and navigation to
 * its parent route and to its points.
 */
using System;
using System.Collections.Generic;

namespace Contexto.Setores.Entidades
{
    [Serializable]
    public class SetorRotaTrecho
    {
        public int Codigo { get; set; }
        public int CodigoRota { get; set; }       
        public int Sequencia { get; set; }
        public int Distancia { get; set; }
        public virtual SetorRota SetorRota { get; set; }
        public virtual ICollection<SetorRotaTrechoPonto> SetorRotaTrechoPonto { get; set; }
    }
}
