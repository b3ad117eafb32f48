/*
 * One area that belongs to a Setor through CodigoSetor, with an optional Latitude and Longitude
 * pair and its coordinate points in Coordenadas.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.VeiculosGenerico.Entidades
{
    [Serializable]
    public class SetorArea
    {
        public Int32 Codigo { get; set; }
        public Int32 CodigoSetor { get; set; }
        public string Descricao { get; set; }
        public string Minerado { get; set; }
        public Int32? Latitude { get; set; }
        public Int32? Longitude { get; set; }

        public virtual ICollection<SetorAreaCoordenada> Coordenadas { get; set; }
        public virtual Setor Setor { get; set; }
    }
}
