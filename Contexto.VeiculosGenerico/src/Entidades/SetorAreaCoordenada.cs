/*
 * Single coordinate point of a SetorArea, tied to it by CodigoArea. Unlike the area's own point,
 * Latitude and Longitude here are non-nullable integers.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.VeiculosGenerico.Entidades
{
    [Serializable]
    public class SetorAreaCoordenada
    {
        public Int32 Codigo { get; set; }
        public Int32 CodigoArea { get; set; }
        public Int32 Latitude { get; set; }
        public Int32 Longitude { get; set; }

        public virtual SetorArea Area { get; set; }
    }
}
