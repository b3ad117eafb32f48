/*
 * Entity for a named area of a sector, where CodigoSetor keys the Setor navigation and Coordenadas
 * holds the points that refer back through CodigoArea.
 */
using System.Collections.Generic;

namespace Contexto.EditorRotas.Entidades
{
    public class SetorArea
    {
        public int Codigo { get; set; }
        public int CodigoSetor { get; set; }
        public string Descricao { get; set; }
        public string Minerado { get; set; }
        public int? Latitude { get; set; }
        public int? Longitude { get; set; }
        public virtual Setor Setor { get; set; }
        public virtual ICollection<SetorAreaCoordenada> Coordenadas { get; set; }
    }
}
