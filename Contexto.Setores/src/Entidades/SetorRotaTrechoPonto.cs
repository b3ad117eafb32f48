/*
 * Serializable point of a route segment. Every field except Codigo is nullable, including the
 * segment link and the point's sequence.
 */
using System;

namespace Contexto.Setores.Entidades
{
    [Serializable]
    public class SetorRotaTrechoPonto 
    {      
        public int Codigo { get; set; }
        public int? CodigoTrecho { get; set; }
        public int? Latitude { get; set; }
        public int? Longitude { get; set; }
        public int? Sequencia { get; set; }
        public virtual SetorRotaTrecho SetorRotaTrecho { get; set; }
    }  
}
