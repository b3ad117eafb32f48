/*
 * Describes a company's map shape with colour, an integer Tipo, an optional centre and radius, and
 * its FormaCoordenada points.
 */
using System.Collections.Generic;

namespace Contexto.DemandaTarefa.Entidades
{
    public class Forma
    {
        public int Codigo { get; set; }
        public string Cor { get; set; }

        public int Tipo { get; set; }

        public double? CentroLatitude { get; set; }
        public double? CentroLongitude { get; set; }
        /// <summary>
        /// CentroLatitude, CentroLongitude and Raio are each nullable, so any of them may be
        /// absent.
        /// </summary>
        public int? Raio { get; set; }

        public string Apagado { get; set; }
        public int? CodigoEmpresa { get; set; }

        public virtual ICollection<FormaCoordenada> Coordenadas { get; set; }

        public string Descricao { get; set; }
        public string Identificador { get; set; }
    }
}
